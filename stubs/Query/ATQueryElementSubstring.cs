// Stand-in for the Atlas server: the condition "a value of the property begins with the initial
// text, holds the middle texts in their order and ends with the final text" (case-insensitive;
// null or empty parts are left out).
using System;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Query
{
    public class ATQueryElementSubstring : IATQueryElement
    {
        public ATQueryElementSubstring(string a_propertyName, string a_initial, string[] a_any, string a_final)
        {
            PropertyName = a_propertyName;
            Initial = a_initial;
            Any = a_any ?? new string[0];
            Final = a_final;
        }

        public string PropertyName { get; private set; }

        public string Initial { get; private set; }

        public string[] Any { get; private set; }

        public string Final { get; private set; }

        public bool Matches(ATDirectoryObject a_object)
        {
            ATDirectoryProperty property = a_object.Properties[PropertyName];
            return property != null && property.Values.ValueArray.Any(MatchesValue);
        }

        private bool MatchesValue(string a_value)
        {
            string value = a_value ?? string.Empty;
            int position = 0;
            if (!string.IsNullOrEmpty(Initial))
            {
                if (!value.StartsWith(Initial, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                position = Initial.Length;
            }

            foreach (string part in Any.Where(a => !string.IsNullOrEmpty(a)))
            {
                int found = value.IndexOf(part, position, StringComparison.OrdinalIgnoreCase);
                if (found < 0)
                {
                    return false;
                }

                position = found + part.Length;
            }

            return string.IsNullOrEmpty(Final) || (value.Length - Final.Length >= position && value.EndsWith(Final, StringComparison.OrdinalIgnoreCase));
        }
    }
}

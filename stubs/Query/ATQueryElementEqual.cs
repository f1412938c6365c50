// Stand-in for the Atlas server: the condition "a value of the property equals the text" (case-insensitive).
using System;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Query
{
    public class ATQueryElementEqual : IATQueryElement
    {
        public ATQueryElementEqual(string a_propertyName, string a_value)
        {
            PropertyName = a_propertyName;
            Value = a_value;
        }

        public string PropertyName { get; private set; }

        public string Value { get; private set; }

        public bool Matches(ATDirectoryObject a_object)
        {
            ATDirectoryProperty property = a_object.Properties[PropertyName];
            return property != null && property.Values.ValueArray.Any(v => string.Equals(v, Value, StringComparison.OrdinalIgnoreCase));
        }
    }
}

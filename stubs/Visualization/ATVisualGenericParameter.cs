// Stand-in for the Atlas server: one field of a generic parameter object (name, type name, value).
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualGenericParameter
    {
        public ATVisualGenericParameter(string a_name, string a_type, object a_value)
        {
            Name = a_name;
            Type = a_type;
            Value = a_value;
        }

        public string Name { get; set; }

        /// <summary>The .NET type name of the value, e.g. "System.String".</summary>
        public string Type { get; set; }

        public object Value { get; set; }
    }
}

// Stand-in for the Atlas server: a parameter object in generic form, its fields by name.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamGeneric : ATVisualParamObject
    {
        public ATVisualParamGeneric()
        {
        }

        /// <summary>The fields given as generic parameters, each stored with its value.</summary>
        public ATVisualParamGeneric(Dictionary<string, ATVisualGenericParameter> a_parameters)
        {
            foreach (KeyValuePair<string, ATVisualGenericParameter> parameter in a_parameters)
            {
                Values[parameter.Key] = parameter.Value == null ? null : parameter.Value.Value;
            }
        }

        public Dictionary<string, object> Values { get; set; } = new Dictionary<string, object>();

        /// <summary>The client changed values of the object.</summary>
        public bool ValuesChanged { get; set; } = true;

        public bool ContainsParam(string a_name)
        {
            return a_name != null && Values.ContainsKey(a_name);
        }

        /// <summary>The value of the field; null when the object has no such field.</summary>
        public object GetParamValue(string a_name)
        {
            return this[a_name];
        }

        public object this[string a_name]
        {
            get
            {
                object value;
                return Values.TryGetValue(a_name, out value) ? value : null;
            }
            set { Values[a_name] = value; }
        }
    }
}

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

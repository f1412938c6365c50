// Stand-in for the Atlas server: a parameter object in generic form, its fields by name.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamGeneric : ATVisualParamObject
    {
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

// Stand-in for the Atlas server: a text parameter.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamString : ATVisualParamObject
    {
        public ATVisualParamString(string a_value)
        {
            Value = a_value;
        }

        public string Value { get; set; }
    }
}

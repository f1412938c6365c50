// Stand-in for the Atlas server: a yes/no parameter.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamBoolean : ATVisualParamObject
    {
        public ATVisualParamBoolean(bool a_value)
        {
            Value = a_value;
        }

        public bool Value { get; set; }
    }
}

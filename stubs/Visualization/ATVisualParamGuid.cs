// Stand-in for the Atlas server: a GUID parameter (e.g. the GUID of a created object).
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamGuid : ATVisualParamObject
    {
        public ATVisualParamGuid(ATGuid a_value)
        {
            Value = a_value;
        }

        public ATGuid Value { get; set; }
    }
}

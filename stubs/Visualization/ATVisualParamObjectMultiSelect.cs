// Stand-in for the Atlas server: the objects an administrator selected in a list.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamObjectMultiSelect : ATVisualParamObject
    {
        public ATVisualParamObjectMultiSelect()
        {
        }

        public ATVisualParamObjectMultiSelect(IEnumerable<string> a_objectGuids)
        {
            ObjectGuids.AddRange(a_objectGuids);
        }

        public List<string> ObjectGuids { get; set; } = new List<string>();
    }
}

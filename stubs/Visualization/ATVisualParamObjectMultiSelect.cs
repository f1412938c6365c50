// Stand-in for the Atlas server: the objects an administrator selected in a list.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamObjectMultiSelect : ATVisualParamObject
    {
        public ATVisualParamObjectMultiSelect(IEnumerable<string> a_objectGuids)
        {
            ObjectGuids.AddRange(a_objectGuids);
            foreach (string guid in ObjectGuids)
            {
                Objects[guid] = new ATVisualObjectInfo(guid, string.Empty, string.Empty);
            }
        }

        /// <summary>The selected objects with their container and type.</summary>
        public ATVisualParamObjectMultiSelect(IEnumerable<ATVisualObjectInfo> a_objects)
        {
            foreach (ATVisualObjectInfo info in a_objects)
            {
                ObjectGuids.Add(info.ID);
                Objects[info.ID] = info;
            }
        }

        public List<string> ObjectGuids { get; set; } = new List<string>();

        /// <summary>The selected objects by their ID.</summary>
        public Dictionary<string, ATVisualObjectInfo> Objects { get; set; } = new Dictionary<string, ATVisualObjectInfo>();
    }
}

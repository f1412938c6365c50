// Stand-in for the Atlas server: an object of a listing, with its container and type.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualObjectInfo
    {
        public ATVisualObjectInfo(string a_id, string a_parentID, string a_objectType)
        {
            ID = a_id;
            ParentID = a_parentID;
            ObjectType = a_objectType;
        }

        public string ID { get; set; }

        public string ParentID { get; set; }

        /// <summary>E.g. "User.ObjectType".</summary>
        public string ObjectType { get; set; }
    }
}

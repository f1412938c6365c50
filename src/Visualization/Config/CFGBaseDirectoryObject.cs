using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// An object of the directory (e.g. a user) in a list of a parameter object
    /// </summary>
    [Serializable]
    public class CFGBaseDirectoryObject : ATVisualParamObject
    {
        /// <summary>
        /// Name is not set here and stays null until it is assigned. The branch reset builds its
        /// entries without a name.
        /// </summary>
        public CFGBaseDirectoryObject(string a_parentObjectGuid, string a_objectGuid)
        {
            ParentObjectGuid = a_parentObjectGuid;
            ObjectGuid = a_objectGuid;
        }

        /// <summary>
        /// The object's container
        /// </summary>
        public string ParentObjectGuid { get; set; }

        public string ObjectGuid { get; set; }

        /// <summary>
        /// The object's display name
        /// </summary>
        public string Name { get; set; }
    }
}

using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Ein Objekt des Verzeichnisses (z. B. ein Benutzer) in einer Liste eines Parameterobjekts
    /// </summary>
    [Serializable]
    public class CFGBaseDirectoryObject : ATVisualParamObject
    {
        public CFGBaseDirectoryObject(string a_parentObjectGuid, string a_objectGuid)
        {
            ParentObjectGuid = a_parentObjectGuid;
            ObjectGuid = a_objectGuid;
        }

        /// <summary>
        /// Der Container des Objekts
        /// </summary>
        public string ParentObjectGuid { get; set; }

        public string ObjectGuid { get; set; }

        /// <summary>
        /// Der Anzeigename des Objekts
        /// </summary>
        public string Name { get; set; }
    }
}

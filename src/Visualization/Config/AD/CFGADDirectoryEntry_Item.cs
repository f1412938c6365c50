using System;

namespace CALBEREL.Atlas.Visualization.Config.AD
{
    /// <summary>
    /// An entry below an Active Directory node: its name and its ADsPath
    /// </summary>
    [Serializable]
    public class CFGADDirectoryEntry_Item
    {
        /// <summary>
        /// Name and path are stored as given, with no check; null stays null.
        /// </summary>
        public CFGADDirectoryEntry_Item(string a_name, string a_path)
        {
            Name = a_name;
            Path = a_path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }
}

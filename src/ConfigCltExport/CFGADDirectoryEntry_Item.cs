using System;

namespace CALBEREL.Atlas.Visualization.Config.AD
{
    /// <summary>
    /// Ein Eintrag unter einem Active-Directory-Knoten: sein Name und sein ADsPath
    /// </summary>
    [Serializable]
    public class CFGADDirectoryEntry_Item
    {
        public CFGADDirectoryEntry_Item(string a_name, string a_path)
        {
            Name = a_name;
            Path = a_path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }
}

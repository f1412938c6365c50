using System;

namespace CALBEREL.Atlas.Visualization.Config.FileSystem
{
    /// <summary>
    /// A subdirectory (or drive) in the directory browser
    /// </summary>
    [Serializable]
    public class CFGFileSystemDirectory_DirectoryItem
    {
        /// <summary>
        /// There is no parameterless constructor. Name and Path are stored as given, with no check,
        /// and null is accepted.
        /// </summary>
        public CFGFileSystemDirectory_DirectoryItem(string a_name, string a_path)
        {
            Name = a_name;
            Path = a_path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }
}

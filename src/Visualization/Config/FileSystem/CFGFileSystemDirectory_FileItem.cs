using System;

namespace CALBEREL.Atlas.Visualization.Config.FileSystem
{
    /// <summary>
    /// A file in the directory browser
    /// </summary>
    [Serializable]
    public class CFGFileSystemDirectory_FileItem
    {
        /// <summary>
        /// Values are stored as given. Extension is not derived from Name, and a negative length is
        /// not rejected.
        /// </summary>
        public CFGFileSystemDirectory_FileItem(string a_name, string a_extension, string a_path, long a_length)
        {
            Name = a_name;
            Extension = a_extension;
            Path = a_path;
            Length = a_length;
        }

        public string Name { get; set; }

        public string Extension { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Size of the file in bytes
        /// </summary>
        public long Length { get; set; }
    }
}

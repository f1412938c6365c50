using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.FileSystem
{
    /// <summary>
    /// A directory of the server's file system, as the admin client shows it in the directory browser:
    /// its subdirectories and files.
    /// </summary>
    [Serializable]
    public class CFGFileSystemDirectory
    {
        #region Konstruktoren

        /// <summary>
        /// Empty directory (path not readable)
        /// </summary>
        public CFGFileSystemDirectory()
            : this(string.Empty, string.Empty, new List<CFGFileSystemDirectory_DirectoryItem>(), new List<CFGFileSystemDirectory_FileItem>())
        {
        }

        /// <summary>
        /// Null lists become empty lists, so DirecoryItems and FileItems are not null after
        /// construction. The setters can still assign null. Name and Path are stored as given.
        /// </summary>
        public CFGFileSystemDirectory(string a_name, string a_path, List<CFGFileSystemDirectory_DirectoryItem> a_directoryItems, List<CFGFileSystemDirectory_FileItem> a_fileItems)
        {
            Name = a_name;
            Path = a_path;
            DirecoryItems = a_directoryItems ?? new List<CFGFileSystemDirectory_DirectoryItem>();
            FileItems = a_fileItems ?? new List<CFGFileSystemDirectory_FileItem>();
        }

        #endregion

        #region Eigenschaften

        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// The subdirectories (the name is like this in the client's contract)
        /// </summary>
        public List<CFGFileSystemDirectory_DirectoryItem> DirecoryItems { get; set; }

        public List<CFGFileSystemDirectory_FileItem> FileItems { get; set; }

        #endregion
    }
}

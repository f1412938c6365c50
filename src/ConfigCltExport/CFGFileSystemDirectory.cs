using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.FileSystem
{
    /// <summary>
    /// Ein Verzeichnis des Server-Dateisystems, wie es der Admin-Client im Verzeichnis-Browser zeigt:
    /// seine Unterverzeichnisse und Dateien.
    /// </summary>
    [Serializable]
    public class CFGFileSystemDirectory
    {
        #region Konstruktoren

        /// <summary>
        /// Leeres Verzeichnis (Pfad nicht lesbar)
        /// </summary>
        public CFGFileSystemDirectory()
            : this(string.Empty, string.Empty, new List<CFGFileSystemDirectory_DirectoryItem>(), new List<CFGFileSystemDirectory_FileItem>())
        {
        }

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
        /// Die Unterverzeichnisse (der Name ist so im Vertrag des Clients)
        /// </summary>
        public List<CFGFileSystemDirectory_DirectoryItem> DirecoryItems { get; set; }

        public List<CFGFileSystemDirectory_FileItem> FileItems { get; set; }

        #endregion
    }
}

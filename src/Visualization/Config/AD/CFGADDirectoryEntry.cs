using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.AD
{
    /// <summary>
    /// A node of Active Directory in the directory browser: the nodes below it that have
    /// children themselves (Parents), and the leaves (Children).
    /// </summary>
    [Serializable]
    public class CFGADDirectoryEntry
    {
        /// <summary>
        /// Null lists become empty ones, so Parents and Children are never null after construction
        /// and callers can iterate without checking.
        /// </summary>
        public CFGADDirectoryEntry(string a_name, string a_path, List<CFGADDirectoryEntry_Item> a_parents, List<CFGADDirectoryEntry_Item> a_children)
        {
            Name = a_name;
            Path = a_path;
            // Parents holds only nodes that have children of their own; leaves go to Children.
            Parents = a_parents ?? new List<CFGADDirectoryEntry_Item>();
            Children = a_children ?? new List<CFGADDirectoryEntry_Item>();
        }

        public string Name { get; set; }

        public string Path { get; set; }

        public List<CFGADDirectoryEntry_Item> Parents { get; set; }

        public List<CFGADDirectoryEntry_Item> Children { get; set; }
    }
}

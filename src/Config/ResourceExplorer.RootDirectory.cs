/*
 * Resolves one level of a browsable tree, either of the local file system or of Active Directory,
 * for the partial ResourceExplorer class. Both public methods call CheckAdmin first and treat the
 * path "*" as a virtual root: ready fixed and network drives for the file system, or the entry
 * returned by ATADServices.CreateRoot for AD. Any other path is listed one level deep. Hidden
 * file-system entries are skipped, and AD entries are split into those that have children and
 * those that do not. Failures during resolution are logged and replaced by an empty result instead
 * of being rethrown. ResolveRootDirectoryAsTreeADPath rewrites each AD path by access type before
 * it is returned and written into m_dn.
 */
using System;
using System.Linq;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.AD;
using CALBEREL.Atlas.Visualization.Config.FileSystem;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;

namespace CALBEREL.Atlas.Config
{
    /// <summary>
    /// A simple resource explorer to browse a local hierarchy and the Active Directory hierarchy.
    /// </summary>
    public partial class ResourceExplorer : ICFGResourceExplorer, ICFGResourceExplorerContract, IATVisualResourceExplorerContract
    {
        /// <summary>
        /// Implements <see cref="ICFGResourceExplorer.ResolveRootDirectoryAsTree"/>.
        /// </summary>
        public CFGFileSystemDirectory ResolveRootDirectoryAsTree(string path, bool includeDirectories, bool includeFiles, bool refresh, string[] searchPatterns)
        {
            LogDebug("ResourceExplorer.ResolveRootDirectoryAsTree", "Checking authorization level...");
            // CheckAdmin runs outside the try block, so an exception it throws reaches the caller
            // instead of being turned into the empty fallback result below.
            CheckAdmin();
            LogDebug("ResourceExplorer.ResolveRootDirectoryAsTree", "Checked authorization level.");

            LogDebug("ResourceExplorer.ResolveRootDirectoryAsTree", () =>
                string.Format("Resolving childs for path = \"{0}\"...", path ?? "NULL"));

            CFGFileSystemDirectory item = null;

            try
            {
                // This throw happens inside the try block, so a null or blank path does not reach
                // the caller as an exception: the catch block logs it and returns an empty
                // CFGFileSystemDirectory.
                if (string.IsNullOrWhiteSpace(path))
                {
                    throw new ArgumentNullException("path");
                }

                if (path.Equals("*"))
                {
                    // For the virtual root, each drive's Name (for example "C:\") is used as both
                    // the display name and the path. Only Fixed or Network drives that report
                    // IsReady are listed, sorted by name. Files are never listed at this level,
                    // even when includeFiles is true.
                    item = new CFGFileSystemDirectory(
                                /*name            */ Base.ResX.Ids_DescriptionNameRootContainer,
                                /*path            */ path,
                                /*directoryItems  */ includeDirectories
                                                   ?
                                                     new System.Collections.Generic.List<CFGFileSystemDirectory_DirectoryItem>(
                                                         System.IO.DriveInfo.GetDrives()
                                                             .Where(d => (d.DriveType == System.IO.DriveType.Fixed || d.DriveType == System.IO.DriveType.Network) && d.IsReady)
                                                             .OrderBy(d => d.Name)
                                                             .Select(d => new CFGFileSystemDirectory_DirectoryItem(d.Name, d.Name))
                                                       )
                                                   :
                                                     new System.Collections.Generic.List<CFGFileSystemDirectory_DirectoryItem>(),
                                /*fileItems       */ new System.Collections.Generic.List<CFGFileSystemDirectory_FileItem>()
                            );
                }
                else if (!string.IsNullOrWhiteSpace(path))
                {
                    // The default pattern is applied only when files are requested, so
                    // searchPatterns may stay null when includeFiles is false, because it is never
                    // read in that case.
                    if (includeFiles)
                    {
                        // Check whether we have a valid search pattern. If not or not defined, 
                        // set a default for subsequent handling.
                        if ((searchPatterns == null) || (searchPatterns.Length.Equals(0)))
                        {
                            searchPatterns = new string[] { "*.*" };
                        }
                    }

                    // Passing each query to a List constructor enumerates it right away, so errors
                    // such as a missing directory or denied access are raised here, inside the try
                    // block, rather than later by the caller.
                    item = new CFGFileSystemDirectory(
                                /*name            */ string.Empty,
                                /*path            */ path,
                                /*directoryItems  */ includeDirectories 
                                                   ?
                                                     new System.Collections.Generic.List<CFGFileSystemDirectory_DirectoryItem>(
                                                         (from d in System.IO.Directory.EnumerateDirectories(path) where !((new System.IO.DirectoryInfo(d).Attributes & System.IO.FileAttributes.Hidden).Equals(System.IO.FileAttributes.Hidden)) orderby d select d)
                                                             .Select(d => new CFGFileSystemDirectory_DirectoryItem(d.Split(new [] { System.IO.Path.DirectorySeparatorChar }).Last(), d))
                                                     )
                                                   :
                                                     new System.Collections.Generic.List<CFGFileSystemDirectory_DirectoryItem>(),
                                /*fileItems       */ includeFiles
                                                   ?
                                                     new System.Collections.Generic.List<CFGFileSystemDirectory_FileItem>(
                                                         searchPatterns.SelectMany(
                                                             searchPattern => (from f in System.IO.Directory.EnumerateFiles(path, searchPattern) where !((new System.IO.FileInfo(f).Attributes & System.IO.FileAttributes.Hidden).Equals(System.IO.FileAttributes.Hidden)) orderby f select f)
                                                                 .Select(f => new CFGFileSystemDirectory_FileItem(System.IO.Path.GetFileName(f), System.IO.Path.GetExtension(f), f, new System.IO.FileInfo(f).Length))
                                                         )
                                                     )
                                                   :
                                                     new System.Collections.Generic.List<CFGFileSystemDirectory_FileItem>()
                            );
                }
                else
                {
                    item = new CFGFileSystemDirectory();
                }

                // The log line joins the full paths of every directory item and file item that was
                // resolved.
                LogDebug("ResourceExplorer.ResolveRootDirectoryAsTree", () =>
                    string.Format("Resolved childs for path = \"{0}\": DirectoryItems = {1}, FileItems = {2}.",
                        path ?? "NULL",
                        string.Join(", ", item.DirecoryItems.Select(d => d.Path)),
                        string.Join(", ", item.FileItems.Select(f => f.Path))));
            }
            catch (System.Exception ex)
            {
                LogDebug("ResourceExplorer.ResolveRootDirectoryAsTree", () =>
                    string.Format("Exception occired while resolving childs for path = \"{0}\": {1}.",
                        path ?? "NULL",
                        ex.ToString().Trim().TrimEnd('.')));

                // After a failure, the "*" request still gets a named root container with empty
                // lists, while any other path gets a default CFGFileSystemDirectory.
                if (string.Equals(path, "*"))
                {
                    item = new CFGFileSystemDirectory(
                                /*name            */ Base.ResX.Ids_DescriptionNameRootContainer,
                                /*path            */ path,
                                /*directoryItems  */ new System.Collections.Generic.List<CFGFileSystemDirectory_DirectoryItem>(),
                                /*fileItems       */ new System.Collections.Generic.List<CFGFileSystemDirectory_FileItem>()
                            );
                }
                else
                {
                    item = new CFGFileSystemDirectory();
                }
            }

            return item;
        }

        /// <summary>
        /// Implements <see cref="ICFGResourceExplorer.ResolveRootDirectoryAsTreeAD"/>.
        /// </summary>
        public CFGADDirectoryEntry ResolveRootDirectoryAsTreeAD(string path, bool includeParents, bool includeChildren, bool refresh,
            AD.ATADAccessTypes accessType, string binding, string username, string password)
        {
            LogDebug("ResourceExplorer.ResolveRootDirectoryAsTreeAD", "Checking authorization level...");
            CheckAdmin();
            // As in the file-system method, CheckAdmin runs before the try block, so its
            // exceptions propagate to the caller.
            LogDebug("ResourceExplorer.ResolveRootDirectoryAsTreeAD", "Checked authorization level.");

            // The password is never written to the log: it appears as "NULL" when it is empty and
            // as "***" otherwise.
            LogDebug("ResourceExplorer.ResolveRootDirectoryAsTreeAD", () =>
                string.Format("Resolving childs for path = \"{0}\", includeParents = \"{1}\", includeChildren = \"{2}\", refresh = \"{3}\", accessType = \"{4}\", binding = \"{5}\", username = \"{6}\", password = \"{7}\"...",
                    path ?? "NULL", includeParents, includeChildren, refresh, accessType, binding ?? "NULL", username ?? "NULL", string.IsNullOrEmpty(password) ? "NULL" : "***"));

            // node is declared outside the try block so that the catch block can dispose an entry
            // that was opened before the failure.
            CFGADDirectoryEntry item = null; System.DirectoryServices.DirectoryEntry node = null;

            try
            {
                if (string.IsNullOrWhiteSpace(path))
                {
                    throw new ArgumentNullException("path");
                }

                // When neither includeChildren nor includeParents is set, no directory entry is
                // opened and item is not assigned in this block.
                if (includeChildren || includeParents)
                {
                    if (path.Equals("*"))
                    {
                        // The root entry is created from accessType, binding and the credentials,
                        // and the using block disposes it once its Name and Path have been read.
                        // The result holds this single root as its only parent item and has no
                        // children.
                        using (node = AD.ATADServices.CreateRoot(accessType, binding, username, password))
                        {
                            var resolvedPath = ResolveRootDirectoryAsTreeADPath(node.Path, accessType);

                            item = new CFGADDirectoryEntry(
                                "Active Directory",
                                path,
                                new System.Collections.Generic.List<CFGADDirectoryEntry_Item>()
                                {
                                    new CFGADDirectoryEntry_Item(node.Name, resolvedPath)
                                },
                                new System.Collections.Generic.List<CFGADDirectoryEntry_Item>()
                                );

                            // The root is written into m_dn with its resolved path as both key and
                            // value.
                            m_dn[resolvedPath] = resolvedPath; 
                        }
                    }
                    else
                    {
                        // Credentials are passed only when a username is given; otherwise the
                        // entry is opened with only the path.
                        if (string.IsNullOrEmpty(username))
                        {
                            node = new System.DirectoryServices.DirectoryEntry(path);
                        }
                        else
                        {
                            node = new System.DirectoryServices.DirectoryEntry(path, username, password);
                        }

                        using (node)
                        {
                            // The children are copied into a list because the same sequence is
                            // filtered twice below and each child must be disposed afterwards.
                            var nodes = node.Children.Cast<System.DirectoryServices.DirectoryEntry>().ToList();

                            item = new CFGADDirectoryEntry(
                                string.Empty,
                                path,
                                includeParents
                                       ?
                                         new System.Collections.Generic.List<CFGADDirectoryEntry_Item>(
                                             (from c in nodes where c.Children.GetEnumerator().MoveNext() orderby c.Name select c)
                                             .Select(
                                                 c => 
                                                 {
                                                     // ToArray runs this projection at once, so the path
                                                     // rewriting and the m_dn write happen before the
                                                     // child entries are disposed below.
                                                     var resolvedPath = ResolveRootDirectoryAsTreeADPath(c.Path, accessType);

                                                     // A parent is keyed in m_dn by its resolved path.
                                                     m_dn[resolvedPath] = resolvedPath;

                                                     return new CFGADDirectoryEntry_Item(c.Name, resolvedPath);
                                                 }
                                             ).ToArray()
                                         )
                                       :
                                         new System.Collections.Generic.List<CFGADDirectoryEntry_Item>(),
                                includeChildren
                                        ?
                                          new System.Collections.Generic.List<CFGADDirectoryEntry_Item>(
                                              (from c in nodes where !c.Children.GetEnumerator().MoveNext() orderby c.Name select c)
                                              .Select(
                                                  c =>
                                                  {
                                                      var resolvedPath = ResolveRootDirectoryAsTreeADPath(c.Path, accessType);

                                                      m_dn[path + "/" + c.Name] = resolvedPath;
                                                      
                                                      return new CFGADDirectoryEntry_Item(c.Name, resolvedPath);
                                                  }
                                              ).ToArray()
                                          )
                                        :
                                          new System.Collections.Generic.List<CFGADDirectoryEntry_Item>()
                                );

                            // Every child entry in the list is disposed, including any that
                            // matched neither filter. The returned items hold only copied strings,
                            // so disposing these entries does not affect them.
                            foreach (System.DirectoryServices.DirectoryEntry c in nodes)
                            {
                                c.Dispose();
                            }
                        }
                    }
                }

                // The log line reports the requested options together with the resolved paths of
                // every parent and child item.
                LogDebug("ResourceExplorer.ResolveRootDirectoryAsTreeAD", () =>
                    string.Format("Resolved childs for path = \"{0}\", includeParents = \"{1}\", includeChildren = \"{2}\", refresh = \"{3}\", accessType = \"{4}\", binding = \"{5}\", username = \"{6}\", password = \"{7}\": Parents = {8}, Children = {9}.",
                        path ?? "NULL", includeParents, includeChildren, refresh, accessType, binding ?? "NULL", username ?? "NULL", string.IsNullOrEmpty(password) ? "NULL" : "***",
                        string.Join(", ", item.Parents.Select(p => p.Path)), string.Join(", ", item.Children.Select(c => c.Path))));
            }
            catch (System.Exception ex)
            {
                LogDebug("ResourceExplorer.ResolveRootDirectoryAsTreeAD", () =>
                    string.Format("Exception occured while resolving childs for path = \"{0}\", includeParents = \"{1}\", includeChildren = \"{2}\", refresh = \"{3}\", accessType = \"{4}\", binding = \"{5}\", username = \"{6}\", password = \"{7}\": {8}.",
                        path ?? "NULL", includeParents, includeChildren, refresh, accessType, binding ?? "NULL", username ?? "NULL", string.IsNullOrEmpty(password) ? "NULL" : "***",
                        ex.ToString().Trim().TrimEnd('.')));

                // After a failure, the "*" request keeps the "Active Directory" name, while other
                // paths get an empty name. Both results carry the requested path and empty parent
                // and child lists.
                if (string.Equals(path, "*"))
                {
                    item = new CFGADDirectoryEntry(
                        "Active Directory",
                        path,
                        new System.Collections.Generic.List<CFGADDirectoryEntry_Item>(),
                        new System.Collections.Generic.List<CFGADDirectoryEntry_Item>()
                        );
                }
                else
                {
                    item = new CFGADDirectoryEntry(
                        string.Empty,
                        path,
                        new System.Collections.Generic.List<CFGADDirectoryEntry_Item>(),
                        new System.Collections.Generic.List<CFGADDirectoryEntry_Item>()
                        );
                }

                // If a DirectoryEntry was created before the failure, node still refers to it and
                // it is disposed here.
                if (node != null)
                {
                    node.Dispose();
                }
            }

            return item;
        }

        private string ResolveRootDirectoryAsTreeADPath(string path, AD.ATADAccessTypes accessType)
        {
            switch (accessType)
            {
            case AD.ATADAccessTypes.LDAP:
            case AD.ATADAccessTypes.GC:
                return path.Replace("LDAP://", "GC://");
            default:
                return path;
            }
        }
     }
}

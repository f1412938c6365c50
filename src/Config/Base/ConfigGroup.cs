using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Konfigurationsgruppen (die Benutzerverwaltung stellt den Konfigurationsgruppen-Manager)
    /// </summary>
    public static class ConfigGroup
    {
        /// <summary>
        /// Der Konfigurationsgruppen-Manager des Servers
        /// </summary>
        public static IATConfigGroupManager ConfigGroupManager
        {
            // The same loader object as Branch.BranchManager, cast to another interface. It is
            // null if that interface is missing.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, ATLoaderServices.ObjectNameUserManager) as IATConfigGroupManager; }
        }

        /// <summary>
        /// Der Pfad der Konfigurationsgruppe (Standort und übergeordnete Gruppen)
        /// </summary>
        public static string GetPath(ATGuid a_configGroupGuid)
        {
            IATConfigGroupManager manager = ConfigGroupManager;
            // Empty string without a manager.
            return manager == null ? string.Empty : manager.GetPath(a_configGroupGuid);
        }

        /// <summary>
        /// Die Konfigurationsgruppen zu einem Pfad (Umkehrung von GetPath): "Standort" liefert die Standard-Gruppe
        /// des Standorts, "Standort/Gruppe[/Gruppe...]" die Gruppe. Namen ohne Beachtung der Groß-/Kleinschreibung;
        /// gibt es mehrere Treffer, werden alle geliefert, keinen Treffer eine leere Liste.
        /// </summary>
        public static IEnumerable<ATGuid> GetFromPath(string a_path)
        {
            // A null path counts as empty. Segments are trimmed and empty ones dropped: " B // G/
            // " gives ["B", "G"].
            List<string> li_names = (a_path ?? string.Empty).Split('/').Select(n => n.Trim()).Where(n => n.Length > 0).ToList();
            IATBranchManager li_manager = Branch.BranchManager;
            // This uses Branch.BranchManager, not ConfigGroupManager. An empty path or no branch
            // manager gives an empty list.
            if (li_names.Count == 0 || li_manager == null)
            {
                return new List<ATGuid>();
            }

            var li_result = new List<ATGuid>();
            // Every branch with a matching name contributes, so two branches with the same name
            // give results from both. The third argument is true, as in Branch.IsBranch.
            foreach (ATBranch li_branch in li_manager.BranchQueryAll(false, false, true).Where(b => NameEquals(b.Name, li_names[0])))
            {
                if (li_names.Count == 1)
                {
                    // A one-segment path yields the default group of each matching branch.
                    li_result.Add(li_branch.GuidConfigGroupDefault);
                    continue;
                }

                // All config groups of the branch are fetched once and filtered level by level
                // below.
                List<ATConfigGroup> li_groups = li_manager.ConfigGroupQueryAll(li_branch.ObjectGuid, false, false, false);

                // die Standard-Gruppe steht im Pfad für den Standort selbst
                var li_parents = new HashSet<ATGuid> { li_branch.ObjectGuid, li_branch.GuidConfigGroupDefault };
                List<ATConfigGroup> li_found = null;
                foreach (string li_name in li_names.Skip(1))
                {
                    // Each level keeps the groups named like the segment whose parent was matched
                    // on the level before. The default group is never matched by name. For
                    // "B/S/T", S is searched under the branch or its default group, then T under
                    // the S groups found.
                    li_found = li_groups.Where(g => li_parents.Contains(g.ParentObjectGuid) && !g.ObjectGuid.Equals(li_branch.GuidConfigGroupDefault) && NameEquals(g.Name, li_name)).ToList();
                    // When a level finds nothing, the parent set is empty, so every later level
                    // finds nothing and the branch adds no GUID.
                    li_parents = new HashSet<ATGuid>(li_found.Select(g => g.ObjectGuid));
                }

                // li_found cannot be null here: with two or more segments the loop ran at least
                // once.
                li_result.AddRange(li_found.Select(g => g.ObjectGuid));
            }

            return li_result;
        }

        private static bool NameEquals(string a_name, string a_pathName)
        {
            // Stored names are trimmed and null counts as empty. Path segments arrive already
            // trimmed, so the comparison only ignores case.
            return string.Equals((a_name ?? string.Empty).Trim(), a_pathName, StringComparison.OrdinalIgnoreCase);
        }
    }
}

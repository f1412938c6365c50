// Stand-in for the Atlas server: the user manager's branch and config-group part; branches
// live in the directory (object class "calberelAtlasBranch").
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.User
{
    public partial class ATUserManager : IATBranchManager, IATConfigGroupManager
    {
        public const string ObjectClassBranch = "calberelAtlasBranch";

        public static readonly ATGuid ContainerBranchesGuid = new ATGuid("00000000-0000-0000-0000-000000000201");

        public List<ATBranch> BranchQueryAll(bool a_includeConfigGroups, bool a_includeUserCount, bool a_showInternalBranches)
        {
            return ATDirectoryServices.GetChildObjects(ContainerBranchesGuid, null, new[] { ObjectClassBranch }, false)
                .Select(o => (ATBranch)((ATBranch)o.Data).Clone())
                .Where(b => a_showInternalBranches || !b.IsInternal)
                .Select(b =>
                {
                    b.UserCount = CountUsersBelow(b.ObjectGuid);
                    return b;
                })
                .ToList();
        }

        public List<System.Tuple<ATBranch, List<ATConfigGroup>>> BranchGetTree(ATAdministrator a_administrator, bool a_showInternalBranches)
        {
            bool allBranches = a_administrator != null && (a_administrator.AdminRole & ATAdminRoleEnum.EnSuperadmin) == ATAdminRoleEnum.EnSuperadmin;
            return BranchQueryAll(true, true, a_showInternalBranches)
                .Where(b => allBranches || (a_administrator != null && a_administrator.ListBranches.Contains(b.ObjectGuid)))
                .OrderBy(b => b.Name, System.StringComparer.CurrentCultureIgnoreCase)
                .Select(b => System.Tuple.Create(b, ConfigGroupQueryAll(b.ObjectGuid, false, true, false).OrderBy(g => g.Name, System.StringComparer.CurrentCultureIgnoreCase).ToList()))
                .ToList();
        }

        public ATBranch BranchQuery(ATGuid a_branchGuid, bool a_includeUserCount)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_branchGuid);
            if (entry == null || !(entry.Data is ATBranch))
            {
                throw new ATDirectoryUnknownObjectException(a_branchGuid);
            }

            var branch = (ATBranch)((ATBranch)entry.Data).Clone();
            branch.UserCount = CountUsersBelow(branch.ObjectGuid);
            return branch;
        }

        /// <summary>A config group (not a branch) from the directory; null or an exception when there is none.
        /// A branch's GUID stands for the branch's default config group.</summary>
        public ATConfigGroup ConfigGroupQuery(ATGuid a_configGroupGuid, bool a_includeSettings, bool a_includeUserCount, bool a_throwIfMissing)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_configGroupGuid);
            if (entry != null && entry.Data is ATBranch branchOfGuid)
            {
                entry = ATDirectoryServices.FindObject(branchOfGuid.GuidConfigGroupDefault);
            }

            if (entry == null || !(entry.Data is ATConfigGroup) || entry.Data is ATBranch)
            {
                if (a_throwIfMissing)
                {
                    throw new ATDirectoryUnknownObjectException(a_configGroupGuid);
                }

                return null;
            }

            ATConfigGroup group = ((ATConfigGroup)entry.Data).Clone();
            ATBranch branch = BranchOf(group);
            bool isDefault = branch == null || group.ObjectGuid == branch.GuidConfigGroupDefault;
            group.ConfigGroupDefault = isDefault ? null : ReadConfigGroup(branch.GuidConfigGroupDefault);
            group.UserCount = CountUsersBelow(isDefault && branch != null ? branch.ObjectGuid : group.ObjectGuid);
            FillFunctions(group, branch);
            return group;
        }

        /// <summary>Branch and config groups down to the group, joined by '/'; the default config group stands for its branch.</summary>
        public string GetPath(ATGuid a_configGroupGuid)
        {
            var names = new List<string>();
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_configGroupGuid);
            if (entry == null || !(entry.Data is ATConfigGroup))
            {
                throw new ATDirectoryUnknownObjectException(a_configGroupGuid);
            }

            while (entry != null && entry.Data is ATConfigGroup group)
            {
                if (group is ATBranch)
                {
                    names.Insert(0, group.Name);
                    break;
                }

                ATBranch branch = BranchOf(group);
                if (branch != null && group.ObjectGuid == branch.GuidConfigGroupDefault)
                {
                    entry = ATDirectoryServices.FindObject(branch.ObjectGuid);
                    continue;
                }

                names.Insert(0, group.Name);
                entry = entry.ParentObjectGuid == entry.ObjectGuid ? null : ATDirectoryServices.FindObject(entry.ParentObjectGuid);
            }

            return string.Join("/", names);
        }

        #region Branches: new, update, duplicate, delete

        public const string ObjectClassConfigGroup = "calberelAtlasConfigGroup";

        private static readonly object s_branchLock = new object();

        /// <summary>A new branch, not yet written (its GUID is empty until BranchCreateNew).</summary>
        public ATBranch BranchGetNew(string a_name, string a_description)
        {
            return new ATBranch
            {
                Name = a_name,
                Description = a_description,
                ParentObjectGuid = new ATGuid(ContainerBranchesGuid),
            };
        }

        /// <summary>Writes the new branch with its default config group, in which every function the branch does not block is on.</summary>
        public void BranchCreateNew(ATBranch a_branch)
        {
            lock (s_branchLock)
            {
                CheckBranchName(a_branch.Name, null);
                if (a_branch.ObjectGuid == null || a_branch.ObjectGuid.IsEmptyGuid)
                {
                    a_branch.ObjectGuid = ATGuid.NewGuid();
                }
                else if (ATDirectoryServices.ObjectExists(a_branch.ObjectGuid))
                {
                    throw new ATDirectoryNotUniqueException(a_branch.ObjectGuid.ToString());
                }

                var defaultGroup = new ATConfigGroup
                {
                    ObjectGuid = ATGuid.NewGuid(),
                    Name = "Default",
                    Description = string.Empty,
                    Type = ATConfigGroup.TypeDefault,
                    Functions = ATConfigGroup.FunctionNames.Where(f => !BlockedFunctions(a_branch).Contains(f)).ToList(),
                };

                a_branch.GuidConfigGroupDefault = defaultGroup.ObjectGuid;
                WriteBranch(a_branch);
                CreateConfigGroup(a_branch, defaultGroup, null);
            }
        }

        /// <summary>Writes name, description, blocked functions and the internal flag of an existing branch.</summary>
        public void BranchUpdate(ATBranch a_branch)
        {
            lock (s_branchLock)
            {
                ATBranch stored = BranchQuery(a_branch.ObjectGuid, false);
                CheckBranchName(a_branch.Name, a_branch.ObjectGuid);
                stored.Name = a_branch.Name;
                stored.Description = a_branch.Description;
                stored.Functions = new List<string>(BlockedFunctions(a_branch));
                stored.IsInternal = a_branch.IsInternal;
                WriteBranch(stored);
            }
        }

        /// <summary>Copies a branch with its config groups and their templates (not its users); returns the new branch's GUID.</summary>
        public ATGuid BranchDuplicate(ATGuid a_branchGuid, string a_name, string a_description)
        {
            lock (s_branchLock)
            {
                ATBranch source = BranchQuery(a_branchGuid, false);
                CheckBranchName(a_name, null);

                var copy = (ATBranch)source.Clone();
                copy.ObjectGuid = ATGuid.NewGuid();
                copy.Name = a_name;
                copy.Description = a_description;
                copy.UserCount = 0;

                List<ATConfigGroup> groups = ConfigGroupQueryAll(a_branchGuid, true, false, true);
                ATConfigGroup sourceDefault = groups.First(g => g.ObjectGuid == source.GuidConfigGroupDefault);
                var newDefaultGuid = ATGuid.NewGuid();
                copy.GuidConfigGroupDefault = newDefaultGuid;
                WriteBranch(copy);

                foreach (ATConfigGroup group in new[] { sourceDefault }.Concat(groups.Where(g => g != sourceDefault)))
                {
                    ATConfigGroup groupCopy = ReadConfigGroup(group.ObjectGuid);
                    groupCopy.ObjectGuid = group == sourceDefault ? newDefaultGuid : ATGuid.NewGuid();
                    CreateConfigGroup(copy, groupCopy, group);
                }

                return copy.ObjectGuid;
            }
        }

        /// <summary>Deletes the branch with everything below it (config groups, templates, users).</summary>
        public void BranchDelete(ATGuid a_branchGuid)
        {
            lock (s_branchLock)
            {
                BranchQuery(a_branchGuid, false);
                ATDirectoryServices.DeleteObject(a_branchGuid);
            }
        }

        #endregion

        #region Config groups: new, update, delete, listing

        /// <summary>A new config group of the branch, not yet written, set like the branch's default config group.</summary>
        public ATConfigGroup ConfigGroupGetNew(ATGuid a_branchGuid)
        {
            ATBranch branch = BranchQuery(a_branchGuid, false);
            ATConfigGroup defaultGroup = ReadConfigGroup(branch.GuidConfigGroupDefault);
            var group = new ATConfigGroup
            {
                Name = string.Empty,
                Description = string.Empty,
                GuidBranch = new ATGuid(branch.ObjectGuid),
                ParentObjectGuid = new ATGuid(branch.ObjectGuid),
                Type = ATConfigGroup.TypeCustom,
                Functions = defaultGroup == null ? new List<string>() : new List<string>(defaultGroup.Functions),
                FunctionsIndividual = defaultGroup == null ? new List<string>() : new List<string>(defaultGroup.FunctionsIndividual),
                ConfigGroupDefault = defaultGroup,
            };
            FillFunctions(group, branch);
            return group;
        }

        /// <summary>Writes a new config group below the branch; the group gets its GUID, its template container and a template GUID for each function.</summary>
        public void ConfigGroupCreateNew(ATGuid a_branchGuid, ATConfigGroup a_configGroup)
        {
            lock (s_branchLock)
            {
                ATBranch branch = BranchQuery(a_branchGuid, false);
                CheckConfigGroupName(branch, a_configGroup.Name, null);
                if (a_configGroup.ObjectGuid == null || a_configGroup.ObjectGuid.IsEmptyGuid)
                {
                    a_configGroup.ObjectGuid = ATGuid.NewGuid();
                }
                else if (ATDirectoryServices.ObjectExists(a_configGroup.ObjectGuid))
                {
                    throw new ATDirectoryNotUniqueException(a_configGroup.ObjectGuid.ToString());
                }

                a_configGroup.Type = ATConfigGroup.TypeCustom;
                CreateConfigGroup(branch, a_configGroup, null);
            }
        }

        /// <summary>
        /// Writes name, description and functions of an existing config group. The admin and the list of
        /// changes (name, old value, new value) are for the server's change history, which the stand-in does not keep.
        /// </summary>
        public void ConfigGroupUpdate(ATConfigGroup a_configGroup, ATGuid a_adminGuid, string a_adminName, List<System.Tuple<string, string, string>> a_changes)
        {
            lock (s_branchLock)
            {
                ATConfigGroup stored = ReadConfigGroupOrThrow(a_configGroup.ObjectGuid);
                CheckConfigGroupName(BranchQuery(stored.GuidBranch, false), a_configGroup.Name, stored.ObjectGuid);
                stored.Name = a_configGroup.Name;
                stored.Description = a_configGroup.Description;
                stored.Functions = new List<string>(a_configGroup.Functions ?? new List<string>());
                stored.FunctionsIndividual = new List<string>(a_configGroup.FunctionsIndividual ?? new List<string>());
                WriteConfigGroup(stored);
            }
        }

        public void ConfigGroupUpdateNameAndDescription(ATGuid a_configGroupGuid, string a_name, string a_description)
        {
            lock (s_branchLock)
            {
                ATConfigGroup stored = ReadConfigGroupOrThrow(a_configGroupGuid);
                CheckConfigGroupName(BranchQuery(stored.GuidBranch, false), a_name, stored.ObjectGuid);
                stored.Name = a_name;
                stored.Description = a_description;
                WriteConfigGroup(stored);
            }
        }

        /// <summary>Deletes the config group with its templates and users; the default config group of a branch goes only with its branch.</summary>
        public void ConfigGroupDelete(ATGuid a_configGroupGuid)
        {
            lock (s_branchLock)
            {
                ATConfigGroup stored = ReadConfigGroupOrThrow(a_configGroupGuid);
                if (stored.Type == ATConfigGroup.TypeDefault)
                {
                    throw new System.InvalidOperationException(string.Format("The config group '{0}' is the default config group of its branch and cannot be deleted.", stored.Name));
                }

                ATDirectoryServices.DeleteObject(a_configGroupGuid);
            }
        }

        /// <summary>The config group, with its settings and user count; an exception when there is none.</summary>
        public ATConfigGroup ConfigGroupQuery(ATGuid a_configGroupGuid)
        {
            return ConfigGroupQuery(a_configGroupGuid, true, true, true);
        }

        /// <summary>The config groups of the branch (the default config group first).</summary>
        public List<ATConfigGroup> ConfigGroupQueryAll(ATGuid a_branchGuid, bool a_includeSettings, bool a_includeUserCount, bool a_throwIfMissing)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_branchGuid);
            if (entry == null || !(entry.Data is ATBranch))
            {
                if (a_throwIfMissing)
                {
                    throw new ATDirectoryUnknownObjectException(a_branchGuid);
                }

                return new List<ATConfigGroup>();
            }

            return ATDirectoryServices.GetChildObjects(a_branchGuid, null, new[] { ObjectClassConfigGroup }, true)
                .Select(o => ConfigGroupQuery(o.ObjectGuid, a_includeSettings, a_includeUserCount, false))
                .Where(g => g != null)
                .OrderBy(g => g.Type == ATConfigGroup.TypeDefault ? 0 : 1)
                .ToList();
        }

        /// <summary>All branches and the config groups of all of them.</summary>
        public void QueryAll(ref List<ATBranch> a_branches, ref List<ATConfigGroup> a_configGroups, bool a_includeUserCount)
        {
            a_branches = BranchQueryAll(true, a_includeUserCount, true);
            a_configGroups = a_branches.SelectMany(b => ConfigGroupQueryAll(b.ObjectGuid, true, a_includeUserCount, false)).ToList();
        }

        #endregion

        #region Users by branch and config group

        /// <summary>The GUIDs of the users of the branch (in all its config groups).</summary>
        public List<ATGuid> UserGetByBranch(ATGuid a_branchGuid)
        {
            BranchQuery(a_branchGuid, false);
            return ATDirectoryServices.GetChildObjects(a_branchGuid, null, new[] { ObjectClass }, true).Select(o => new ATGuid(o.ObjectGuid)).ToList();
        }

        public bool UserAnyByBranch(ATGuid a_branchGuid)
        {
            return UserGetByBranch(a_branchGuid).Count > 0;
        }

        /// <summary>The GUIDs of the users of the config group (a branch's GUID stands for its default config group).</summary>
        public List<ATGuid> UserGetByConfigGroup(ATGuid a_configGroupGuid)
        {
            ATConfigGroup group = ConfigGroupQuery(a_configGroupGuid, false, false, true);
            IEnumerable<ATDirectoryObject> users = ATDirectoryServices.GetChildObjects(group.ObjectGuid, null, new[] { ObjectClass }, true);
            if (group.Type == ATConfigGroup.TypeDefault)
            {
                // Benutzer, die direkt unter dem Standort liegen, gehören zur Standard-Konfigurationsgruppe
                users = users.Concat(ATDirectoryServices.GetChildObjects(group.GuidBranch, null, new[] { ObjectClass }, false));
            }

            return users.Select(o => new ATGuid(o.ObjectGuid)).ToList();
        }

        public bool UserAnyByConfigGroup(HashSet<ATGuid> a_configGroupGuids)
        {
            return a_configGroupGuids.Any(g => UserGetByConfigGroup(g).Count > 0);
        }

        #endregion

        #region Helpers of branches and config groups

        private static List<string> BlockedFunctions(ATBranch a_branch)
        {
            return a_branch == null || a_branch.Functions == null ? new List<string>() : a_branch.Functions;
        }

        /// <summary>Fills what the query works out: the allowed functions and those set as in the default config group.</summary>
        private static void FillFunctions(ATConfigGroup a_group, ATBranch a_branch)
        {
            List<string> blocked = BlockedFunctions(a_branch);
            a_group.FunctionsAllowed = ATConfigGroup.FunctionNames.Where(f => !blocked.Contains(f)).ToList();
            a_group.Functions = (a_group.Functions ?? new List<string>()).Where(a_group.FunctionsAllowed.Contains).ToList();
            a_group.FunctionsIndividual = (a_group.FunctionsIndividual ?? new List<string>()).Where(a_group.Functions.Contains).ToList();

            ATConfigGroup defaultGroup = a_group.ConfigGroupDefault ?? a_group;
            a_group.FunctionsDefaultGroup = ATConfigGroup.FunctionNames
                .Where(f => defaultGroup.Functions.Contains(f) == a_group.Functions.Contains(f) &&
                            defaultGroup.FunctionsIndividual.Contains(f) == a_group.FunctionsIndividual.Contains(f))
                .ToList();
        }

        private static void CheckBranchName(string a_name, ATGuid a_exceptGuid)
        {
            if (string.IsNullOrWhiteSpace(a_name))
            {
                throw new System.ArgumentException("A branch needs a name.");
            }

            if (ATDirectoryServices.GetChildObjects(ContainerBranchesGuid, null, new[] { ObjectClassBranch }, false)
                .Any(o => o.ObjectGuid != a_exceptGuid && string.Equals(o.Name, a_name.Trim(), System.StringComparison.OrdinalIgnoreCase)))
            {
                throw new ATDirectoryNotUniqueException(a_name);
            }
        }

        private static void CheckConfigGroupName(ATBranch a_branch, string a_name, ATGuid a_exceptGuid)
        {
            if (string.IsNullOrWhiteSpace(a_name))
            {
                throw new System.ArgumentException("A config group needs a name.");
            }

            if (ATDirectoryServices.GetChildObjects(a_branch.ObjectGuid, null, new[] { ObjectClassConfigGroup }, true)
                .Any(o => o.ObjectGuid != a_exceptGuid && string.Equals(o.Name, a_name.Trim(), System.StringComparison.OrdinalIgnoreCase)))
            {
                throw new ATDirectoryNotUniqueException(a_name);
            }
        }

        /// <summary>
        /// Writes a new config group below the branch with its template container. Template GUIDs of the
        /// source group are copied with their templates; otherwise each function gets a new template of its
        /// category in the group's template container, which holds no settings until they are first saved.
        /// </summary>
        private static void CreateConfigGroup(ATBranch a_branch, ATConfigGroup a_group, ATConfigGroup a_source)
        {
            a_group.GuidBranch = new ATGuid(a_branch.ObjectGuid);
            a_group.ParentObjectGuid = new ATGuid(a_branch.ObjectGuid);
            a_group.GuidTemplateContainer = ATGuid.NewGuid();
            WriteConfigGroup(a_group);
            ATDirectoryServices.CreateContainer(a_group.GuidTemplateContainer, a_group.ObjectGuid, "Templates");

            foreach (string function in ATConfigGroup.FunctionNames)
            {
                System.Reflection.PropertyInfo property = typeof(ATConfigGroup).GetProperty("Guid" + function);
                ATGuid sourceTemplate = a_source == null ? null : (ATGuid)property.GetValue(a_source);
                ATGuid templateGuid = ATGuid.NewGuid();
                if (sourceTemplate != null && Template.ATTemplateManager.Instance.TemplateGet(sourceTemplate) != null)
                {
                    templateGuid = Template.ATTemplateManager.Instance.TemplateDuplicate(sourceTemplate);
                    Template.ATTemplate template = Template.ATTemplateManager.Instance.TemplateGet(templateGuid);
                    template.GuidTemplateContainer = new ATGuid(a_group.GuidTemplateContainer);
                    Template.ATTemplateManager.Instance.TemplateSave(template);
                }
                else
                {
                    Template.ATTemplateManager.Instance.TemplateSave(new Template.ATTemplate { Guid = templateGuid, Name = string.Empty, Description = string.Empty, Category = TemplateCategory(function), GuidTemplateContainer = new ATGuid(a_group.GuidTemplateContainer) });
                }

                property.SetValue(a_group, templateGuid);
            }

            WriteConfigGroup(a_group);
        }

        /// <summary>The category of a config group's template of the function: the UMS module's own for its functions, else the function.</summary>
        private static string TemplateCategory(string a_function)
        {
            switch (a_function)
            {
                case "Announcement": return UMS.Config.User.UMSTemplateManager.CategoryAnnouncementRule;
                case "Collaboration": return UMS.Config.User.UMSTemplateManager.CategoryCollaboration;
                case "Fax": return UMS.Config.User.UMSTemplateManager.CategoryFax;
                case "Sms": return UMS.Config.User.UMSTemplateManager.CategorySms;
                case "Voicemail": return UMS.Config.User.UMSTemplateManager.CategoryVoicemail;
                default: return a_function;
            }
        }

        private static void WriteBranch(ATBranch a_branch)
        {
            ATBranch data = (ATBranch)a_branch.Clone();
            data.ParentObjectGuid = new ATGuid(ContainerBranchesGuid);
            data.GuidBranch = new ATGuid(data.ObjectGuid);
            data.UserCount = 0;
            ATDirectoryServices.WriteObject(new ATDirectoryObject(data.ObjectGuid, ContainerBranchesGuid, ObjectClassBranch)
            {
                Name = data.Name,
                Description = data.Description,
                Data = data,
            });
        }

        private static void WriteConfigGroup(ATConfigGroup a_group)
        {
            ATConfigGroup data = a_group.Clone();
            data.ConfigGroupDefault = null;
            data.FunctionsAllowed = new List<string>();
            data.FunctionsDefaultGroup = new List<string>();
            data.UserCount = 0;
            ATDirectoryServices.WriteObject(new ATDirectoryObject(data.ObjectGuid, data.ParentObjectGuid, ObjectClassConfigGroup)
            {
                Name = data.Name,
                Description = data.Description,
                Data = data,
            });
        }

        /// <summary>The config group as stored (no branch), null when there is none.</summary>
        private static ATConfigGroup ReadConfigGroup(ATGuid a_configGroupGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_configGroupGuid);
            return entry != null && entry.Data is ATConfigGroup group && !(group is ATBranch) ? group.Clone() : null;
        }

        private static ATConfigGroup ReadConfigGroupOrThrow(ATGuid a_configGroupGuid)
        {
            ATConfigGroup group = ReadConfigGroup(a_configGroupGuid);
            if (group == null)
            {
                throw new ATDirectoryUnknownObjectException(a_configGroupGuid);
            }

            return group;
        }

        #endregion

        private static ATBranch BranchOf(ATConfigGroup a_group)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_group.GuidBranch);
            return entry == null ? null : entry.Data as ATBranch;
        }

        private static int CountUsersBelow(ATGuid a_parentGuid)
        {
            return ATDirectoryServices.GetChildObjects(a_parentGuid, null, new[] { ObjectClass }, true).Count;
        }
    }
}

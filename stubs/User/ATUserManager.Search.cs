// Stand-in for the Atlas server: the user manager's listing and search part; it reads the users
// (object class "user") from the directory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.User
{
    public partial class ATUserManager
    {
        /// <summary>All users of the directory (ATUserSerial copies, sorted by name).</summary>
        public ArrayList UserGetAll(ATUserIncludeFlag a_include)
        {
            return new ArrayList(AllUsers().ToList());
        }

        /// <summary>
        /// The users below one of the branches (null or none given: all branches, not the built-in users) whose account name, first name,
        /// last name, "first last", "last, first" or e-mail address begins with the search text ('*' stands for any
        /// text; an empty text or "*" finds every user).
        /// </summary>
        public ArrayList UserGetByBranches(IEnumerable<ATGuid> a_branches, string a_searchText, ATUserIncludeFlag a_include, bool includeConfigGroup = false, bool includeCollapsedBranches = false)
        {
            List<ATGuid> branches = a_branches == null ? new List<ATGuid>() : a_branches.Where(b => b != null).ToList();
            Regex pattern = SearchPattern(a_searchText);
            return new ArrayList(AllUsers()
                .Where(u => branches.Count == 0 ? IsBelow(u.ParentObjectGuid, ContainerBranchesGuid) : branches.Any(b => IsBelow(u.ParentObjectGuid, b)))
                .Where(u => pattern == null || SearchFields(u).Any(f => pattern.IsMatch(f)))
                .ToList());
        }

        /// <summary>The users with the GUIDs (ATGuid, Guid or text) in the order given; unknown GUIDs are left out.</summary>
        public ArrayList UserGetByUserGuids(ArrayList a_userGuids)
        {
            var result = new ArrayList();
            foreach (object item in a_userGuids ?? new ArrayList())
            {
                ATGuid guid = item as ATGuid ?? (item is Guid g ? new ATGuid(g) : (item is string s && ATGuid.IsValidGuid(s) ? new ATGuid(s) : null));
                ATDirectoryObject entry = guid == null ? null : ATDirectoryServices.FindObject(guid);
                if (entry != null && entry.IsOfClass(ObjectClass) && entry.Data is ATUserSerial user)
                {
                    result.Add(user.Clone());
                }
            }

            return result;
        }

        public string UserGetName(ATGuid a_userGuid, bool a_lastNameFirst, bool a_withAccountName)
        {
            return UserGetName(UserGet(a_userGuid, ATUserIncludeFlag.Basic, true, ATUserIncludeFlag.None), a_lastNameFirst, a_withAccountName);
        }

        /// <summary>The user's password meets the complexity that the user's config group requires.</summary>
        public bool IsComplexityEnough(ATGuid a_userGuid)
        {
            return GetPasswordComplexity(a_userGuid) >= GetRequiredPasswordComplexity(a_userGuid);
        }

        private static IEnumerable<ATUserSerial> AllUsers()
        {
            return ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerRootGuid, null, new[] { ObjectClass }, true)
                .Select(o => o.Data as ATUserSerial)
                .Where(u => u != null)
                .Select(u => u.Clone())
                .OrderBy(u => u.LastName ?? string.Empty, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(u => u.FirstName ?? string.Empty, StringComparer.CurrentCultureIgnoreCase)
                .ThenBy(u => u.AccountName ?? string.Empty, StringComparer.CurrentCultureIgnoreCase);
        }

        /// <summary>The object is the container or lies below it.</summary>
        private static bool IsBelow(ATGuid a_objectGuid, ATGuid a_containerGuid)
        {
            var seen = new HashSet<ATGuid>();
            ATGuid current = a_objectGuid;
            while (current != null && seen.Add(current))
            {
                if (current == a_containerGuid)
                {
                    return true;
                }

                ATDirectoryObject entry = ATDirectoryServices.FindObject(current);
                current = entry == null ? null : entry.ParentObjectGuid;
            }

            return false;
        }

        private static Regex SearchPattern(string a_searchText)
        {
            string text = (a_searchText ?? string.Empty).Trim();
            if (text.Length == 0 || text.Trim('*').Length == 0)
            {
                return null;
            }

            return new Regex("^" + string.Join(".*", text.Split('*').Select(Regex.Escape)), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        private static IEnumerable<string> SearchFields(ATUserSerial a_user)
        {
            string first = (a_user.FirstName ?? string.Empty).Trim();
            string last = (a_user.LastName ?? string.Empty).Trim();
            return new[] { a_user.AccountName, first, last, (first + " " + last).Trim(), last + ", " + first, a_user.Email }
                .Where(f => !string.IsNullOrEmpty(f));
        }
    }
}

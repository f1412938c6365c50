// Stand-in for the Atlas server: the contact-list module's user manager; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.ContactList
{
    [ATHostObject("CLUserManager")]
    public class ATCLUserManager : ATModuleUserData, IATCLUserManager
    {
        public static ATCLUserManager Instance { get; } = new ATCLUserManager();

        public void UserRemoved(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }

        /// <summary>The contacts of a user stay when it moves; only the defaults of its new config group apply to new ones.</summary>
        public void UserMoved(ATGuid a_userGuid)
        {
            lock (this)
            {
                if (!(GetUserData(a_userGuid) is System.Collections.Generic.List<ATGuid>))
                {
                    SetUserData(a_userGuid, new System.Collections.Generic.List<ATGuid>());
                }
            }
        }

        /// <summary>
        /// Reload drops the kept contact list (it is read anew on its next use); repair removes the contacts that
        /// no longer exist in the directory.
        /// </summary>
        public void RepairUserContactList(System.Collections.Generic.List<ATGuid> a_userGuids, bool a_reload, bool a_repair, Action<System.Collections.Generic.IEnumerable<ATGuid>> a_done)
        {
            var done = new System.Collections.Generic.List<ATGuid>();
            lock (this)
            {
                foreach (ATGuid userGuid in a_userGuids ?? new System.Collections.Generic.List<ATGuid>())
                {
                    if (a_reload)
                    {
                        RemoveUserData(userGuid);
                    }

                    if (a_repair && GetUserData(userGuid) is System.Collections.Generic.List<ATGuid> contacts)
                    {
                        contacts.RemoveAll(c => !CALBEREL.Atlas.Directory.ATDirectoryServices.ObjectExists(c));
                    }

                    done.Add(userGuid);
                }
            }

            a_done?.Invoke(done);
        }
    }
}

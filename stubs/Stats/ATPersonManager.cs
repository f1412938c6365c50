// Stand-in for the Atlas server: the statistics module's person manager; it keeps its per-user data
// (the persons whose personal data the statistics hold) in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Stats
{
    [ATHostObject("PersonManager")]
    public class ATPersonManager : ATModuleUserData, IPersonManager
    {
        public static ATPersonManager Instance { get; } = new ATPersonManager();

        public void Delete(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }

        /// <summary>A new user becomes a person of the statistics.</summary>
        public void Add(ATGuid a_userGuid, ATUserSerial a_user)
        {
            SetUserData(a_userGuid, new PersonalUserDataEntry(a_userGuid, a_user));
        }

        /// <summary>Takes over the changed names of the user.</summary>
        public void Update(ATUserSerial a_user)
        {
            PersonalUserDataEntry entry = GetUserData(a_user.ObjectGuid) as PersonalUserDataEntry;
            if (entry == null)
            {
                Add(a_user.ObjectGuid, a_user);
            }
            else
            {
                entry.TakeFrom(a_user);
            }
        }

        public void LockAccount(ATGuid a_userGuid)
        {
            SetStatus(a_userGuid, PersonalUserDataStatus.Locked);
        }

        public void UnlockAccount(ATGuid a_userGuid)
        {
            SetStatus(a_userGuid, PersonalUserDataStatus.Active);
        }

        /// <summary>The persons by user GUID.</summary>
        public Dictionary<Guid, PersonalUserDataEntry> GetPersonalUserDataCollection()
        {
            return GetUserGuids()
                .Select(g => GetUserData(g) as PersonalUserDataEntry)
                .Where(e => e != null)
                .ToDictionary(e => e.UserGuid, e => e.Clone());
        }

        /// <summary>Deletes the personal data of the persons; all of them must be known.</summary>
        public void DeletePersonalUserData(List<Guid> a_userGuids)
        {
            List<Guid> unknown = (a_userGuids ?? new List<Guid>()).Where(g => !(GetUserData(g) is PersonalUserDataEntry)).ToList();
            if (unknown.Count > 0)
            {
                throw new ATException(string.Format("The statistics hold no personal data of {0}.", string.Join(", ", unknown)));
            }

            foreach (Guid userGuid in a_userGuids)
            {
                RemoveUserData(userGuid);
            }
        }

        private void SetStatus(ATGuid a_userGuid, PersonalUserDataStatus a_status)
        {
            PersonalUserDataEntry entry = GetUserData(a_userGuid) as PersonalUserDataEntry;
            if (entry != null)
            {
                entry.Status = a_status;
            }
        }
    }
}

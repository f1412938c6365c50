// Stand-in for the Atlas server: the statistics module's person manager that the configuration module notifies.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Stats
{
    public interface IPersonManager
    {
        void Delete(ATGuid a_userGuid);

        void Add(ATGuid a_userGuid, ATUserSerial a_user);

        void Update(ATUserSerial a_user);

        void LockAccount(ATGuid a_userGuid);

        void UnlockAccount(ATGuid a_userGuid);

        Dictionary<Guid, PersonalUserDataEntry> GetPersonalUserDataCollection();

        void DeletePersonalUserData(List<Guid> a_userGuids);
    }
}

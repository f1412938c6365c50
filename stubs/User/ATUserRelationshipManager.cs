// Stand-in for the Atlas server: keeps the relationships each user set (by the other user's GUID) in
// memory; without them the defaults of the user's config group apply.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.User
{
    [ATHostObject("UserRelationshipManager")]
    public class ATUserRelationshipManager : ATModuleUserData, IATUserRelationshipManager
    {
        public static ATUserRelationshipManager Instance { get; } = new ATUserRelationshipManager();

        private ATUserRelationshipManager()
        {
        }

        public void RelationshipUserResetToDefault(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done)
        {
            ResetUsersToDefault(a_userGuids, a_done);
        }
    }
}

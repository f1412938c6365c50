// Stand-in for the Atlas server: the manager of the users' relationships in the contact list.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.User
{
    public interface IATUserRelationshipManager
    {
        /// <summary>Resets the relationships of the users to the defaults of their config groups; a_done gets the users reset.</summary>
        void RelationshipUserResetToDefault(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done);
    }
}

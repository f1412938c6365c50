// Stand-in for the Atlas server: the manager of the users' workstations (what a user's clients may do).
using System.Collections.Generic;

namespace CALBEREL.Atlas.User
{
    public interface IATWorkstationManager
    {
        /// <summary>The functions the user has ("Voicemail", "Fax", ...): those of the user's config group.</summary>
        List<string> GetFunctionsForUser(ATGuid a_userGuid);
    }
}

// Stand-in for the Atlas server: the administrator manager.
using System.Collections.Generic;

namespace CALBEREL.Atlas.User
{
    public interface IATAdministratorManager
    {
        ATAdministrator AdminGetNew();

        void AdminCreateNew(ATAdministrator a_admin);

        ATAdministrator AdminQuery(ATGuid a_guid, bool a_showInternalBranches);

        List<ATAdministrator> AdminQueryAll();

        void AdminUpdate(ATAdministrator a_admin);

        void AdminDelete(ATGuid a_guid);

        int AdminGetCount();

        /// <summary>The administrator may work on more than one config group (e.g. move users between them).</summary>
        bool AdminHasSeveralConfigGroups(ATGuid a_adminGuid);
    }
}

// Stand-in for the Atlas server: an administrator account.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATAdministrator
    {
        public ATGuid ObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public string AccountName { get; set; }

        public string Description { get; set; }

        public string EMail { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string LockDescription { get; set; }

        public bool Locked { get; set; }

        public ATAdminRoleEnum AdminRole { get; set; }

        public string Password { get; set; }

        public List<ATGuid> ListBranches { get; set; } = new List<ATGuid>();

        public ATAdministrator Clone()
        {
            var clone = (ATAdministrator)MemberwiseClone();
            clone.ListBranches = new List<ATGuid>(ListBranches);
            return clone;
        }
    }
}

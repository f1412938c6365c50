// Stand-in for the Atlas server: a user as the user manager reads and writes it.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserSerial
    {
        public ATGuid ObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public ATGuid ParentObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public string AccountName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool AllowDelete { get; set; } = true;

        public ATUserPasswordComplexity PasswordComplexity { get; set; }

        public virtual ATUserSerial Clone()
        {
            return (ATUserSerial)MemberwiseClone();
        }
    }
}

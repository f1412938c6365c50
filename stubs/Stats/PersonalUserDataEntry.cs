// Stand-in for the Atlas server: a person whose personal data the statistics module keeps.
using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Stats
{
    [Serializable]
    public class PersonalUserDataEntry
    {
        public PersonalUserDataEntry(Guid a_userGuid, ATUserSerial a_user)
        {
            UserGuid = a_userGuid;
            TakeFrom(a_user);
        }

        public Guid UserGuid { get; private set; }

        public string AccountName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public PersonalUserDataStatus Status { get; set; }

        /// <summary>Takes the names and the e-mail address of the user.</summary>
        public void TakeFrom(ATUserSerial a_user)
        {
            if (a_user != null)
            {
                AccountName = a_user.AccountName;
                FirstName = a_user.FirstName;
                LastName = a_user.LastName;
                Email = a_user.Email;
            }
        }

        public PersonalUserDataEntry Clone()
        {
            return (PersonalUserDataEntry)MemberwiseClone();
        }
    }
}

// Stand-in for the Atlas server: a user as the user manager reads and writes it.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserSerial
    {
        public ATGuid ObjectGuid { get; set; } = ATGuid.EmptyGuid();

        public ATGuid ParentObjectGuid { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The name of the directory object (empty: the manager forms it from the names).</summary>
        public string ObjectName { get; set; } = string.Empty;

        public string AccountName { get; set; }

        /// <summary>Only set when a user is created; the manager never hands a password out.</summary>
        public string Password { get; set; }

        public string Description { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Salutation { get; set; }

        public string Title { get; set; }

        public string Company { get; set; }

        /// <summary>Empty when the user has none, as the directory hands it out.</summary>
        public string Department { get; set; } = string.Empty;

        public string Position { get; set; }

        public string RoomNumber { get; set; }

        public string Street { get; set; }

        public string PostalCode { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Email { get; set; }

        public string TelephoneNumber { get; set; }

        public string MobileTelephoneNumber { get; set; }

        public string FaxNumber { get; set; }

        public string HomeOfficeNumber { get; set; }

        public string HomePhoneNumber { get; set; }

        public string UserDefined1 { get; set; }

        public string UserDefined2 { get; set; }

        public string UserDefined3 { get; set; }

        public string UserDefined4 { get; set; }

        /// <summary>The user's language ("" for the server's default).</summary>
        public string Language { get; set; } = string.Empty;

        public ATUserRelationshipRole RelationshipRole { get; set; }

        public string XmppAccount { get; set; }

        /// <summary>The ATUserLoginMode bits.</summary>
        public int LoginMode { get; set; } = (int)ATUserLoginMode.XServer;

        /// <summary>The accounts in other systems, each "SystemType:SystemID".</summary>
        public List<string> ListOtherSystemIds { get; set; } = new List<string>();

        /// <summary>The SID of the user's Windows account ("" when there is none).</summary>
        public string WindowsSid { get; set; } = string.Empty;

        /// <summary>Locked by an administrator.</summary>
        public bool Interlock { get; set; }

        public string InterlockDescr { get; set; } = string.Empty;

        /// <summary>Locked by the authentication (too many failed logins) until AuthUserUnlockDateTime.</summary>
        public bool AuthUserLocked { get; set; }

        public DateTime AuthUserUnlockDateTime { get; set; }

        public bool AllowDelete { get; set; } = true;

        /// <summary>A user the server keeps for its own use; lists for administrators leave it out.</summary>
        public bool InternalUser { get; set; }

        /// <summary>The account is the user of a call-center queue, not a person.</summary>
        public bool IsCallCenterUser { get; set; }

        public ATUserPasswordComplexity PasswordComplexity { get; set; }

        /// <summary>The time (UTC) of the last change; a save with an older one is refused.</summary>
        public DateTime ModifyTimeStamp { get; set; }

        public string DesktopClientDisplayVersion { get; set; }

        public string MobileClientDisplayVersion { get; set; }

        public ATGuid PrivateContainer { get; set; } = ATGuid.EmptyGuid();

        public ATGuid PublicContainer { get; set; } = ATGuid.EmptyGuid();

        public bool OwnSettings { get; set; }

        public virtual ATUserSerial Clone()
        {
            var clone = (ATUserSerial)MemberwiseClone();
            clone.ListOtherSystemIds = new List<string>(ListOtherSystemIds ?? new List<string>());
            return clone;
        }
    }
}

// Stand-in for the Atlas server: the message store (e-mail resources) services that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.MessageStore
{
    public interface IMessageStoreServices
    {
        void DeleteMessageStoreUser(ATGuid a_userGuid);

        /// <summary>The e-mail gateway takes the stored settings of its integrated mail server.</summary>
        void UpdateMailServerSettings();

        /// <summary>The e-mail gateway takes the stored settings of its external SMTP server (relay).</summary>
        void UpdateMailServerRelaySettings();

        /// <summary>Sends a test e-mail to the address through the gateway's current route.</summary>
        void SendTestEMail(string a_emailAddress);

        /// <summary>Gives the user a mailbox in the integrated mail server.</summary>
        void AddMessageStoreUser(CALBEREL.Atlas.User.ATUserSerial a_user);
    }
}

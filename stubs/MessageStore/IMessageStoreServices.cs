// Stand-in for the Atlas server: the message store (e-mail resources) services that the configuration module notifies.
using System;

namespace CALBEREL.Atlas.MessageStore
{
    public interface IMessageStoreServices
    {
        void DeleteMessageStoreUser(ATGuid a_userGuid);
    }
}

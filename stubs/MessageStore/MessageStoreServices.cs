// Stand-in for the Atlas server: the message store (e-mail resources) services; it keeps its per-user data in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.MessageStore
{
    [ATHostObject("MessageStoreServices")]
    public class MessageStoreServices : ATModuleUserData, IMessageStoreServices
    {
        public static MessageStoreServices Instance { get; } = new MessageStoreServices();

        public void DeleteMessageStoreUser(ATGuid a_userGuid)
        {
            RemoveUserData(a_userGuid);
        }
    }
}

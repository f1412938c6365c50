using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die E-Mail-Ressourcen (Message Store)
    /// </summary>
    public static class MessageStore
    {
        public static CALBEREL.Atlas.MessageStore.IMessageStoreServices MessageStoreServices
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "MessageStoreServices") as CALBEREL.Atlas.MessageStore.IMessageStoreServices; }
        }
    }
}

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
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "MessageStoreServices") as CALBEREL.Atlas.MessageStore.IMessageStoreServices; }
        }

        /// <summary>
        /// Die Einstellungen des E-Mail-Gateways (integrierter Mailserver, externer SMTP-Server)
        /// </summary>
        public static CALBEREL.Atlas.MessageStore.IMessageStoreSettingsManager MessageStoreSettingsManager
        {
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "MessageStoreSettingsManager") as CALBEREL.Atlas.MessageStore.IMessageStoreSettingsManager; }
        }

        /// <summary>
        /// Der Versand von E-Mails des Servers (z. B. eines neuen Kennworts)
        /// </summary>
        public static CALBEREL.Atlas.MessageStore.IMessageStoreMailSender MessageStoreMailSender
        {
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "MessageStoreMailSender") as CALBEREL.Atlas.MessageStore.IMessageStoreMailSender; }
        }
    }
}

/*
 * Fetches the contact list user and template managers from the loader by object name. Each getter
 * looks them up again on every access and caches nothing.
 */
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Kontaktlisten-Modul
    /// </summary>
    public static class ContactList
    {
        public static CALBEREL.Atlas.ContactList.IATCLUserManager CLUserManager
        {
            // Yields null when the loader has no such object or it is not of this interface type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "CLUserManager") as CALBEREL.Atlas.ContactList.IATCLUserManager; }
        }

        /// <summary>
        /// Die Vorlagenverwaltung des Kontaktlisten-Moduls
        /// </summary>
        public static CALBEREL.Atlas.ContactList.IATCLTemplateManager CLTemplateManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "CLTemplateManager") as CALBEREL.Atlas.ContactList.IATCLTemplateManager; }
        }
    }
}

using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das UM-Modul
    /// </summary>
    public static class UM
    {
        /// <summary>
        /// Like every getter in this class, it asks the loader on each access and returns null when
        /// the object is absent or of another type. Callers must check for null.
        /// </summary>
        public static CALBEREL.Atlas.UMS.IUMSUserManager UMSUserManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UMSUserManager") as CALBEREL.Atlas.UMS.IUMSUserManager; }
        }

        /// <summary>
        /// Die Vorlagenverwaltung des UM-Moduls
        /// </summary>
        public static CALBEREL.Atlas.UMS.Config.User.IUMSTemplateManager UMSTemplateManager
        {
            // The name passed to the loader must match the registered object name exactly;
            // otherwise this returns null.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UMSTemplateManager") as CALBEREL.Atlas.UMS.Config.User.IUMSTemplateManager; }
        }

        /// <summary>
        /// Die Konfigurations-Manager des UM-Moduls
        /// </summary>
        public static CALBEREL.Atlas.UMS.IUMSManagerConfig UMSManagerConfig
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UMSManagerConfig") as CALBEREL.Atlas.UMS.IUMSManagerConfig; }
        }

        /// <summary>
        /// Die Client-Einstellungen des UM-Moduls für den angemeldeten Benutzer (Fax-Deckblätter)
        /// </summary>
        public static CALBEREL.Atlas.UMS.IUMSClientUserConfig UMSClientUserConfig
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UMSClientUserConfig") as CALBEREL.Atlas.UMS.IUMSClientUserConfig; }
        }

        /// <summary>
        /// Die Einstellungen des ISDN-Gateways des UM-Moduls, null wenn das UM-Modul fehlt
        /// </summary>
        public static CALBEREL.Atlas.UMS.IUMSISDNGatewayManager UMSISDNGatewayManager
        {
            get
            {
                CALBEREL.Atlas.UMS.IUMSManagerConfig manager = UMSManagerConfig;
                // It goes through UMSManagerConfig, so it is null both when that manager is
                // missing and when it has no ISDN gateway manager.
                return manager == null ? null : manager.ManagerISDNGateway;
            }
        }

        /// <summary>
        /// Der Telefonzugang des UM-Moduls (PIN-Richtlinie der Voicemail)
        /// </summary>
        public static CALBEREL.Atlas.UMS.IUMSPhoneAccessManager UMSPhoneAccessManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "UMSPhoneAccessManager") as CALBEREL.Atlas.UMS.IUMSPhoneAccessManager; }
        }
    }
}

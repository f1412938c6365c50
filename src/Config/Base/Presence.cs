using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Präsenzmanagement-Modul
    /// </summary>
    public static class Presence
    {
        public static CALBEREL.Atlas.UserPresence.IAUPConfigManager AUPConfigManager
        {
            // Looked up by name on every access. It is null if the object is missing or of another
            // type.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "AUPConfigManager") as CALBEREL.Atlas.UserPresence.IAUPConfigManager; }
        }

        /// <summary>
        /// Die Vorlage der Kategorie ist eine Präsenzvorlage (sie gehört dem Präsenzmanagement-Modul)
        /// </summary>
        public static bool IsPresenceTemplate(string a_category)
        {
            // Ordinal string equality, case-sensitive, against the category constant of
            // AUPConfigManager.
            return a_category == CALBEREL.Atlas.UserPresence.AUPConfigManager.TemplateCategoryPresence;
        }
    }
}

/*
 * Looks up three statistics-module managers by name from the loader's Atlas module on every
 * property read, without caching, so each read yields null when the object is missing or has
 * another type.
 */
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf das Statistik-Modul
    /// </summary>
    public static class Stats
    {
        public static CALBEREL.Atlas.Stats.IPersonManager PersonManager
        {
            // The as cast returns null instead of throwing if the registered object is not an
            // IPersonManager.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "PersonManager") as CALBEREL.Atlas.Stats.IPersonManager; }
        }

        /// <summary>
        /// Die Statistik-Gruppen (Teamleiter und ihre Mitarbeiter)
        /// </summary>
        public static CALBEREL.Atlas.Stats.IEmployeeGroupManager EmployeeGroupManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "EmployeeGroupManager") as CALBEREL.Atlas.Stats.IEmployeeGroupManager; }
        }

        /// <summary>
        /// Die allgemeinen Einstellungen des Statistik-Moduls
        /// </summary>
        public static CALBEREL.Atlas.Stats.IGeneralSettingsManager GeneralSettingsManager
        {
            // Registered under "StatsGeneralSettingsManager", not the property's own name.
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "StatsGeneralSettingsManager") as CALBEREL.Atlas.Stats.IGeneralSettingsManager; }
        }
    }
}

// Stand-in for the Atlas server: the statistics module's manager of its general settings.
namespace CALBEREL.Atlas.Stats
{
    public interface IGeneralSettingsManager
    {
        GeneralSettings GetSettings();

        /// <summary>Saves the settings; an empty web portal URL is set to the default in the object given.</summary>
        void SetSettings(GeneralSettings a_settings);
    }
}

// Stand-in for the Atlas server: keeps the general Microsoft Graph settings.
using CALBEREL.Atlas.EfDataModel;

namespace CALBEREL.Atlas.GraphAppPool
{
    public interface IGraphGeneralSettingsManager
    {
        /// <summary>The stored settings, null when none are stored yet.</summary>
        GraphSettings GetGraphSettings();

        void SetGraphSettings(EfGraphSettings a_settings);
    }
}

// Stand-in for the Atlas server: the config-group manager (the user manager serves it too).
namespace CALBEREL.Atlas.User
{
    public interface IATConfigGroupManager
    {
        /// <summary>The path of a config group: its branch and the groups above it.</summary>
        string GetPath(ATGuid a_configGroupGuid);
    }
}

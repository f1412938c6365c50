// Stand-in for the Atlas server: the states of a loaded module.
namespace CALBEREL.Atlas.Loader
{
    public enum ATModuleState
    {
        LOADED,
        INITIALIZED,
        RUNNING,
        Started = RUNNING,
        STOPPED,
        ERROR,
    }
}

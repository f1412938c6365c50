// Stand-in for the Atlas server: the outcome of a module's initialisation.
namespace CALBEREL.Atlas.Loader
{
    public enum ATModuleInitResult
    {
        OK,
    }
}

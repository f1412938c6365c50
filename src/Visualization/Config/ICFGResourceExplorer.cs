using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// The configuration ResourceExplorer, as the module hands it out under "CFGDefines.ResourceExplorer":
    /// the admin client's contract.
    /// </summary>
    public interface ICFGResourceExplorer : ICFGResourceExplorerContract
    {
    }
}

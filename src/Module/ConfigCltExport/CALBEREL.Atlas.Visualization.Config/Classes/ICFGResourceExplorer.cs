using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Der Konfigurations-ResourceExplorer, wie ihn das Modul unter "CFGDefines.ResourceExplorer" ausgibt:
    /// der Vertrag des Admin-Clients und die Initialisierung auf dem Server.
    /// </summary>
    public interface ICFGResourceExplorer : ICFGResourceExplorerContract
    {
        void Init();
    }
}

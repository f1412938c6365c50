using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Parameter zum Auflösen eines Windows-Kontos: der eingegebene Name, danach der aufgelöste (DOMÄNE\Konto)
    /// </summary>
    [Serializable]
    public class CFGResolveWindowsSidParm : ATVisualParamObject
    {
        public string WindowsSid { get; set; } = string.Empty;
    }
}

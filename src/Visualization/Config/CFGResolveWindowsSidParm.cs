using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Parameters for resolving a Windows account: the name entered, afterwards the resolved one (DOMAIN\Account)
    /// </summary>
    [Serializable]
    public class CFGResolveWindowsSidParm : ATVisualParamObject
    {
        /// <summary>
        /// Starts as an empty string; it holds the entered name first and later the resolved one.
        /// </summary>
        public string WindowsSid { get; set; } = string.Empty;
    }
}

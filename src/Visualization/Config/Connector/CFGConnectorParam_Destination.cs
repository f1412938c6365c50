using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: target of the imported users
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_Destination : ATVisualParamObject
    {
        #region ***   public attributes   ***

        /// <summary>
        /// GUID of the config group new users go into
        /// </summary>
        public string ConfigGroupGuid { get; set; }

        #endregion
    }
}

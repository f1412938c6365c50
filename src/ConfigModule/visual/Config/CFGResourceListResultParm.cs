using System;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Eine Seite einer Ressourcenliste als Tabelle
    /// </summary>
    [Serializable]
    public class CFGResourceListResultParm : ATVisualParamObject
    {
        public CFGResourceListResultParm(DataSet a_resultData)
        {
            ResultData = a_resultData ?? new DataSet();
        }

        /// <summary>
        /// Die Einträge in der ersten Tabelle, eine Zeile je Ressource
        /// </summary>
        public DataSet ResultData { get; private set; }
    }
}

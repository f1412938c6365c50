using System;
using System.Data;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// One page of a resource list as a table
    /// </summary>
    [Serializable]
    public class CFGResourceListResultParm : ATVisualParamObject
    {
        public CFGResourceListResultParm(DataSet a_resultData)
        {
            // A null DataSet becomes an empty one, so ResultData is never null; a reader must
            // still handle a missing first table.
            ResultData = a_resultData ?? new DataSet();
        }

        /// <summary>
        /// The entries in the first table, one row per resource
        /// </summary>
        public DataSet ResultData { get; private set; }
    }
}

// Stand-in for the Atlas server: the server library's extension methods for data tables.
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALBEREL.Atlas.ExtensionMethods.Data
{
    public static class DataRowCollectionExtensions
    {
        /// <summary>The rows that are not marked deleted (deleted rows can no longer be read).</summary>
        public static IEnumerable<DataRow> Undeleted(this DataRowCollection a_rows)
        {
            return a_rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached);
        }
    }
}

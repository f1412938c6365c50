/*
 * Defines the full-text filter for the statistics data container. It has one string element with
 * the Contains operator, registered under "Stats.Data.Container.ObjectType".
 */
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Graph;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Config
{
	public partial class ResourceExplorer : ICFGResourceExplorer
	{
		#region Stats Data


		#region Container Filter
		private IATVisualFilter CreateStatsDataContainerFilter()
		{
			var objectFilters = new Dictionary<string, IATVisualFilterElement>();
			// The dictionary key, the element's member name and its second argument are the same
			// string. Code reading the filter can therefore match elements by MemberName, as the
			// other lists in this class do.
			objectFilters.Add("Filter.Stats.Data.Fulltext",
							  ATVisualFilterFactory.CreateFilterElement("Filter.Stats.Data.Fulltext", 
							  "Filter.Stats.Data.Fulltext",
							  new System.Collections.Generic.List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
							  ATVisualFilterFactory.FilterElementType.String));

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("Stats.Data.Container.ObjectType", objectFilters);
			return retValue;
		}

        #endregion Container Filter






        #endregion
    }
}

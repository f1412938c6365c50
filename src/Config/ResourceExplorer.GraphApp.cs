/*
 * Defines the full-text filter for Graph apps and lists the apps from the Graph app pool resolved
 * through the object factory. The term is read from the filter before the pool is resolved. Each
 * app whose description or display name passes the search becomes a resource carrying a
 * CFGGraphApp copy of its data. If the pool resolves to null, the container is empty.
 */
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.GraphAppPool;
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
		#region Graph App
		/// <summary>
		/// The element name "Filter.Graph.Apps.Fulltext" is the one matched in
		/// CreateGraphAppContainerResources.
		/// </summary>
		private IATVisualFilter CreateGraphAppContainerFilter()
		{
			var gatewayFilters = new Dictionary<string, IATVisualFilterElement>();
			gatewayFilters.Add("Filter.Graph.Apps.Fulltext",
				ATVisualFilterFactory.CreateFilterElement("Filter.Graph.Apps.Fulltext",
				"Filter.Graph.Apps.Fulltext",
				new System.Collections.Generic.List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
				ATVisualFilterFactory.FilterElementType.String));

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("Graph.App.Container.ObjectType", gatewayFilters);
			return retValue;
		}

		private ATVisualTransportContainer CreateGraphAppContainerResources(string parentID, IATVisualFilter filter)
		{
			var retContainerResources = new ATVisualResourceCollection();

			string searchString = null;

			if (filter != null)
			{
				var objectFilters = filter.GetFilterElements();
				if (objectFilters != null && 0 < objectFilters.Length)
				{

					// Values are trimmed, and blank ones are ignored. The last non-blank match
					// sets the term, which otherwise stays null.
					foreach (var objectFilter in objectFilters)
					{
						if (objectFilter.FilterValue != null)
						{
							var searchValue = System.Convert.ToString(objectFilter.FilterValue).Trim();
							if (string.IsNullOrEmpty(searchValue) == false)
							{
								var filterName = objectFilter.MemberName;
								switch (filterName)
								{
									case "Filter.Graph.Apps.Fulltext":
										searchString = searchValue;
										break;
								}
							}
						}
					}

				}
			}

			IGraphAppPool gatewayPool;
			if ((gatewayPool = CALBEREL.Atlas.ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
			{
				var apps = gatewayPool.GetApps();

				var query = new CALBEREL.Atlas.ATSearchString(searchString);

				foreach (var appInfo in apps)
				{
					// The description and display name are checked together in a single Check
					// call.
					if (query.Check( new string[] { appInfo.Description, appInfo.Displayname }) == false)
                        continue;

					// The app's Id is the resource id, and its Displayname and Description become
					// the resource name and description.
					var retResource = new ATVisualResource(appInfo.Displayname,
															appInfo.Description,
															parentID,
															appInfo.Id.ToString(),
															contractType: "Graph.App.ObjectType",
															actionManager: ActionManagerGraphApp.Instance,
															additionalActionParam: null);

					// ObjectData copies the app's fields one to one into the contract type.
					retResource.ObjectData = new CFGGraphApp()
					{
						AppId = appInfo.AppId,
						AuthorizationRedirectUrl = appInfo.AuthorizationRedirectUrl,
						ClientSecret = appInfo.ClientSecret,
						Description = appInfo.Description,
						Displayname = appInfo.Displayname,
						Id = appInfo.Id,
						Tenant = appInfo.Tenant
					};

					retContainerResources.Add(retResource);
				}

			}

			return new ATVisualTransportContainer(retContainerResources);
		}
		#endregion

	}
}

/*
 * Defines full-text filters for the dial parameter, FixNet and FreeSwitch containers, with helpers
 * that apply the terms. GetFilteredDialParamResources filters an already built container. It keeps
 * every resource when no term is set, and keeps resources without CFGDialParamData regardless. The
 * Try methods read the term from a filter, and the Is methods check one resource's name and data
 * against it. FixNet and FreeSwitch terms are read by the same PBX method.
 */
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Config
{
	public partial class ResourceExplorer : ICFGResourceExplorer
	{
		public IATVisualFilter CreateDialParamContainerFilter()
		{
			var roomFilters = new Dictionary<string, IATVisualFilterElement>()
			{
				{"Filter.DialParam.Fulltext",
					ATVisualFilterFactory.CreateFilterElement("Filter.DialParam.Fulltext",
						"Filter.DialParam.Fulltext",
						new List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
						ATVisualFilterFactory.FilterElementType.String)}
			};

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("DialParam.Container",
																		  roomFilters);
			return retValue;
		}

		/// <summary>
		/// The three number parts are concatenated without separators. For example, "49", "30" and
		/// "12345" give "493012345", so a term spanning parts can match.
		/// </summary>
		private bool IsDialParamIncluded(ATSearchString a_searchString, string a_name, CFGDialParamData a_dialParamData)
		{
			var searchObjects = new string[]
			{
				a_name,
				a_dialParamData.CountryPreDialNumber + a_dialParamData.CityPreDialNumber + a_dialParamData.MainNumber
			};

			return a_searchString.Check(searchObjects);
		}

		private ATVisualResourceCollection GetFilteredDialParamResources(IATVisualFilter a_filter, ATVisualTransportContainer a_retContainer)
		{
			var retResources = new ATVisualResourceCollection();

			// Where is lazy and runs at AddRange. The filter is re-parsed once per resource,
			// giving the same term each time.
			var resources = a_retContainer.GetResources().Where(r =>
			{
				var isDialParamIncludedByFilter = true;
				ATSearchString searchString = null;
				if (this.TryCreateDialParamSearchString(a_filter, out searchString))
				{
					var dialParamData = r.ObjectData as CFGDialParamData;
					if (dialParamData != null)
					{
						isDialParamIncludedByFilter = this.IsDialParamIncluded(searchString, r.Name, dialParamData);
					}
				}
				return isDialParamIncludedByFilter;
			});

			retResources.AddRange(resources);
			return retResources;
		}

		private bool TryCreateDialParamSearchString(IATVisualFilter a_filter, out ATSearchString a_searchString)
		{
			string filterFulltext = null;
			if (a_filter != null)
			{
				var filterElements = a_filter.GetFilterElements();
				if (filterElements != null)
				{
					// Convert.ToString turns a null value into an empty string, so null and blank
					// elements are both skipped. The last matching element wins.
					filterElements.ForEach(filterElement =>
					{
						var searchValue = Convert.ToString(filterElement.FilterValue).Trim();
						if (string.IsNullOrEmpty(searchValue))
						{
							return;
						}

						if (filterElement.MemberName == "Filter.DialParam.Fulltext")
						{
							filterFulltext = searchValue;
						}
					});
				}
			}

			// A search string is always created. The return value tells the caller whether a
			// non-blank term exists and should be applied.
			a_searchString = new ATSearchString(filterFulltext);
			return !string.IsNullOrWhiteSpace(filterFulltext);
		}

		public IATVisualFilter CreateFixNetContainerFilter()
		{
			var roomFilters = new Dictionary<string, IATVisualFilterElement>()
			{
				{"Filter.FixNet.Fulltext",
					ATVisualFilterFactory.CreateFilterElement("Filter.FixNet.Fulltext",
						"Filter.FixNet.Fulltext",
						new List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
						ATVisualFilterFactory.FilterElementType.String)}
			};

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("PBX.Container.Fixnet", roomFilters);
			return retValue;
		}

		public IATVisualFilter CreateFreeSwitchContainerFilter()
		{
			var freeswitchFilters = new Dictionary<string, IATVisualFilterElement>()
			{
				{"Filter.FreeSwitch.Fulltext",
					ATVisualFilterFactory.CreateFilterElement("Filter.FreeSwitch.Fulltext",
						"Filter.FreeSwitch.Fulltext",
						new List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
						ATVisualFilterFactory.FilterElementType.String)}
			};

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("PBX.Container.FreeSwitch", freeswitchFilters);
			return retValue;
		}

		public bool IsPBXIncluded(ATSearchString a_searchString,string a_name, CFGPBXData a_pbxData)
		{
			// Every endpoint type of the enum is included, so hosts and ports of all endpoints are
			// searched, together with the name and DialParam.
			var endpointTypes = (CFGPBXDataEndpointType[])Enum.GetValues(typeof(CFGPBXDataEndpointType));

			var searchObjects = a_pbxData.GetEndpointsHostsAndPorts(true, endpointTypes);
			searchObjects.Add(a_name);
			searchObjects.Add(a_pbxData.DialParam);

			return a_searchString.Check(searchObjects.ToArray());
		}

		/// <summary>
		/// Both FixNet and FreeSwitch element names feed the same term. If both are set, the later
		/// element in the array wins.
		/// </summary>
		private bool TryCreatePbxSearchString(IATVisualFilter a_filter, out ATSearchString a_searchString)
		{
			string filterFulltext = null;
			if (a_filter != null)
			{
				var filterElements = a_filter.GetFilterElements();
				if (filterElements != null)
				{
					filterElements.ForEach(filterElement =>
					{
						var searchValue = Convert.ToString(filterElement.FilterValue).Trim();
						if (string.IsNullOrEmpty(searchValue))
						{
							return;
						}

						var filterName = filterElement.MemberName;
						switch (filterName)
						{
							case "Filter.FixNet.Fulltext":
							case "Filter.FreeSwitch.Fulltext":
								filterFulltext = searchValue;
								break;
						}
					});
				}
			}

			a_searchString = new ATSearchString(filterFulltext);
			return !string.IsNullOrWhiteSpace(filterFulltext);
		}
	}
}

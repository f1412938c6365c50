/*
 * Defines the full-text filter for call center groups and builds the group list from it. The
 * element name registered in CreateCallCenterGroupContainerFilter is the one read back by
 * CreateCallCenterGroupContainerResources. Every container from the call center configuration
 * manager whose name matches the term becomes a resource. Each resource carries a
 * CFGCallCenterGroup plus its missing TeamDesk license counts. When the manager is null, the
 * container is empty.
 */
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Config
{
	public partial class ResourceExplorer : ICFGResourceExplorer
	{
		#region CallCenter
		/// <summary>
		/// Creates one string element with only the Contains operator, registered under the
		/// "CallCenter.Group.Container.ObjectType" key.
		/// </summary>
		private IATVisualFilter CreateCallCenterGroupContainerFilter()
		{
			var objectFilters = new Dictionary<string, IATVisualFilterElement>();
			objectFilters.Add("Filter.CallCenter.Groups.Fulltext",
							  ATVisualFilterFactory.CreateFilterElement("Filter.CallCenter.Groups.Fulltext",
							  "Filter.CallCenter.Groups.Fulltext",
							  new System.Collections.Generic.List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
							  ATVisualFilterFactory.FilterElementType.String));

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("CallCenter.Group.Container.ObjectType", objectFilters);
			return retValue;
		}

		private ATVisualTransportContainer CreateCallCenterGroupContainerResources(string parentID, IATVisualFilter filter)
		{
			var retContainerResources = new ATVisualResourceCollection();
			ICCConfigurationManager ccConfigurationManager;
			if ((ccConfigurationManager = CALBEREL.Atlas.Config.Base.CallCenter.CCConfigurationManager) != null)
			{
				string searchString = null;

				if (filter != null)
				{
					var objectFilters = filter.GetFilterElements();
					if (objectFilters != null && objectFilters.Length > 0)
					{

						// Values are trimmed, and blank ones are ignored. The last non-blank
						// "Filter.CallCenter.Groups.Fulltext" value becomes the term, which stays
						// null otherwise.
						foreach (var objectFilter in objectFilters)
						{
							if (objectFilter.FilterValue != null)
							{
								var searchValue = Convert.ToString(objectFilter.FilterValue).Trim();
								if (String.IsNullOrEmpty(searchValue) == false)
								{
									var filterName = objectFilter.MemberName;
									switch (filterName)
									{
										case "Filter.CallCenter.Groups.Fulltext":
											searchString = searchValue;
											break;
									}
								}
							}
						}
					}
				}

				var containerList = ccConfigurationManager.GetContainers();
				var searchStringQuery = new ATSearchString(searchString);
				// The license manager is fetched once, before the loop, and then asked once per
				// container.
				var teamDeskLicMgr = CALBEREL.Atlas.Config.Base.TeamDesk.TeamDeskLicenseManager;
                foreach (var entry in containerList)
				{
					// Only the container name is checked against the term, not its description.
					if (searchStringQuery.Check(new string[] { entry.Name }) == false)
						continue;

					var guidContainer = entry.ID.ToString();
					var retResource = new ATVisualResource(entry.Name,
															entry.Description,
															parentID,
															guidContainer,
															contractType: "CallCenter.Group.ObjectType",
															actionManager: ConfigVisTelephonyServices.GetActionManagerCallCenterGroup(),
															additionalActionParam: null);

					// All three counts stay 0 when the license manager returns no dictionary for
					// the container.
					int missingTeamDeskMonitoringLicenses = default(int);
					int missingTeamDeskRecipientsLicenses = default(int);
					int missingTeamDeskRecordingLicenses = default(int);

					var missingLicenseCount = teamDeskLicMgr.GetMissingTeamDeskLicenseCountOfContainer(entry.ID);
					if (missingLicenseCount != null)
					{
						missingTeamDeskMonitoringLicenses = missingLicenseCount[TeamDeskUserLicenseInfoEnum.Monitoring];
						missingTeamDeskRecipientsLicenses = missingLicenseCount[TeamDeskUserLicenseInfoEnum.Recipients];
						missingTeamDeskRecordingLicenses = missingLicenseCount[TeamDeskUserLicenseInfoEnum.Recording];
					}

					// The tuple order is group, then monitoring, recipients and recording counts.
					// Readers of ObjectData depend on Item2 to Item4 being in that order.
					retResource.ObjectData = new Tuple<CFGCallCenterGroup, int, int, int>(new CFGCallCenterGroup()
					{
						Name = entry.Name,
						ContainerId = entry.ID,
						DataProtectionLevel = entry.DataProtectionLevel,
						IsActive = entry.IsActiveCallCenter,
						IsActiveAnalytics = entry.IsActiveAnalytics,
                        IsDirectCallsEnabled = entry.IsDirectCallsEnabled
					}, missingTeamDeskMonitoringLicenses, missingTeamDeskRecipientsLicenses, missingTeamDeskRecordingLicenses);

					retContainerResources.Add(retResource);
				}
			}

			return new ATVisualTransportContainer(retContainerResources);
		}

		#endregion


	}
}

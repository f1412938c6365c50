/*
 * Lists the users of one configuration group. The group is resolved from parentID through the
 * branch manager. The user manager returns the group's users, already narrowed by the full-text
 * term. Each user becomes a resource under the group id, carrying the UMS storage and chat
 * settings and a text of unmet license products. Both the UMS user manager and the user manager
 * must be available, or the container is empty.
 */
using CALBEREL.Atlas.ATCommon.Extensions;
using CALBEREL.Atlas.ExtensionMethods.String;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Config.Base;
using UMS = CALBEREL.Atlas.UMS;
using User = CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Config
{
	public partial class ResourceExplorer : ICFGResourceExplorer
	{
		#region ConfigGroup
		/// <summary>
		/// The element name "Filter.Users.Fulltext" is the one matched when the filter is read in
		/// CreateConfigGroupContainerResources.
		/// </summary>
		private IATVisualFilter CreateConfigGroupContainerFilter()
		{
			var objectFilters = new Dictionary<string, IATVisualFilterElement>();
			objectFilters.Add("Filter.Users.Fulltext",
							  ATVisualFilterFactory.CreateFilterElement("Filter.Users.Fulltext",
							  "Filter.Users.Fulltext",
							  new System.Collections.Generic.List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Contains },
							  ATVisualFilterFactory.FilterElementType.String));

			IATVisualFilter retValue = ATVisualFilterFactory.CreateFilter("ConfigGroup.Container.ObjectType", objectFilters);
			return retValue;
		}
		public ATVisualTransportContainer CreateConfigGroupContainerResources(string parentID, IATVisualFilter filter)
		{
			var retContainerResources = new ATVisualResourceCollection();
			UMS.IUMSUserManager umsUserManager;
			if ((umsUserManager = CALBEREL.Atlas.Config.Base.UM.UMSUserManager) != null)
			{
				User.IATUserManager userManager;
				if ((userManager = CALBEREL.Atlas.Config.Base.User.UserManager) != null)
				{
					// parentID must parse to the guid of a group this query resolves. Its
					// ObjectGuid and GuidBranch are used below without further checks.
					var retEntry = CALBEREL.Atlas.Config.Base.Branch.BranchManager.ConfigGroupQuery(parentID.ATToGuid());

					string searchString = null;

					if (filter != null)
					{
						var objectFilters = filter.GetFilterElements();
						if (objectFilters != null && objectFilters.Length > 0)
						{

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
											case "Filter.Users.Fulltext":
												searchString = searchValue;
												break;
										}
									}
								}
							}
						}
					}

					var licenseConfiguration = Atlas.License.ATLicenseServices.GetLicenseUserConfiguration();

					// The term goes straight to the user manager, so filtering happens there
					// rather than in memory. The group's guid is the only entry in the list, and
					// ATUserIncludeFlag.Minimum is requested.
					var listUserGroupEntries = userManager.UserGetByBranches(new List<Atlas.ATGuid>() { retEntry.ObjectGuid }, searchString, User.ATUserIncludeFlag.Minimum);

					foreach (User.ATUserSerial entry in listUserGroupEntries)
					{
						var guidContainer = entry.ObjectGuid.ToString();
						// The display name is "Last, First". For example, "Meyer" and "Anna" give
						// "Meyer, Anna", while a blank first name gives just "Meyer".
						var retResource = new ATVisualResource(
							string.Concat(entry.LastName, (string.IsNullOrWhiteSpace(entry.FirstName)) ? string.Empty : ", " + entry.FirstName).Trim(),
							entry.Description,
							retEntry.ObjectGuid.ToString(),
							guidContainer,
							contractType: "User.ObjectType",
							actionManager: ActionManagerUser.Instance,
							additionalActionParam: null);

						// These defaults are passed by ref and filled by QueryUserSettings for
						// this user.
						int syncType = 0;
						string storageType = string.Empty;
						string storageTypeParam = string.Empty;
						int chatAllowCall = 0;

						umsUserManager.QueryUserSettings(entry.ObjectGuid, ref syncType, ref storageType, ref chatAllowCall, ref storageTypeParam);

						// user license problems
						var userLicenseProblemResult = default(string);
						// Problems are keyed by product code flags. Only products whose state is
						// not COMPLETE are named, so an all-complete result leaves the text null.
						var userLicenseProblems = licenseConfiguration.GetLicenseProblemsFromUser(retEntry.GuidBranch, entry.ObjectGuid);
						if (userLicenseProblems != null && userLicenseProblems.Count > 0)
						{
							var listUserLicenseProblems = new List<string>();

							foreach (int licenseFlags in userLicenseProblems.Where(p => p.Value != ATLicenseContingentInfoProductState.COMPLETE)
																									.Select(p => p.Key))
							{
								listUserLicenseProblems.Add(ATProductCode.GetName(licenseFlags));
							}

							if (listUserLicenseProblems.Count > 0)
							{
								// A single product uses the singular resource text, and two or
								// more use the plural. Both receive the product names joined by
								// Concat.
								userLicenseProblemResult = listUserLicenseProblems.Count.Equals(1) ?
									ResX.Ids_UserLicenseProblem(listUserLicenseProblems.Concat()) :
									ResX.Ids_UserLicenseProblems(listUserLicenseProblems.Concat());
							}
						}

						// The numeric sync type and chat setting are passed on as strings.
						retResource.ObjectData = new CFGUserExtendedDatas(entry.TelephoneNumber,
																		  entry.FaxNumber,
																		  storageType, syncType.ToString(), storageTypeParam, chatAllowCall.ToString(),
																		  entry.Interlock,
																		  userLicenseProblemResult);

						retContainerResources.Add(retResource);
					}
				}
			}

			return new ATVisualTransportContainer(retContainerResources);
		}
		#endregion
	}
}

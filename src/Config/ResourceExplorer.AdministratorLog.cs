/*
 * Builds the administrator log list for display. An optional full-text term is read from the
 * filter. The main database's admin log is then queried newest first and capped at
 * ATConfigFile.AdministratorLogMaxQueryHits. Each row becomes one visual resource carrying a
 * CFGAdministratorLog. When no administrator manager is available, the returned container is
 * empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Visualization.Config.Branch;
using CALBEREL.Atlas.License;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.User;

using CALBEREL.Atlas.Data;

namespace CALBEREL.Atlas.Config
{
	public partial class ResourceExplorer : ICFGResourceExplorer
	{
		#region Administrator Log

		private ATVisualTransportContainer CreateAdministratorLogContainerResources(string parentID, IATVisualFilter filter)
		{
			var retContainerResources = new ATVisualResourceCollection();
			IATAdministratorManager adminManager;
			// The administrator manager is only checked here and not used further. A null manager
			// skips the query and yields an empty collection.
			if ((adminManager = CALBEREL.Atlas.Config.Base.Administrator.AdministratorManager) != null)
			{
				string searchString = null;

				if (filter != null)
				{
					var objectFilters = filter.GetFilterElements();
					if (objectFilters != null && 0 < objectFilters.Length)
					{

						// Only a non-blank value of "Filter.Administrators.Log.Fulltext" sets the
						// term, and values are trimmed first. If several elements carry that name,
						// the last one wins.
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
                                        case "Filter.Administrators.Log.Fulltext":
											searchString = searchValue;
											break;
									}
								}
							}
						}

                    }
				}

                // The enumerator below streams from this context, so it must be fully consumed
                // inside the using block before the context is disposed.
                using (var dbContext = EfDbContext.Create(ATDataServices.GetDBConnection("Main"), isIsolated: true))
                {
                    IEnumerator<EfAdminLogEntry> emAdminLogEntries = null;
                    var maxQueryHits = ATConfigFile.AdministratorLogMaxQueryHits;
                    // A blank term gives a plain query ordered by Created descending and limited
                    // to maxQueryHits. For example, a cap of 500 returns the 500 newest entries.
                    if (string.IsNullOrWhiteSpace(searchString))
                    {
                        emAdminLogEntries = dbContext.DsAdminLogEntries
                                     .AsNoTracking()
                                     .OrderByDescending(l => l.Created)
                                     .Take(maxQueryHits)
                                     .GetEnumerator();
                    }
                    else
                    {
                        // A term searches Admin, ChangedObject and ChangedObjectContainer. The
                        // same cap applies, and the newest-first order is passed as an SQL order
                        // clause. AsNoTracking keeps the read entities out of the context's change
                        // tracking.
                        emAdminLogEntries = dbContext.DsAdminLogEntries
                                    .EmBuildQueryFulltext(searchString
                                                , new[] {
                                                    nameof(EfAdminLogEntry.Admin)
                                                    , nameof(EfAdminLogEntry.ChangedObject)
                                                    , nameof(EfAdminLogEntry.ChangedObjectContainer) }
                                                ,maxQueryHits
                                                , $"[{nameof(EfAdminLogEntry.Created)}] DESC")
                                     .AsNoTracking()
                                     .GetEnumerator();
                    }


                    while (emAdminLogEntries.MoveNext())
                    {
                        var entry = emAdminLogEntries.Current;
                        // Each entry's Id becomes the resource id. It sits under a fixed parent id
                        // string with the "Administrator.Log" contract.
                        var retResource = new ATVisualResource(string.Empty,
                                                              string.Empty,
                                                              "00000000-0000-0000-0001-0000000002A0",
                                                              entry.Id.ToString(),
                                                              contractType: "Administrator.Log",
                                                              actionManager: ActionManagerAdministratorLog.Instance,
                                                              additionalActionParam: null);

                        retResource.ObjectData = new CFGAdministratorLog(entry.Admin, entry.ChangedObject, entry.ChangedObjectContainer, entry.Created, entry.Description, entry.RoleSuperadmin);

                        retContainerResources.Add(retResource);
                    }
                }
			}

			return new ATVisualTransportContainer(retContainerResources);
		}
		#endregion
	}
}

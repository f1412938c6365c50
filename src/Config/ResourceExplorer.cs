/*
 * Turns a container ID and object type into a tree of visual resources, and supplies the matching
 * filter definition for an object type. GetContextList first checks admin rights and then routes
 * by ID. An empty ID builds the whole tree, fixed root IDs are read through GetContainer, other
 * known IDs go to dedicated builders or services, and anything else falls back to a directory
 * lookup; plain integer IDs go to the CTI log explorer. Results of paged requests are cached per
 * client session and container in ATVisualResourcePagingService, so later calls can return a
 * re-sorted page without rebuilding. GetFilterObject maps object type strings, several of which
 * GetContextList stamps on its results, to the filter builders for those containers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Connector;
using CALBEREL.Atlas.Visualization.Config.Log;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;


namespace CALBEREL.Atlas.Config
{
   public partial class ResourceExplorer : ICFGResourceExplorer
   {
      /// <summary>
      /// Sole instance, created in the static constructor; the private constructor keeps other code
      /// from creating more.
      /// </summary>
      private static readonly ResourceExplorer instance;
      /// <summary>
      /// Matches each run of one or more spaces; compiled once here and shared by the whole class.
      /// </summary>
      private static readonly Regex regexSplit;

      /// <summary>
      /// Obtained once from ConfigVisTelephonyServices at construction; GetContextList asks it for
      /// the PBX context list of one fixed container ID.
      /// </summary>
      private ICFGCTILogExplorer m_ctiLogExplorer;
      /// <summary>
      /// Wrapped by Hashtable.Synchronized, so single reads and writes are thread-safe, although
      /// enumerating it still needs separate locking.
      /// </summary>
      private Hashtable m_dn;
      /// <summary>
      /// True only when the installed product read from the registry equals
      /// ATProductCALBEREL.Atlas_CmC; computed once at construction and also handed to
      /// CFGLogExplorer.
      /// </summary>
      private bool m_isEssentialsProduct;
      /// <summary>
      /// Starts as null; m_timerDefaultAnnouncementsLock is created alongside it.
      /// </summary>
      private Timer m_timerDefaultAnnouncements;
      private object m_timerDefaultAnnouncementsLock;
      private Dictionary<ATGuid, Hashtable> m_treeContainers;
      private Dictionary<ATGuid, ATVisualTransportContainer> m_trees;
      /// <summary>
      /// Lock object created together with m_trees and m_treeContainers; both are plain Dictionary
      /// instances, which are not safe for concurrent writes on their own.
      /// </summary>
      private object m_treesLock;
      private Type m_typeCFGDefines;
      private Type m_typeResX;

      /// <summary>
      /// Runs once before Instance is first used. The instance is created before regexSplit is
      /// assigned, which works because the instance constructor does not read regexSplit.
      /// </summary>
      static ResourceExplorer()
      {
         instance = new ResourceExplorer();
         regexSplit =
            new Regex("[ ]+",
            RegexOptions.Compiled);
      }

      /// <summary>
      /// Private, so Instance is the only way to reach the object. Any exception thrown here, from
      /// the registry product lookup or from the service calls, surfaces as a
      /// TypeInitializationException when the class is first touched.
      /// </summary>
      private ResourceExplorer()
      {
         m_ctiLogExplorer = ConfigVisTelephonyServices.GetCTILogExplorer();
         m_dn = Hashtable.Synchronized(new Hashtable());
         // Compared against one product value; any other installed product leaves the flag false.
         m_isEssentialsProduct = new ATProductInfoFromRegistry().GetInstalledProduct().Equals(ATProductCALBEREL.Atlas_CmC);
         m_timerDefaultAnnouncements = null;
         m_timerDefaultAnnouncementsLock = new object();
         m_treeContainers = new Dictionary<ATGuid, Hashtable>();
         m_trees = new Dictionary<ATGuid, ATVisualTransportContainer>();
         m_treesLock = new object();
         m_typeCFGDefines = typeof(CFGDefines);
         m_typeResX = typeof(ResX);
         // Copies the product flag into the log explorer singleton so both use the same decision;
         // this must come after m_isEssentialsProduct has been computed.
         CFGLogExplorer.Instance.IsEssentialsProduct = m_isEssentialsProduct;
      }

      public static ResourceExplorer Instance
      {
         get
         {
            return instance;
         }
      }

      /// <summary>
      /// Starts from the top. The empty container ID and object type make the full overload build
      /// the whole tree through CreateTree, with no filter.
      /// </summary>
      public IATVisualResourceContainer GetContextList(bool a_recursive, ATVisualResourceTypes a_type, bool a_withActionDatas)
      {
         return GetContextList(string.Empty, string.Empty, a_recursive, a_type, a_withActionDatas);
      }

      /// <summary>
      /// Same as the full overload with a null filter, so no paging session key is built and every
      /// call rebuilds its data.
      /// </summary>
      public IATVisualResourceContainer GetContextList(string a_containerID, string a_containerObjectType, bool a_recursiv, ATVisualResourceTypes a_type, bool a_withActionDatas)
      {
         return GetContextList(a_containerID, a_containerObjectType, a_recursiv, a_type, a_withActionDatas, null);
      }

      /// <summary>
      /// Returns a transport container for the given container ID, never null, and empty when no
      /// branch matches. a_type limits the directory fallback to container requests and selects
      /// object type stamping for resource requests; a_filter supplies search criteria and paging.
      /// </summary>
      public IATVisualResourceContainer GetContextList(string a_containerID, string a_containerObjectType, bool a_recursive, ATVisualResourceTypes a_type, bool a_withActionDatas, IATVisualFilter a_filter)
      {
         // Runs before any data is read or cached, for every container ID.
         CheckAdmin();
         int l_pbxID = 0;
         // Starts empty so that skipped IDs, and strings that are neither a GUID nor an integer,
         // still return an empty container.
         ATVisualTransportContainer l_container = new ATVisualTransportContainer();
         // An empty ID or a well-formed GUID goes to the tree logic; any other string is tried as
         // an integer ID further down.
         if (a_containerID.Length.Equals(0) ||
            ATGuid.IsValidGuid(a_containerID))
         {
            if (a_containerID.Length.Equals(0))
            {
               l_container = CreateTree();
            } else
            {
               // These three IDs are rewritten to the ...280 ID before the session key is built,
               // so they share its PBX post-processing and its paging cache slot.
               if (a_containerID.Equals("00000000-0000-0000-0000-000000000711") ||
                  a_containerID.Equals("00000000-0000-0000-0000-000000000715") ||
                  a_containerID.Equals("00000000-0000-0000-0000-000000000712"))
               {
                  a_containerID = "00000000-0000-0000-0000-000000000280";
               }

               // Stays null when there is no paging information, which turns off caching and
               // paging below.
               string l_sessionPageID = null;
               // Defaults to rebuilding. The caller's ForceRefresh is used only when the paging
               // service already holds this session page, so the first request for a key always
               // builds the data.
               bool l_forceRefresh = true;
               if (a_filter != null)
               {
                  if (a_filter.PagingInformation != null)
                  {
                     // For example, ClientSessionId "s1" with the ...280 container gives
                     // "ResourceExplorer_s1_00000000-0000-0000-0000-000000000280", which is one
                     // cache slot per client session and container.
                     l_sessionPageID = "ResourceExplorer_" + a_filter.PagingInformation.ClientSessionId + "_" + a_containerID;
                  }
                  if (ATVisualResourcePagingService.Instance.Contains(l_sessionPageID))
                  {
                     l_forceRefresh = a_filter.ForceRefresh;
                  }
               }

               // This ID skips all building and returns the empty container; the resource stamping
               // at the end does not cover it.
               if (a_containerID != "00000000-0000-0000-0000-0000000002C0")
               {
                  // Fixed root IDs are read through GetContainer with their root object type and
                  // wrapped in a new transport container. They bypass the refresh flag, paging and
                  // post-processing below.
                  if (a_containerID == "00000000-0000-0000-0000-000000000000")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000000", "ContainerServerRoot.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000202")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000202", "ContainerConfigurationRoot.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000700")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000700", "ContainerCTI.Root").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000710")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000710", "PBX.Container").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000255")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000255", "Licenses.Container.Root").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000001450")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000001450", "UMS.Container.Root").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000001451")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000001451", "UMS.Fax.Root").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000001452")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000001452", "UMS.SMS.Root").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000001453")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000001453", "UMS.PhoneAccess.Root").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000252")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000252", "ContainerLog.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000201")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000201", "ContainerOrganizationRoot.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000200")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000200", "Stats.Container.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000740")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000740", "CallCenter.Container.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000300")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000300", "Teams.Container.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (a_containerID == "00000000-0000-0000-0000-000000000400")
                  {
                     l_container = new ATVisualTransportContainer(GetContainer("00000000-0000-0000-0000-000000000400", "Graph.Container.ObjectType").GetResources() as ATVisualResourceCollection);
                  }
                  else if (l_forceRefresh)
                  {
                     // Known IDs go to dedicated builders, most of which also receive the filter.
                     // The first match wins, so the Branch and ConfigGroup object type checks
                     // apply only to IDs not listed before them.
                     if (a_containerID == "00000000-0000-0000-0000-0000000002A0")
                     {
                        l_container = CreateAdministratorContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000256")
                     {
                        l_container = LicenseResourceService.CreateLicensePackageResources(a_containerID);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000258")
                     {
                        l_container = LicenseResourceService.CreateLicenseUserInfoResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-00000000025A")
                     {
                        l_container = LicenseResourceService.CreateLicenseLineInfoResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000720")
                     {
                        l_container = ConfigVisTelephonyServices.CreateMobileControlDeviceContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000001490")
                     {
                        l_container = UMSResourceService.CreateFaxQueueResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000001472")
                     {
                        l_container = UMSResourceService.CreateSMSGatewayResources(a_containerID);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000001480")
                     {
                        l_container = UMSResourceService.CreateAutoAttendantResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000001481")
                     {
                        l_container = UMSResourceService.CreateWorkflowResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000260")
                     {
                        l_container = ConnectorService.CreateConnectorResources();
                     }
                     else if (a_containerID == "00000000-0000-0000-0001-0000000002A0")
                     {
                        l_container = CreateAdministratorLogContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0001-000000000257")
                     {
                        l_container = ConfigVisTelephonyServices.CreateSatellitesContainerResources();
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000285")
                     {
                        l_container = (ATVisualTransportContainer)m_ctiLogExplorer.GetPBXContextList();
                     }
                     else if (a_containerObjectType == "Branch.ObjectType")
                     {
                        l_container = CreateConfigGroupContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerObjectType == "ConfigGroup.ObjectType")
                     {
                        l_container = CreateConfigGroupContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0003-000000000215")
                     {
                        l_container = CreateStatsDataContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0002-000000000210")
                     {
                        l_container = CreateStatsGroupContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0001-000000000740")
                     {
                        l_container = CreateCallCenterGroupContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0002-000000000305")
                     {
                        l_container = CreateTeamsGroupContainerResources(a_containerID, a_filter);
                     }
                     else if (a_containerID == "00000000-0000-0000-0002-000000000410")
                     {
                        l_container = CreateGraphAppContainerResources(a_containerID, a_filter);
                     }
                     else if (ATGuid.IsValidGuid(a_containerID) &&
                        a_type == ATVisualResourceTypes.Container)
                     {
                        Directory_GetContextList(l_container, a_containerID, a_containerObjectType, a_recursive, a_type, a_filter);
                     }

                     // Post-processing after the build: sets the object types that GetFilterObject
                     // keys on, and filters or loads state for certain IDs.
                     if (a_containerID == "00000000-0000-0000-0000-000000000258")
                     {
                        l_container.SetObjectType("Licenses.Container.LicenseInfoUser");
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-00000000025A")
                     {
                        l_container.SetObjectType("Licenses.Container.LicenseInfoLine");
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000281")
                     {
                        // Dial parameter filtering runs only when something was built; the
                        // filtered collection replaces the original.
                        if (l_container.Count > 0)
                        {
                           l_container.SetResources(GetFilteredDialParamResources(a_filter, l_container));
                        }
                     }
                     else if (a_containerID == "00000000-0000-0000-0000-000000000280")
                     {
                        // Keeps a PBX only if it passes the optional search and belongs to the
                        // kind named by a_containerObjectType. Fixnet keeps any PBX that is not
                        // FreeSwitch, FreeSwitch gateway or MXP; FreeSwitch keeps FreeSwitch and
                        // FreeSwitch gateways; Mobile keeps MXP. Any other object type leaves the
                        // collection empty.
                        if (l_container.Count > 0)
                        {
                           ATVisualResourceCollection l_filteredPBXCollection = new ATVisualResourceCollection();
                           l_filteredPBXCollection.AddRange(l_container.GetResources().Where((r) =>
                           {
                              // Expects every resource under this ID to carry CFGPBXData.
                              CFGPBXData pbx = (CFGPBXData)r.ObjectData;
                              bool include = true;
                              ATSearchString l_searchString;
                              // When TryCreatePbxSearchString returns false, include stays true
                              // and only the PBX kind test decides.
                              if (TryCreatePbxSearchString(a_filter, out l_searchString))
                              {
                                 include = IsPBXIncluded(l_searchString, r.Name, pbx);
                              }

                              if (include)
                              {
                                 if (a_containerObjectType.Equals("PBX.Container.Fixnet") &&
                                    !pbx.Type.IsFreeSwitch &&
                                    !pbx.Type.IsFreeSwitchGateway &&
                                    !pbx.Type.IsMXP)
                                 {
                                    return true;
                                 }
                                 if (a_containerObjectType.Equals("PBX.Container.FreeSwitch") &&
                                    (pbx.Type.IsFreeSwitch ||
                                    pbx.Type.IsFreeSwitchGateway))
                                 {
                                    return true;
                                 }
                                 return a_containerObjectType.Equals("PBX.Container.Mobile") &&
                                    pbx.Type.IsMXP;
                              }
                              return false;
                           }));
                           l_container.SetResources(l_filteredPBXCollection);
                        }

                        // Set after filtering, even when nothing was built, so this ID always
                        // reports PBX.Container.
                        l_container.SetObjectType("PBX.Container");
                        if (l_container.Count > 0)
                        {
                           // Only the first PBX is inspected. If its StateInfo is missing, state
                           // is loaded for the whole container at once; if the first already has
                           // state, no update is made for the others.
                           IEnumerator l_pbxEnum = l_container.GetResources().GetEnumerator();
                           if (l_pbxEnum.MoveNext())
                           {
                              CFGPBXData l_firstPBXData = ((IATVisualObject)l_pbxEnum.Current).ObjectData as CFGPBXData;
                              if (l_firstPBXData != null &&
                                 l_firstPBXData.StateInfo == null)
                              {
                                 // Passed by ref, so UpdatePBXState may replace l_container with
                                 // another instance.
                                 ConfigVisTelephonyServices.UpdatePBXState(ref l_container);
                              }
                           }
                        }

                     } else if (a_containerID == "00000000-0000-0000-0000-000000000283")
                     {
                        l_container.SetObjectType("PBX.Container.Line");
                        if (l_container.Count > 0)
                        {
                           // Same first-item test as for PBXs, here deciding whether line state is
                           // loaded for the whole container.
                           IEnumerator l_lineEnum = l_container.GetResources().GetEnumerator();
                           if (l_lineEnum.MoveNext())
                           {
                              CFGLineData l_firstLineData = ((IATVisualObject)l_lineEnum.Current).ObjectData as CFGLineData;
                              if (l_firstLineData != null &&
                                 l_firstLineData.StateInfo == null)
                              {
                                 ConfigVisTelephonyServices.UpdateLineState(ref l_container);
                              }
                           }
                        }
                     }
                     // With paging, the full built container is stored under the session key and
                     // sorted by the filter's attributes. Only the requested page then replaces
                     // l_container. Later non-refresh calls page through this stored full set.
                     if (l_sessionPageID != null)
                     {
                        ATVisualResourcePagingService.Instance.Add(l_sessionPageID, l_container);
                        ATVisualResourcePagingService.Instance.SortByAttributes(l_sessionPageID, a_filter);
                        // a_filter is non-null here, because the key is set only when a filter
                        // with paging information exists.
                        ATVisualTransportContainer l_sessionPage = ATVisualResourcePagingService.Instance[l_sessionPageID, a_filter.Page, a_filter.PagingInformation.PageSize];
                        l_container = l_sessionPage;
                        // For FreeSwitch lists, the first entry on the page whose type reports
                        // IsFreeSwitch is moved to index 0. This acts only within the current
                        // page, so such a PBX on a later page stays where it is.
                        if (a_containerObjectType == "PBX.Container.FreeSwitch")
                        {
                           IATVisualObject l_freeSwitchPBX = ((ATVisualResourceCollection)l_container.GetResources()).Cast<IATVisualObject>().FirstOrDefault(v => { return ((CFGPBXData)v.ObjectData).Type.IsFreeSwitch; });
                           if (l_freeSwitchPBX != null)
                           {
                              l_container.GetResources().MoveTo(l_freeSwitchPBX, 0);
                           }
                        }
                     }
                  }
                  else
                  {
                     // No rebuild: the cached full set for this key is re-sorted with the current
                     // filter and GetPageDatas returns the requested page, so sort changes take
                     // effect without reloading data.
                     ATVisualResourcePagingService.Instance.SortByAttributes(l_sessionPageID, a_filter);
                     l_container = GetPageDatas(l_sessionPageID, a_filter);
                     // Same reordering as on the refresh path, so both paths return FreeSwitch
                     // pages in the same order.
                     if (a_containerObjectType == "PBX.Container.FreeSwitch")
                     {
                        IATVisualObject l_freeSwitchPBX = ((ATVisualResourceCollection)l_container.GetResources()).Cast<IATVisualObject>().FirstOrDefault(v => { return ((CFGPBXData)v.ObjectData).Type.IsFreeSwitch; });
                        if (l_freeSwitchPBX != null)
                        {
                           l_container.GetResources().MoveTo(l_freeSwitchPBX, 0);
                        }
                     }
                  }
               }
            }

            // Resource requests get a root object type stamped for selected root IDs. This runs
            // after the branches above, so it overrides any type they set.
            if (a_type.Equals(ATVisualResourceTypes.Resource))
            {
               // A separate if rather than part of the chain below, so it always runs; the IDs are
               // all different, so at most one stamp applies.
               if (a_containerID == "00000000-0000-0000-0000-000000000202")
               {
                  l_container.SetObjectType("ContainerConfigurationRoot.ObjectType");
               }
               if (a_containerID == "00000000-0000-0000-0000-000000000255")
               {
                  l_container.SetObjectType("Licenses.Container.Root");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000000700")
               {
                  l_container.SetObjectType("ContainerCTI.Root");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000000710")
               {
                  l_container.SetObjectType("PBX.Container");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000001450")
               {
                  l_container.SetObjectType("UMS.Container.Root");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000001451")
               {
                  l_container.SetObjectType("UMS.Fax.Root");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000001452")
               {
                  l_container.SetObjectType("UMS.SMS.Root");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000001453")
               {
                  l_container.SetObjectType("UMS.PhoneAccess.Root");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000000252")
               {
                  l_container.SetObjectType("ContainerLog.ObjectType");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000000201")
               {
                  l_container.SetObjectType("ContainerOrganizationRoot.ObjectType");
               }
               else if (a_containerID == "00000000-0000-0000-0000-000000000740")
               {
                  l_container.SetObjectType("CallCenter.Container.ObjectType");
               }
            }
         } else if (int.TryParse(a_containerID, out l_pbxID))
         {
            // Integer IDs, including negative ones such as "-1", are treated as log context.
            // CFGLogExplorer fills the container through a base-type reference with all log
            // resource types. The reference still points to the same object, so the cast back
            // matches the type that was created.
            ATVisualResourceContainer l_ctiLogContainer = l_container;
            CFGLogExplorer.Instance.GetContextList(l_ctiLogContainer, a_containerID, true, CFGLogExplorer.LogResourceType.All);
            l_container = (ATVisualTransportContainer)l_ctiLogContainer;
         }

         // Applied last, to whatever is returned, which can be a single page; on the paging path,
         // the full set was stored in the paging service before this visitor runs.
         if (a_withActionDatas == false)
         {
            l_container.Visit(new HideActionCollectionVisitor(), null);
         }
         return l_container;
      }


      /// <summary>
      /// Maps an object type to its filter definition. Several keys are the same strings
      /// GetContextList stamps with SetObjectType, such as PBX.Container.Line and the two license
      /// info types.
      /// </summary>
      public IATVisualFilter GetFilterObject(string a_objectType)
      {
         // Checked before any filter is built.
         CheckAdmin();
         switch (a_objectType)
         {
         case "Administrator.Container":
         return CreateAdministratorContainerFilter();
         // Both license info types share one builder, which receives the type string.
         case "Licenses.Container.LicenseInfoUser":
         case "Licenses.Container.LicenseInfoLine":
         return LicenseResourceService.CreateLicenseInfoContainerFilter(a_objectType);

         case "PBX.Container.Line":
         return ConfigVisTelephonyServices.CreateLineContainerFilter();

         case "MobileControlDeviceContainer.ObjectType":
         return ConfigVisTelephonyServices.CreateMobileControlDeviceContainerFilter();

         // All three UMS types pass their type string to the same service method.
         case "UMS.Fax.Queue.Container.ObjectType":
         return UMSResourceService.GetFilterObject(a_objectType);
         case "UMS.PA.AutoAttendantContainer":
         return UMSResourceService.GetFilterObject(a_objectType);
         case "UMS.PA.WorkflowContainer":
         return UMSResourceService.GetFilterObject(a_objectType);

         case "Administrator.Log.Container":
         return CreateAdministratorLogContainerFilter();

         // The same pair that GetContextList sends to CreateConfigGroupContainerResources, so both
         // types also get the same filter.
         case "Branch.ObjectType":
         case "ConfigGroup.ObjectType":
         return CreateConfigGroupContainerFilter();

         case "Stats.Data.Container.ObjectType":
         return CreateStatsDataContainerFilter();

         case "Stats.Group.Container.ObjectType":
         return CreateStatsGroupContainerFilter();

         case "CallCenter.Group.Container.ObjectType":
         return CreateCallCenterGroupContainerFilter();

         case "Teams.Group.Container.ObjectType":
         return CreateTeamsGroupContainerFilter();

         case "Graph.App.Container.ObjectType":
         return CreateGraphAppContainerFilter();

         case "PBX.Container.Fixnet":
         return CreateFixNetContainerFilter();

         case "PBX.Container.FreeSwitch":
         return CreateFreeSwitchContainerFilter();

         case "DialParam.Container":
         return CreateDialParamContainerFilter();

         // Unknown types get a filter with an empty name and no elements instead of null, so
         // callers always receive a filter object.
         default:
         return ATVisualFilterFactory.CreateFilter(string.Empty, new Dictionary<string, IATVisualFilterElement>());
         }
      }
   }
}

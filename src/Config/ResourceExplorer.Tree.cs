/*
 * Builds a per-administrator configuration navigation tree from an embedded XML resource, and
 * produces flat resource lists of stats users, stats groups and teams that can be narrowed by a
 * fulltext filter. CreateTree() resets the current client's tree and lookup table, picks an XML
 * variant by product flag and admin role, and passes the top-level elements to the recursive
 * CreateTree overload. For each element the overload resolves the ID and type through nested
 * constant classes, drops nodes that the administrator's rights or the installed features exclude,
 * builds a container and recurses into child TreeNode elements. Each kept node goes under its
 * parent container and into a per-user hashtable keyed by node ID; both stores are keyed by the
 * client identity's user GUID. The three list builders each read one fulltext filter element and
 * match it with ATSearchString against chosen fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.XPath;
using System.IO;
using CALBEREL.Atlas.ContactList.Team;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization.Config.Connector;
using CALBEREL.Atlas.Visualization.Config.Log;
using CALBEREL.Atlas.Visualization.Config.Teams;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Config.Stats;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.Federation;
using CALBEREL.Atlas.Resource;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container.Defines;

namespace CALBEREL.Atlas.Config
{
  public partial class ResourceExplorer : ICFGResourceExplorer
  {
    #region StatsData

    /// <summary>
    /// Returns one resource per personal user data entry of the stats person manager whose account
    /// name, email, first name or last name passes the fulltext search. When no person manager is
    /// available, the container comes back empty.
    /// </summary>
    private ATVisualTransportContainer CreateStatsDataContainerResources(string parentID, IATVisualFilter filter)
    {
      ATVisualResourceCollection retResourceCollection = new ATVisualResourceCollection();

      IPersonManager personManager = Base.Stats.PersonManager;
      if (personManager != null)
      {
        // Stays null unless a filter element with the stats-data fulltext member name carries a
        // non-blank value; it is passed to ATSearchString as it is.
        string fulltext = null;

        // try get filter parameter
        if (filter != null)
        {
          // get filter values
          foreach (IATVisualFilterElement filterElement in filter.GetFilterElements() ?? new IATVisualFilterElement[0])
          {
            if (filterElement.FilterValue != null)
            {
              // Convert.ToString plus Trim turns a value such as "  smith " into "smith", so a
              // value made only of whitespace fails the next check and is ignored.
              string filterValue = Convert.ToString(filterElement.FilterValue).Trim();
              if (filterValue != "")
              {
                // Only the fulltext member name is read and any other element is ignored; if
                // several elements use that name, the last non-blank one wins.
                switch (filterElement.MemberName)
                {
                  case "Filter.Stats.Data.Fulltext":
                    fulltext = filterValue;
                    break;
                }
              }
            }
          }
        }

        // The collection may be null; the ?. and ?? on the loop below then give an empty sequence
        // instead of throwing.
        Dictionary<Guid, PersonalUserDataEntry> coll = personManager.GetPersonalUserDataCollection();
        ATSearchString search = new ATSearchString(fulltext);
        foreach (PersonalUserDataEntry personalUserData in coll?.Values ?? Enumerable.Empty<PersonalUserDataEntry>())
        {
          // limit search only on user name and description
          if (search.Check(new string[] { personalUserData.AccountName, personalUserData.Email, personalUserData.FirstName, personalUserData.LastName }))
          {
            // The account name is added in parentheses only when it is not blank; for account
            // "jdoe" the display name becomes the built user name followed by " (jdoe)".
            string name = User.ATUserCltServices.BuildUserName(personalUserData.FirstName, personalUserData.LastName);
            if (!string.IsNullOrWhiteSpace(personalUserData.AccountName))
            {
              name += " (" + personalUserData.AccountName + ")";
            }
            // A null email gives an empty description rather than null.
            string description = personalUserData.Email ?? string.Empty;
            // The resource ID is the user GUID as a string, and the entry's Status is passed on to
            // the resource.
            retResourceCollection.Add(new ATVisualResource(name, description, parentID, personalUserData.UserGuid.ToString(), "Stats.Data.ObjectType", ActionManagerStatsData.Instance, personalUserData.Status));
          }
        }
      }

      return new ATVisualTransportContainer(retResourceCollection);
    }

    /// <summary>
    /// Defines a single Like element whose key and member name match the string that
    /// CreateStatsGroupContainerResources switches on, so renaming one means renaming both.
    /// </summary>
    private IATVisualFilter CreateStatsGroupContainerFilter()
    {
      Dictionary<string, IATVisualFilterElement> xCollFilter = new Dictionary<string, IATVisualFilterElement>();
      xCollFilter.Add("Filter.Stats.Groups.Fulltext", ATVisualFilterFactory.CreateFilterElement("Filter.Stats.Groups.Fulltext", "Filter.Stats.Groups.Fulltext", new List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Like }));
      return ATVisualFilterFactory.CreateFilter("Stats.Group.Container.ObjectType", xCollFilter);
    }

    /// <summary>
    /// Returns one resource per employee group whose name or description matches the fulltext term
    /// taken from the filter; with no group manager the container is empty.
    /// </summary>
    private ATVisualTransportContainer CreateStatsGroupContainerResources(string parentID, IATVisualFilter filter)
    {
      ATVisualResourceCollection retResourceCollection = new ATVisualResourceCollection();

      IEmployeeGroupManager employeeGroupManager = Base.Stats.EmployeeGroupManager;
      if (employeeGroupManager != null)
      {
        string fulltext = null;

        // try get filter parameter
        if (filter != null)
        {
          // get filter values
          foreach (IATVisualFilterElement filterElement in filter.GetFilterElements() ?? new IATVisualFilterElement[0])
          {
            if (filterElement.FilterValue != null)
            {
              string filterValue = Convert.ToString(filterElement.FilterValue).Trim();
              if (filterValue != "")
              {
                // As in the other builders, only the groups fulltext member is read and
                // whitespace-only values were already skipped.
                switch (filterElement.MemberName)
                {
                  case "Filter.Stats.Groups.Fulltext":
                    fulltext = filterValue;
                    break;
                }
              }
            }
          }
        }

        Dictionary<String, EmployeeGroup> coll = employeeGroupManager.GetEmployeeGroups();
        ATSearchString search = new ATSearchString(fulltext);
        foreach (EmployeeGroup employeeGroup in coll.Values)
        {
           // limit search only on user name and description
           if (search.Check(new string[] { employeeGroup.Description, employeeGroup.Name}))
          {
            // The group's GUID string becomes the resource ID, and ActionManagerStatsGroup handles
            // the actions on each entry.
            retResourceCollection.Add(new ATVisualResource(employeeGroup.Name, employeeGroup.Description, parentID, employeeGroup.Guid.ToString(), "Stats.Group.ObjectType", ActionManagerStatsGroup.Instance));
          }
        }
      }

      return new ATVisualTransportContainer(retResourceCollection);
    }
    #endregion

    #region Teams

    /// <summary>
    /// The key and member name here must equal the case label in
    /// CreateTeamsGroupContainerResources, or the entered text is never applied.
    /// </summary>
    private IATVisualFilter CreateTeamsGroupContainerFilter()
    {
      Dictionary<string, IATVisualFilterElement> xCollFilter = new Dictionary<string, IATVisualFilterElement>();
      xCollFilter.Add("Filter.Teams.Groups.Fulltext", ATVisualFilterFactory.CreateFilterElement("Filter.Teams.Groups.Fulltext", "Filter.Teams.Groups.Fulltext", new List<ATVisualFilterService.Operators>() { ATVisualFilterService.Operators.Like }));
      return ATVisualFilterFactory.CreateFilter("Teams.Group.Container.ObjectType", xCollFilter);
    }

    /// <summary>
    /// Returns one resource per team whose name or description matches the fulltext term; with no
    /// team admin manager the container is empty.
    /// </summary>
    private ATVisualTransportContainer CreateTeamsGroupContainerResources(string parentID, IATVisualFilter filter)
    {
      ATVisualResourceCollection retResourceCollection = new ATVisualResourceCollection();

      ICLTeamAdminManager teamAdminManager = null;
      // The manager is read once, assigned and null-tested in the same expression.
      if ((teamAdminManager = Base.Team.TeamAdminManager) != null)
      {
        string fulltext = null;

        // try get filter parameter
        if (filter != null)
        {
          // get filter values
          foreach (IATVisualFilterElement filterElement in filter.GetFilterElements() ?? new IATVisualFilterElement[0])
          {
            if (filterElement.FilterValue != null)
            {
              string filterValue = Convert.ToString(filterElement.FilterValue).Trim();
              if (filterValue != "")
              {
                switch (filterElement.MemberName)
                {
                  case "Filter.Teams.Groups.Fulltext":
                    fulltext = filterValue;
                    break;
                }
              }
            }
          }
        }

        // When the client config flag for internal teams is set, teams from all providers are
        // listed; otherwise only the default provider's teams.
        List<CLTeamContainerInfoSerial> coll = teamAdminManager.GetAllTeams(ATConfigFile.ClientConfigShowInternalTeams ? CLTeamDefines.Provider.All : CLTeamDefines.Provider.Default);
        ATSearchString search = new ATSearchString(fulltext);
        foreach (CLTeamContainerInfoSerial team in coll)
        {
          // limit search only on user name and description
          if (search.Check(new string[] { team.Description, team.Name }))
          {
            // The object type depends on the team type: monitoring groups get the MonitoringGroup
            // type and every other team type gets the Workgroup type.
            ATVisualResource teamResource = new ATVisualResource(team.Name, team.Description, parentID, team.ObjectGuid.ToString(), (team.TeamType == CLTeamType.MonitoringGroup) ? "Teams.Group.MonitoringGroup.ObjectType" : "Teams.Group.Workgroup.ObjectType", ActionManagerTeamsGroup.Instance);
            // ObjectData carries the team's current warning value, or null when the team has none.
            teamResource.ObjectData = new CFGTeamsGroup() { CurrentWarning = team.CurrentWarning == null ? null : team.CurrentWarning.Value };
            retResourceCollection.Add(teamResource);
          }
        }
      }

      return new ATVisualTransportContainer(retResourceCollection);
    }
    #endregion

    #region Tree

    /// <summary>
    /// Rebuilds the navigation tree for the calling client and returns it; calling again replaces
    /// that client's earlier tree and lookup table instead of merging into them. The entries are
    /// swapped under m_treesLock, and the new hashtable is then filled while its SyncRoot is held.
    /// If there is no current administrator, an empty container is returned.
    /// </summary>
    private ATVisualTransportContainer CreateTree()
    {
      lock (m_treesLock)
      {
        // Baum und den transformierten Baum erstellen und in der Hashtable ablegen
        m_trees[ATAuthenticationServices.ClientIdentity.UserGuid] = new ATVisualTransportContainer();
        // Tree Container für die Baum Hashtable
        m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid] = new Hashtable();
      }

      // Filling the tree adds entries to this user's hashtable in both CreateTree and the
      // recursive overload, so the whole build runs under its SyncRoot.
      lock (m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid].SyncRoot)
      {
        // Erstellung eines Basebaumes. Dieser dient zum Navigieren auf dem Baum und zum 
        // verwenden der Instanzendaten
        ATAdministrator admin = Base.Administrator.CurrentAdministrator;

        if (admin != null)
        {
          // The resource name is chosen in order: the essentials product always loads Tree_ES;
          // otherwise an admin holding every EasyAdmin_Configuration bit gets Tree_UC_SuperAdmin
          // and anyone else Tree_UC_SubAdmin, e.g.
          // "CALBEREL.Atlas.Config.Tree.Tree_UC_SubAdmin.xml".
          using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("CALBEREL.Atlas.Config.Tree.Tree_" + (m_isEssentialsProduct ? "ES" : (admin.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration ? "UC_SuperAdmin" : "UC_SubAdmin") + ".xml"))
          {
            XPathDocument doc = new XPathDocument(s);
            // Only element children of the first Tree element are walked, with an empty parent ID,
            // which the overload turns into the Guid.Empty string for top-level nodes.
            CreateTree(admin, string.Empty, doc.CreateNavigator().SelectSingleNode("//Tree").SelectChildren(XPathNodeType.Element), m_trees[ATAuthenticationServices.ClientIdentity.UserGuid]);
            s.Close();
          }
        }
      }

      return m_trees[ATAuthenticationServices.ClientIdentity.UserGuid];
    }

    /// <summary>
    /// Recursive worker that turns each element of the iterator into an ATVisualResourceContainer.
    /// A node is added under visualResourceContainerRoot and into the user's hashtable only if it
    /// survives the visibility switch and the keep rule at the end.
    /// </summary>
    private void CreateTree(ATAdministrator administrator, string parentID, XPathNodeIterator xPathNodeIterator, ATVisualResourceContainer visualResourceContainerRoot)
    {
      while (xPathNodeIterator.MoveNext())
      {
        XPathNavigator xPathNavigator = xPathNodeIterator.Current;

        // XPathNavigator.GetAttribute returns an empty string for a missing attribute, so the
        // blank checks below also cover attributes that are absent.
        string attributeID = xPathNavigator.GetAttribute("ID", string.Empty);
        string attributeType = xPathNavigator.GetAttribute("Type", string.Empty);
        string attributeActionManager = xPathNavigator.GetAttribute("ActionManager", string.Empty);
        string attributeName = xPathNavigator.GetAttribute("Name", string.Empty);
        string attributeDescription = xPathNavigator.GetAttribute("Description", string.Empty);

        // ID and Type hold dotted paths into the CFGDefines constant classes, not literal values;
        // a path that does not resolve makes the resolver throw and stops the build.
        string nodeID = CreateTree_GetDefinedValue(attributeID);
        string nodeType = CreateTree_GetDefinedValue(attributeType);

        // some nodes are invisible for some administrators
        switch (nodeID)
        {
          // This node needs both conditions: one of the two listed features, and one of the three
          // roles.
          case "00000000-0000-0000-0000-000000000740":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.MatrixExpress) && !ATInstallation.HasFeature(ATInstallationFeatures.MatrixExpert))
              continue;

            if (!((administrator.AdminRole & RightsRole.MatrixAdministration) == RightsRole.MatrixAdministration
              || (administrator.AdminRole & RightsRole.SubAdmin_Configuration) == RightsRole.SubAdmin_Configuration
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
          case "00000000-0000-0000-0001-000000000740":
            if (!((administrator.AdminRole & RightsRole.MatrixAdministration) == RightsRole.MatrixAdministration
              || (administrator.AdminRole & RightsRole.SubAdmin_Configuration) == RightsRole.SubAdmin_Configuration
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
          case "00000000-0000-0000-0000-000000000731":
          case "00000000-0000-0000-0000-000000000715":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.MatrixExpert))
              continue;
            break;
          case "00000000-0000-0000-0000-000000000800":
            if (!((administrator.AdminRole & RightsRole.MessagingAdministration) == RightsRole.MessagingAdministration
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
          case "00000000-0000-0000-0000-000000000260":
            if (!(CALBEREL.Atlas.Visualization.Config.Connector.ConnectorService.ModuleIsAvailable()))
              continue;
            if (!((administrator.AdminRole & RightsRole.DirectoryManager) == RightsRole.DirectoryManager
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
          // Hidden for an admin without EasyAdmin_Configuration who has no branches in
          // ListBranches; EasyAdmin admins always see it.
          case Atlas.Config.CFGTree.Branch.ObjectType:
            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration && administrator.ListBranches.Count == 0)
              continue;
            break;
          case "00000000-0000-0000-0000-0000003332B0":
            if (!ATConfigFile.IsFederationActivated)
              continue;
            break;
          case "00000000-0000-0000-0001-000000000257":
            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;
          // These three IDs need both the graph configuration setting and the
          // EasyAdmin_Configuration role.
          case "00000000-0000-0000-0000-000000000400":
          case "00000000-0000-0000-0002-000000000410":
          case "00000000-0000-0000-0001-000000000405":
            if (!ATConfigFile.GraphConfigurationEnabled)
              continue;
            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;
          case "00000000-0000-0000-0000-000000000720":
          case "00000000-0000-0000-0000-000000000712":
            if (!ATConfigFile.MobileControlConfigurationEnabled)
              continue;
            break;
          case "00000000-0000-0000-0003-000000000215":
            if (!((administrator.AdminRole & RightsRole.MatrixAdministration) == RightsRole.MatrixAdministration
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
          case "00000000-0000-0000-0001-000000000205":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.MatrixExpress))
              continue;

            if (!((administrator.AdminRole & RightsRole.MatrixAdministration) == RightsRole.MatrixAdministration
              || (administrator.AdminRole & RightsRole.SubAdmin_Configuration) == RightsRole.SubAdmin_Configuration
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
          case "00000000-0000-0000-0002-000000000305":
          case "00000000-0000-0000-0000-000000000300":
            if (!((administrator.AdminRole & RightsRole.StatsAdministration) == RightsRole.StatsAdministration
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;

          case "00000000-0000-0000-0000-000000001450":
            if (!(ATInstallation.HasFeature(ATInstallationFeatures.TapiProvider)
              || ATInstallation.HasFeature(ATInstallationFeatures.TelephonyServer)
              || ATInstallation.HasFeature(ATInstallationFeatures.Telekom_IPA)))
              continue;
            break;

          // Needs at least one of the three telephony features and, in addition, the
          // EasyAdmin_Configuration role.
          case "00000000-0000-0000-0000-000000001471":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.TapiProvider)
              && !ATInstallation.HasFeature(ATInstallationFeatures.TelephonyServer)
              && !ATInstallation.HasFeature(ATInstallationFeatures.Telekom_IPA))
              continue;

            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;

          case "00000000-0000-0000-0000-000000001459":
          case "00000000-0000-0000-0000-000000001461":
          case "00000000-0000-0000-0000-000000001470":
            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;

          case "00000000-0000-0000-0000-000000001451":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.TapiProvider))
              continue;

            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;

          case "00000000-0000-0000-0000-000000001452":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.TelephonyServer))
              continue;

            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;

          case "00000000-0000-0000-0000-000000001453":
            if (!ATInstallation.HasFeature(ATInstallationFeatures.Telekom_IPA))
              continue;

            if (!((administrator.AdminRole & RightsRole.UserAdministrationAndPasswords) == RightsRole.UserAdministrationAndPasswords
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;

          case "00000000-0000-0000-0000-000000001468":
          case "00000000-0000-0000-0000-000000001469":
            if ((administrator.AdminRole & RightsRole.EasyAdmin_Configuration) != RightsRole.EasyAdmin_Configuration)
              continue;
            break;

          case "00000000-0000-0000-0000-000000001480":
          case "00000000-0000-0000-0000-000000001481":
            if (!((administrator.AdminRole & RightsRole.UserAdministrationAndPasswords) == RightsRole.UserAdministrationAndPasswords
              || (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
              continue;
            break;
        }

        // create the main resource
        IATVisualActionManager actionManager = null;

        // The ActionManager attribute is a type name resolved through reflection; Type.GetType is
        // called with throwOnError true, so an unknown name throws instead of falling back to the
        // no-op manager.
        if (!string.IsNullOrWhiteSpace(attributeActionManager))
        {
          // try to initialize via class name (needed for client side)
          Type type = Type.GetType(attributeActionManager, true, false);
          // A public static Instance property is preferred; when the type has none, a public
          // static Instance field is read instead.
          PropertyInfo pi = type.GetProperty("Instance", BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty);
          if (pi == null)
          {
            actionManager = (IATVisualActionManager)type.GetField("Instance", BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField).GetValue(null);
          }
          else
          {
            actionManager = (IATVisualActionManager)pi.GetValue(null);
          }
        }

        IATVisualObject guidDirObj = null;

        string name = string.Empty;

        // Name has three modes: "[Conditions]" takes the text from a Conditions child element,
        // "[DB]" takes it from the directory object with this node's ID and type, and any other
        // non-blank value names a static string property on m_typeResX. If no property has that
        // name, the name stays empty.
        if (attributeName == "[Conditions]")
        {
          name = CreateTree_GetConditionValue(xPathNavigator, "Name");
        }
        else if (attributeName == "[DB]")
        {
          // The directory object is kept in guidDirObj so that a "[DB]" description below reuses
          // it instead of looking it up again.
          if ((guidDirObj = this.Directory_GetResource(nodeID, nodeType, false)) != null)
          {
            name = guidDirObj.Name;
          }
        }
        else if (!string.IsNullOrWhiteSpace(attributeName))
        {
          // try get by resource
          PropertyInfo pi = m_typeResX.GetProperty(attributeName, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty);
          if (pi != null)
          {
            name = (string)pi.GetValue(null);
          }
        }

        string description = string.Empty;

        if (attributeDescription == "[Conditions]")
        {
          description = CreateTree_GetConditionValue(xPathNavigator, "Description");
        }
        else if (attributeDescription == "[DB]")
        {
          // Only when the name did not already load the directory object is it fetched here.
          if (guidDirObj != null)
          {
            description = guidDirObj.Description;
          }
          else if ((guidDirObj = this.Directory_GetResource(nodeID, nodeType, false)) != null)
          {
            description = guidDirObj.Description;
          }
        }
        else if (!string.IsNullOrWhiteSpace(attributeDescription))
        {
          // try get by resource
          PropertyInfo pi = m_typeResX.GetProperty(attributeDescription, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty);
          if (pi != null)
          {
            description = (string)pi.GetValue(null);
          }
        }

        // Blank names and descriptions become empty strings, a blank parent or node ID becomes the
        // Guid.Empty string, and a node without an action manager gets ActionManagerNOP.
        ATVisualResourceContainer visualResourceContainer = new ATVisualResourceContainer(
          string.IsNullOrWhiteSpace(name) ? string.Empty : name,
          string.IsNullOrWhiteSpace(description) ? string.Empty : description,
          string.IsNullOrWhiteSpace(parentID) ? Guid.Empty.ToString() : parentID,
          string.IsNullOrWhiteSpace(nodeID) ? Guid.Empty.ToString() : nodeID,
          nodeType,
          actionManager == null ? ActionManagerNOP.Instance : actionManager);

        // Recorded before recursion: leaf elements are always kept, while elements with children
        // are kept only under the rule near the end of the loop.
        bool bIsEmpty = !xPathNavigator.HasChildren;

        if (xPathNavigator.HasChildren)
        {
          // Only TreeNode child elements are recursed into, unlike the top level, which takes all
          // element children; the resolved node ID becomes their parent ID.
          CreateTree(administrator, nodeID, xPathNavigator.SelectChildren("TreeNode", string.Empty), visualResourceContainer);
        }

        // Anzeige der sonstigen Modulspezifischen Server Logs
        switch (nodeID)
        {
          // Builds a throwaway container, lets CFGLogExplorer fill it with the module contexts,
          // and copies those contexts under this node.
          case CFGTree.Logging.OtherContext.NodeID:
            const string strDefaultName = "";
            const string strDefaultDescription = "";
            Guid guidDefaultParent = Guid.Empty;
            Guid guidDefaultNode = Guid.Empty;

            ATVisualResourceContainer visualResourceContainerFake = new ATVisualResourceContainer(
                strDefaultName,
                strDefaultDescription,
                guidDefaultParent.ToString(),
                (guidDefaultNode).ToString(),
                string.Empty,
                ActionManagerNOP.Instance);

            // Get the context list with a fake visualResourceContainer
            CFGLogExplorer.Instance.GetContextList(visualResourceContainerFake, string.Empty, true, CALBEREL.Atlas.Visualization.Config.Log.CFGLogExplorer.LogResourceType.Modules);

            // Get the list directly from the fake visualResourceContainer
            IATVisualResourceCollection xContextCollection = ((ATVisualResourceContainer)((ATVisualResourceCollection)visualResourceContainerFake.GetResources())[0]).GetResources();

            foreach (IATVisualObject obj in xContextCollection)
            {
              visualResourceContainer.AddChildResource(obj);
              // Hashtable.Add throws when the key already exists, so context IDs must not clash
              // with other IDs in this user's table.
              m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid].Add(obj.ID.ToString(), obj);
            }

            break;

          // Adds one container per branch returned for this administrator, with its config groups
          // as children; internal branches are included only when the client config asks for them.
          case CFGTree.Branch.ObjectType:
            // get branch hierarchy (list with user entries)
            IATBranchManager branchManager = null;
            if ((branchManager = Base.Branch.BranchManager) != null)
            {
              List<Tuple<ATBranch, List<ATConfigGroup>>> list = branchManager.BranchGetTree(administrator, ATConfigFile.ClientConfigShowInternalBranches);
              foreach (Tuple<ATBranch, List<ATConfigGroup>> tuple in list)
              {
                ATBranch branch = tuple.Item1;
                List<ATConfigGroup> configGroups = tuple.Item2;

                // A branch's parent ID is the branch node's ObjectType constant rather than the
                // node's resolved ID.
                ATVisualResourceContainer visualResourceContainerBranch = new ATVisualResourceContainer(
                  branch.Name,
                  branch.Description,
                  Atlas.Config.CFGTree.Branch.ObjectType,
                  branch.ObjectGuid.ToString(),
                  "Branch.ObjectType",
                  ActionManagerContainer.Instance);

                foreach (ATConfigGroup configGroup in configGroups)
                {
                  visualResourceContainerBranch.AddChildResource(
                    new ATVisualResourceContainer(
                    configGroup.Name,
                    configGroup.Description,
                    branch.ObjectGuid.ToString(),
                    configGroup.ObjectGuid.ToString(),
                    "ConfigGroup.ObjectType",
                    ActionManagerContainer.Instance)
                    {
                      ObjectData = (object)(configGroup.ObjectGuid.Equals(branch.GuidConfigGroupDefault)),
                    });
                }

                visualResourceContainer.AddChildResource(visualResourceContainerBranch);
              }
            }
            break;
        }

        // A node is kept if it is a leaf in the XML, got at least one child, is the local root, or
        // is the branch node for an EasyAdmin admin. For example, a node whose TreeNode children
        // were all hidden has bIsEmpty false and Count 0, so it is dropped.
        if (bIsEmpty || visualResourceContainer.Count > 0 || visualResourceContainer.ID == Atlas.Config.CFGTree.CFGDefines.CFGTreeNodeDefines.LocalRootNode || (visualResourceContainer.ID == Atlas.Config.CFGTree.Branch.ObjectType && (administrator.AdminRole & RightsRole.EasyAdmin_Configuration) == RightsRole.EasyAdmin_Configuration))
        {
          visualResourceContainerRoot.AddChildResource(visualResourceContainer);
          // Registered under the resolved node ID; Hashtable.Add throws on duplicates, so the node
          // IDs in one tree must be unique.
          m_treeContainers[ATAuthenticationServices.ClientIdentity.UserGuid].Add(nodeID, visualResourceContainer);
        }
      }      // while (xPathNodeIterator.MoveNext())
    }

    /// <summary>
    /// Returns the text for a "[Conditions]" attribute. The node's first child must be a Conditions
    /// element, and each Condition whose For equals attributeFor and whose Type is "Features" is
    /// checked. If nothing matches, the German message describing the required XML layout is
    /// returned.
    /// </summary>
    private string CreateTree_GetConditionValue(XPathNavigator node, string attributeFor)
    {
      string strTree_GetConditionValueError = "Wenn ein TreeNode-Element im Attribut \"" + attributeFor + $"\" den Wert \"[Conditions]\" enthält, dann muss auf dieses Element ein Conditions-Element mit einem oder mehreren Condition-Elementen mit den Attributen For=\"{attributeFor}\", Type=\"Features\", Meets=\"<Kommaseparierte Liste mit Featurenamen>\" und Value folgen.";
      string desc = strTree_GetConditionValueError;

      XPathNavigator root = node.Clone();
      // Only the first child is examined, so a Conditions element must come first inside the
      // TreeNode.
      if (root.MoveToFirstChild() && root.HasChildren && root.Name == "Conditions")
      {
        XPathNodeIterator _node = root.SelectChildren("Condition", string.Empty);
        if (_node != null)
        {
          while (_node.MoveNext())
          {
            node = _node.Current;
            string _attributeFor = node.GetAttribute("For", string.Empty);
            // All matching Condition elements are evaluated, and each satisfied one overwrites
            // desc, so the last satisfied condition wins.
            if (_attributeFor == attributeFor)
            {
              string _meets = node.GetAttribute("Meets", string.Empty);
              string _type = node.GetAttribute("Type", string.Empty);
              string _value = node.GetAttribute("Value", string.Empty);
              if (_type == "Features")
              {
                bool _condition = true;
                // Every comma-separated name in Meets must parse as an ATInstallationFeatures
                // value and be installed. With Meets "A,B" where B is not installed, the loop
                // stops at B and desc keeps its previous value.
                foreach (string _s in _meets.Split(new char[] { ',' }))
                {
                  ATInstallationFeatures _f;
                  if (Enum.TryParse(_s, out _f))
                  {
                    _condition &= ATInstallation.HasFeature(_f);
                  }
                  else
                  {
                    // A name that is not a feature makes the condition fail rather than being
                    // ignored.
                    _condition = false;
                  }

                  if (_condition == false)
                  {
                    break;
                  }
                }

                // A satisfied condition with a blank Value, or with a Value that names no property
                // on m_typeResX, leaves desc unchanged.
                if ((_condition) && (string.IsNullOrWhiteSpace(_value) == false))
                {
                  // try get by resource
                  PropertyInfo pi = m_typeResX.GetProperty(_value, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty);
                  if (pi != null)
                  {
                    desc = (string)pi.GetValue(null);
                  }
                }
              }
            }
          }
        }
      }

      return desc;
    }

    /// <summary>
    /// Resolves a dotted path against m_typeCFGDefines: every segment except the last is a nested
    /// type, and the last is a public static field whose value is returned as a string. For
    /// "Branch.ObjectType" it takes nested type Branch and then the field ObjectType. Nested types
    /// are matched case-sensitively, while the field name ignores case.
    /// </summary>
    private string CreateTree_GetDefinedValue(string name)
    {
      string[] a = name.Split(new char[] { '.' });

      // Baue den Klassenpfad zusammen
      Type a_type = m_typeCFGDefines;

      for (int i = 0; i < a.Length - 1; i++)
      {
        try
        {
          // GetNestedType returns null for an unknown name, and the next step then fails with a
          // NullReferenceException; any exception is rethrown to the caller as it is.
          a_type = a_type.GetNestedType(a[i]);
        }
        catch
        {
          throw; // Flow-Through (Keine Klasse unterhalb des definierten Pfads)
        }
      }

      return (string)a_type.GetField(a[a.Length - 1], BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField).GetValue(null);
    }

    /// <summary>
    /// Turns a directory object into a visual resource for the three telephony object classes
    /// handled below and reports the chosen visual type through a_retVisObjType. Any other class
    /// returns null with an empty type. On an exception it rethrows when a_bThrowException is set
    /// and otherwise returns null.
    /// </summary>
    private ATVisualObject CreateVisualObject(ATDirectoryObject a_dictObj, string[] a_classNames, ref string a_retVisObjType, bool a_bThrowException)
    {
      ATVisualObject o_visResource = null;

      // Cleared first, so callers see an empty type whenever no case matches or an exception is
      // swallowed.
      a_retVisObjType = "";

      try
      {
        string l_retObjectClass = null;
        string l_retObjectClassMemberOf = null;
        string l_retObjectName = "";
        string l_retObjectDesc = "";

        string l_retParentObjectGuid = a_dictObj.ParentObjectGuid.ToString();

        // GetResourceBasicProperties supplies the object class, the class member-of value, the
        // name and the description, using a_classNames; the switch then branches on the returned
        // class.
        GetResourceBasicProperties(a_dictObj, out l_retObjectClass, out l_retObjectClassMemberOf, out l_retObjectName, out l_retObjectDesc, a_classNames);

        // prepare element for tree
        switch (l_retObjectClass)
        {
          case CFGTree.Telephony.SubContainer.DialParameter.ObjectObjectClass:
            a_retVisObjType = CFGTree.Telephony.SubContainer.DialParameter.ObjectType;

            o_visResource = ConfigVisTelephonyServices.CreateVisualResource(
                l_retObjectClass,
                a_dictObj,
                l_retObjectName, l_retObjectDesc,
                l_retParentObjectGuid,
                l_retObjectClassMemberOf,
                Atlas.Config.CFGTree.Telephony.SubContainer.DialParameter.ObjectType);
            break;

          case CFGTree.Telephony.SubContainer.PBX.ObjectObjectClass:
            a_retVisObjType = CFGTree.Telephony.SubContainer.PBX.ObjectType;

            o_visResource = ConfigVisTelephonyServices.CreateVisualResource(
                l_retObjectClass,
                a_dictObj,
                l_retObjectName, l_retObjectDesc,
                l_retParentObjectGuid,
                l_retObjectClassMemberOf,
                Atlas.Config.CFGTree.Telephony.SubContainer.PBX.ObjectType);
            break;

          case CFGTree.Telephony.SubContainer.PBX.ObjectObjectClassLine:
            // A PBX line keeps its own object class but is given the LineType visual type instead
            // of the PBX ObjectType.
            a_retVisObjType = CFGTree.Telephony.SubContainer.PBX.LineType;

            o_visResource = ConfigVisTelephonyServices.CreateVisualResource(
                l_retObjectClass,
                a_dictObj,
                l_retObjectName, l_retObjectDesc,
                l_retParentObjectGuid,
                l_retObjectClassMemberOf,
                Atlas.Config.CFGTree.Telephony.SubContainer.PBX.LineType);
            break;
        }

        return o_visResource;
      }
      catch (Exception err)
      {
        // With a_bThrowException false, every failure in this method, including a null directory
        // object, ends as a null result.
        if (a_bThrowException)
          throw err;
        else
          return null;
      }
    }

    #endregion
  }
}

/*
 * Admin-only configuration service operations: resolving a configuration resource by ID and type
 * string into a visual object, reporting on administrators, and running connectivity checks
 * against Active Directory, an HTTP endpoint, a PBX and the file system. Every public method calls
 * CheckAdmin before doing its own work. GetResource asks GetContainer first and only falls back to
 * a switch over the type string when that yields null. CheckPBX creates a temporary dial-parameter
 * record and PBX record, watches the PBX state on a background thread for up to about 60 seconds,
 * deletes both records in a finally block, and strips the temporary name from its reply. After the
 * admin check, the check methods turn failures into return values (message strings, status codes
 * or false) instead of exceptions.
 */
using System;
using System.Linq;

using System.IO;
using System.DirectoryServices;
using System.Net;

using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.TeamDesk;
using CALBEREL.Atlas.ContactList.Team;
using CALBEREL.Atlas.ExtensionMethods.Exception;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using CALBEREL.Atlas.Visualization.Config.Stats;
using CALBEREL.Atlas.Visualization.Config.Teams;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.Visualization.Config.Connector;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.Log;

using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.GraphAppPool;
using CALBEREL.Atlas.Visualization.Config.Graph;
using CALBEREL.Atlas.Net;
using System.Text.RegularExpressions;
using System.Threading;
using CALBEREL.Atlas.AD;
using System.ComponentModel.Design;
using System.Net.Sockets;

namespace CALBEREL.Atlas.Config
{
    /// <summary>
    /// Configuration visual services.
    /// </summary>
    /// <remarks>
    /// Implements the WCF contract ICFGResourceExplorerContract.
    /// </remarks>
    public partial class ResourceExplorer : CALBEREL.Atlas.Visualization.Config.ICFGResourceExplorer
    {
        #region CALBEREL.Atlas.Visualization.Wcf.Contracts.Config.ICFGResourceExplorerContract

        /// <summary>
        /// Returns the configuration resource with the given ID and type.
        /// </summary>
        /// <param name="a_parentID">The ID of the parent of the requested object.</param>
        /// <param name="a_objectID">The ID of the requested object.</param>
        /// <param name="a_objectType">The type of the requested object.</param>
        /// <returns>The visual object of the requested resource, or null if it was not found.</returns>
        public IATVisualObject GetResource(string a_parentID, string a_objectID, string a_objectType)
        {
            // GetResource has no try block, so anything raised here or by the lookups below
            // reaches the caller.
            CheckAdmin();

            // A container match wins over every case in the switch, because the switch only runs
            // when GetContainer returns null.
            IATVisualObject imp_visualObject = GetContainer(a_objectID, a_objectType);
            if (imp_visualObject == null)
            {
                // Type strings are matched exactly and case-sensitively. Each case leaves
                // imp_visualObject null when its manager or record is missing, so a null return
                // means not found. Unknown types go to the default chain.
                switch (a_objectType)
                {
                    case "Administrator":

                        IATAdministratorManager imp_administratorManager = null;

                        // A null manager skips the lookup and leaves the result null instead of
                        // throwing.
                        if ((imp_administratorManager = Atlas.Config.Base.Administrator.AdministratorManager) != null)
                        {
                            ATAdministrator imp_administrator = null;

                            if ((imp_administrator = imp_administratorManager.AdminQuery(new ATGuid(a_objectID),
                                                                                         ATConfigFile.ClientConfigShowInternalBranches)) != null)
                            {
                                // The display name is "LastName, FirstName", trimmed of outer
                                // whitespace. For example, LastName "Lee" and FirstName "Kim" give
                                // "Lee, Kim", and a blank FirstName gives just "Lee". An empty
                                // LastName with FirstName "Kim" gives ", Kim", because Trim
                                // removes only whitespace. The caller's a_parentID becomes the
                                // parent.
                                imp_visualObject = new ATVisualResource((imp_administrator.LastName +
                                                                         (String.IsNullOrWhiteSpace(imp_administrator.FirstName) ? String.Empty : ", " + imp_administrator.FirstName)).Trim(),
                                                                        String.Empty,
                                                                        a_parentID,
                                                                        a_objectID,
                                                                        "Administrator",
                                                                        ActionManagerAdministrator.Instance,
                                                                        null);
                            }
                        }
                        break;

                    case "MobileControlDevice.ObjectType":

                        // Telephony services receive both the ID and the original type string.
                        imp_visualObject = ConfigVisTelephonyServices.GetResource(a_objectID, a_objectType);

                        break;

                    case "Atlas.Connector":
                        // The connector is looked up by ID only; the type string is not passed on.
                        imp_visualObject = ConnectorService.GetResource(a_objectID);
                        break;

                    case "Satellite.ObjectType":

                        IATVisualActionManager imp_avManager = null;
                        // The `as` cast yields null when the stored object is not an
                        // IATVisualActionManager, and that null is passed on. No record is looked
                        // up, so any ID produces a resource with an empty name and a fixed parent.
                        // a_parentID is ignored.
                        imp_avManager = ConfigVisTelephonyServices.GetObject("ActionManager.Satellite") as IATVisualActionManager;
                        imp_visualObject = new ATVisualResource(String.Empty, String.Empty, "00000000-0000-0000-0001-000000000257", a_objectID, "Satellite.ObjectType", imp_avManager, null);
                        break;

                    case "Administrator.Log":

                        // A separate context on the "Main" connection serves this single query.
                        // The using block disposes it when the case ends, including when the query
                        // throws.
                        using (EfDbContext dbContext = EfDbContext.Create(ATDataServices.GetDBConnection("Main"), true))
                        {
                            EfAdminLogEntry efAdminLogEntry = null;

                            // new Guid throws FormatException for a malformed ID and
                            // ArgumentNullException for null. That exception leaves GetResource
                            // after the context is disposed.
                            Guid serializableObjectId = new System.Guid(a_objectID);

                            // This is a no-tracking query that takes the first match. The
                            // resource's ID comes from the entry's own Id, so it is in
                            // Guid.ToString's lowercase hyphenated form even if a_objectID used
                            // braces or capitals.
                            if ((efAdminLogEntry = dbContext.DsAdminLogEntries.EmQueryNoTracking(l => l.Id.Equals(serializableObjectId)).FirstOrDefault()) != null)
                            {
                                imp_visualObject = new ATVisualResource(string.Empty,
                                                                        string.Empty,
                                                                        "00000000-0000-0000-0001-0000000002A0",
                                                                        efAdminLogEntry.Id.ToString(),
                                                                        "Administrator.Log",
                                                                        ActionManagerAdministratorLog.Instance,
                                                                        null);
                            }
                        }
                        break;

                    case "Log.PBX":

                        // The PBX log explorer field receives both the ID and the type.
                        imp_visualObject = m_ctiLogExplorer.GetResource(a_objectID, a_objectType);

                        break;

                    case "User.ObjectType":

                        IATUserManager imp_userManager = null;
                        if ((imp_userManager = Atlas.Config.Base.User.UserManager) != null)
                        {
                            ATUserSerial imp_atUser = null;

                            // The user is fetched together with admin access, attribute and
                            // profile data. A null result leaves the resource null.
                            if ((imp_atUser = imp_userManager.UserGet(new ATGuid(a_objectID),
                                                                      ATUserIncludeFlag.AdminAccess |
                                                                      ATUserIncludeFlag.ATAttributes |
                                                                      ATUserIncludeFlag.Profile,
                                                                      false,
                                                                      ATUserIncludeFlag.NONE)) != null)
                            {
                                // The name is built the same way as in the administrator case.
                                // Unlike that case, the user's Interlock value is passed as the
                                // last argument.
                                imp_visualObject = new ATVisualResource((imp_atUser.LastName +
                                                                         (String.IsNullOrWhiteSpace(imp_atUser.FirstName) ? String.Empty : ", " + imp_atUser.FirstName)).Trim(),
                                                                        String.Empty,
                                                                        a_parentID,
                                                                        a_objectID,
                                                                        "User.ObjectType",
                                                                        ActionManagerUser.Instance,
                                                                        imp_atUser.Interlock);
                            }
                        }
                        break;

                    case "Stats.Data.ObjectType":

                        // No lookup happens here. The resource gets an empty name, a fixed parent
                        // and String.Empty rather than null as the last argument.
                        imp_visualObject = new ATVisualResource(String.Empty, String.Empty, "00000000-0000-0000-0003-000000000215", a_objectID, "Stats.Data.ObjectType", ActionManagerStatsData.Instance, String.Empty);
                        break;

                    case "Stats.Group.ObjectType":

                        IEmployeeGroupManager imp_employeeGroupManager = null;

                        if ((imp_employeeGroupManager = Atlas.Config.Base.Stats.EmployeeGroupManager) != null)
                        {
                            EmployeeGroup imp_employeeGroup = null;

                            // A group that is found becomes a resource under a fixed parent, with
                            // its own Guid as the object ID. a_parentID is ignored.
                            if ((imp_employeeGroup = imp_employeeGroupManager.GetEmployeeGroup(new ATGuid(a_objectID))) != null)
                            {
                                imp_visualObject = new ATVisualResource(imp_employeeGroup.Name,
                                                                        imp_employeeGroup.Description,
                                                                        "00000000-0000-0000-0002-000000000210",
                                                                        imp_employeeGroup.Guid.ToString(),
                                                                        "Stats.Group.ObjectType",
                                                                        ActionManagerStatsGroup.Instance,
                                                                        null);
                            }
                        }
                        break;

                    case "CallCenter.Group.ObjectType":

                        ICCConfigurationManager imp_cfgMgrCCConfig = null;

                        if ((imp_cfgMgrCCConfig = Atlas.Config.Base.CallCenter.CCConfigurationManager) != null)
                        {
                            CCConfigurationContainerBase imp_ccGroup = null;

                            // The containers are scanned one by one, and the Guid is parsed inside
                            // the lambda for each element. An empty container list therefore
                            // returns null without parsing a_objectID at all, while a malformed ID
                            // throws on the first element.
                            if ((imp_ccGroup = imp_cfgMgrCCConfig.GetContainers().FirstOrDefault(g => g.ID.Equals(new Guid(a_objectID)))) != null)
                            {
                                // This case keeps the caller's parent ID and takes its action
                                // manager from the telephony services.
                                imp_visualObject = new ATVisualResource(imp_ccGroup.Name,
                                                                        imp_ccGroup.Description,
                                                                        a_parentID,
                                                                        a_objectID,
                                                                        "CallCenter.Group.ObjectType",
                                                                        ConfigVisTelephonyServices.GetActionManagerCallCenterGroup(),
                                                                        null);
                            }
                        }
                        break;

                    // Both team group types share one lookup. The requested type string is copied
                    // into the resource, so each caller gets back the type it asked for.
                    case "Teams.Group.MonitoringGroup.ObjectType":
                    case "Teams.Group.Workgroup.ObjectType":

                        ICLTeamAdminManager imp_cfgMgrCLTeam = null;

                        if ((imp_cfgMgrCLTeam = Atlas.Config.Base.Team.TeamAdminManager) != null)
                        {
                            CLTeamContainerSerial imp_clTeam = null;

                            // A missing team leaves the result null. A found team is placed under
                            // a fixed parent, with its ObjectGuid as the object ID.
                            if ((imp_clTeam = imp_cfgMgrCLTeam.GetTeam(new Guid(a_objectID))) != null)
                            {
                                imp_visualObject = new ATVisualResource(imp_clTeam.Name,
                                                                        imp_clTeam.Description,
                                                                        "00000000-0000-0000-0002-000000000305",
                                                                        imp_clTeam.ObjectGuid.ToString(),
                                                                        a_objectType,
                                                                        ActionManagerTeamsGroup.Instance,
                                                                        null);
                            }
                        }

                        break;

                    case "Graph.App.ObjectType":

                        IGraphAppPool interfaceGraphAppPool = null;

                        // The app pool is resolved through the object factory. A null interface
                        // skips the case and leaves the result null.
                        if ((interfaceGraphAppPool = ATObjectFactory.Instance.Resolve<IGraphAppPool>(true).Interface) != null)
                        {
                            // The returned app is used directly for the name, description and ID
                            // of the resource.
                            var efGraphApp = interfaceGraphAppPool.GetApp(new Guid(a_objectID));

                            imp_visualObject = new ATVisualResource(efGraphApp.Displayname,
                                                                    efGraphApp.Description,
                                                                    "00000000-0000-0000-0002-000000000410",
                                                                    efGraphApp.Id.ToString(),
                                                                    "Graph.App.ObjectType",
                                                                    ActionManagerGraphApp.Instance,
                                                                    null);
                        }
                        break;

                    case "Template.Object":

                        // Template resources are delegated with both the ID and the type.
                        imp_visualObject = TemplateResourceService.GetResource(a_objectID, a_objectType);

                        break;

                    default:

                        // Unknown types try four sources in a fixed order: license, UMS, log
                        // explorer, then directory. The first non-null answer wins, and later
                        // sources are not asked. The log explorer receives only the ID.
                        imp_visualObject = LicenseResourceService.GetAVObject(a_objectID, a_objectType);

                        if (imp_visualObject == null)
                        {
                            imp_visualObject = UMSResourceService.GetAVObject(a_objectID, a_objectType);
                        }

                        if (imp_visualObject == null)
                        {
                            imp_visualObject = CFGLogExplorer.Instance.GetAVObject(a_objectID);
                        }

                        if (imp_visualObject == null)
                        {
                            imp_visualObject = Directory_GetResource(a_objectID, a_objectType, false);
                        }

                        break;
                }
            }

            // The result is null when neither GetContainer nor the chosen case produced anything.
            return imp_visualObject;
        }

        /// <summary>
        /// Returns the number of administrators.
        /// </summary>
        /// <returns>The number of administrators.</returns>
        public int AdminGetCount()
        {
            // CheckAdmin runs before the count is read.
            CheckAdmin();

            IATAdministratorManager imp_administratorManager = null;
            if ((imp_administratorManager = Atlas.Config.Base.Administrator.AdministratorManager) != null)
            {
                // The count comes straight from the administrator manager.
                return imp_administratorManager.AdminGetCount();
            }

            // When the manager is unavailable the method returns 0, which looks the same as having
            // no administrators.
            return 0;
        }

        /// <summary>
        /// Returns information about the current administrator.
        /// </summary>
        /// <returns>An object of type <see cref="CFGAdministrator"/> containing information about the current administrator.</returns>
        public CFGAdministrator Administrator()
        {
            // CheckAdmin runs before the current administrator is read.
            CheckAdmin();

            ATAdministrator imp_administrator = null;

            CFGAdministrator imp_admin = null;

            // Without a current administrator, imp_admin stays null.
            if ((imp_administrator = Atlas.Config.Base.Administrator.CurrentAdministrator) != null)
            {
                // The built-in flag compares the GUID string with a fixed value. The sysadmin flag
                // is true only when every SYSADMIN bit is set in AdminRole. A role that combines
                // SYSADMIN with other flags still yields true, because the AND masks the extra
                // bits off.
                imp_admin = new CFGAdministrator(imp_administrator.ObjectGuid.ToString(),
                                                 imp_administrator.AccountName,
                                                 imp_administrator.Description,
                                                 imp_administrator.EMail,
                                                 imp_administrator.FirstName,
                                                 imp_administrator.LastName,
                                                 imp_administrator.ObjectGuid.ToString().Equals("00000000-0000-0000-0000-000000000004"), // is the Atlas.Administrator account
                                                 imp_administrator.Locked,
                                                 ((((int)(imp_administrator.AdminRole)) & ((int)(ATAdministratorRole.SYSADMIN))) == ((int)(ATAdministratorRole.SYSADMIN))));
            }

            // The system token is pushed before reading the password complexity. The finally block
            // pops it, so the caller's token is restored even if the read throws.
            ATAuthenticationServices.PushSystemToken();
            try
            {
                // The catch below swallows any failure of this step. The method then returns
                // whatever was built above, without PasswordComplexity set.
                imp_admin.PasswordComplexity = Atlas.Config.Base.User.UserManager.GetPasswordComplexity(imp_administrator.ObjectGuid);
            }
            catch
            {
                // nothing to do here
            }
            finally
            {
                ATAuthenticationServices.PopAuthenticationToken();
            }

            return imp_admin;
        }

        /// <summary>
        /// Binds a directory entry and returns "OK", or the exception message on any failure.
        /// CheckAdmin sits inside the try, so a failed admin check is also returned as a message
        /// rather than thrown.
        /// </summary>
        public string CheckAccessAD(string path, ATADAccessTypes accessType, string binding, string username, string password)
        {
            try
            {
                LogDebug("ResourceExplorer.CheckAccessAD", "Checking authorization level...");
                CheckAdmin();
                LogDebug("ResourceExplorer.CheckAccessAD", "Checked authorization level.");

                // The log shows the password only as "***" or "NULL", never its value.
                LogDebug("ResourceExplorer.CheckAccessAD",
                         () => $"Checking access to Active Directory for path = \"{path ?? "NULL"}\", accessType = \"{accessType}\", binding = \"{binding ?? "NULL"}\", username = \"{username ?? "NULL"}\", password = \"{(string.IsNullOrEmpty(password) ? "NULL" : "***")}\"..."
                         );
                // A blank path raises ArgumentNullException. The catch below turns it into that
                // exception's message.
                if (string.IsNullOrWhiteSpace(path)) throw new ArgumentNullException(nameof(path));

                DirectoryEntry directoryEntry = null;
                // "*" asks ATADServices.CreateRoot to build the root from the access type, binding
                // and credentials. Any other path is used directly, and accessType and binding are
                // then ignored.
                if (path.Equals("*"))
                {
                    directoryEntry = ATADServices.CreateRoot(accessType, binding, username, password);
                }
                else
                {
                    // With an empty username the entry gets no explicit credentials, and the
                    // password is ignored.
                    if (string.IsNullOrEmpty(username))
                    {
                        directoryEntry = new DirectoryEntry(path);
                    }
                    else
                    {
                        directoryEntry = new DirectoryEntry(path, username, password);
                    }
                }
                // Constructing a DirectoryEntry does not contact the server. Reading Name forces
                // the bind, so a bad path or bad credentials throw here. The using block disposes
                // the entry either way.
                using (directoryEntry)
                {
                    string name = directoryEntry.Name;
                }

                LogDebug("ResourceExplorer.CheckAccessAD",
                         () => $"Checked access to Active Directory for path = \"{path ?? "NULL"}\", accessType = \"{accessType}\", binding = \"{binding ?? "NULL"}\", username = \"{username ?? "NULL"}\", password = \"{(string.IsNullOrEmpty(password) ? "NULL" : "***")}\": OK."
                         );
                return "OK";
            }
            catch (Exception e)
            {
                LogDebug("ResourceExplorer.CheckAccessAD",
                         () => $"Exception occured while checking access to Active Directory for path = \"{path ?? "NULL"}\", accessType = \"{accessType}\", binding = \"{binding ?? "NULL"}\", username = \"{username ?? "NULL"}\", password = \"{(string.IsNullOrEmpty(password) ? "NULL" : "***")}\": {e.ToString().Trim().TrimEnd('.')}."
                         );
                // Only the exact string "OK" means success. Every failure comes back as free text.
                return e.Message;
            }
        }

        /// <summary>
        /// Tests whether an HTTP request to uri gets through, optionally via a proxy. It returns
        /// "1" for status 200, "description (code)" for another response, resolved exception text
        /// on failure, and "0" when no HTTP request or response was obtained. CheckAdmin sits
        /// outside the try, so its failures propagate.
        /// </summary>
        public string CheckOlive(string uri,
                                 string host,
                                 int port,
                                 bool authenticationEnabled,
                                 ATCltDefines.ProxyAuthenticationModes authenticationMode,
                                 string authenticationUsername,
                                 string authenticationPassword)
        {
            CheckAdmin();

            try
            {
                HttpWebRequest imp_WebRequest = null;
                if ((imp_WebRequest = WebRequest.Create(uri) as HttpWebRequest) != null)
                {
                    // A password equal to the fifteen-asterisk placeholder is replaced by the
                    // stored proxy password from the general settings. This lets the check use the
                    // saved password when the client sends only the placeholder.
                    if (authenticationPassword == "***************")
                    {
                        authenticationPassword = ATGeneralSettingsManager.Instance.GetSettings(true).ProxyAuthenticationPassword;
                    }

                    // A proxy is assigned only when a host is given. Port and authentication
                    // settings are otherwise unused.
                    if (!String.IsNullOrWhiteSpace(host))
                    {
                        imp_WebRequest.Proxy = ATWebServices.GetWebProxy(host, port, authenticationEnabled, authenticationMode, authenticationUsername, authenticationPassword);
                    }

                    // GetResponse gets 15 seconds (15000 ms) before timing out.
                    imp_WebRequest.Timeout = 15000;

                    HttpWebResponse imp_WebResponse = null;
                    // HttpWebRequest.GetResponse throws WebException for error statuses such as
                    // 404. Those go to the catch, not to the status branch below.
                    if ((imp_WebResponse = imp_WebRequest.GetResponse() as HttpWebResponse) != null)
                    {
                        imp_WebResponse.Close();

                        if (imp_WebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            return "1";
                        }
                        else
                        {
                            // The reply combines the status description and code, for example "No
                            // Content (NoContent)".
                            return imp_WebResponse.StatusDescription + " (" + imp_WebResponse.StatusCode + ")";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is converted to text by ExtensionMethodsException.Resolve, and
                // that text is returned.
                return ExtensionMethodsException.Resolve(exc);
            }

            // This is reached only when no HttpWebRequest was created or the response was not an
            // HttpWebResponse.
            return "0";
        }

        /// <summary>
        /// Tests PBX settings by creating throwaway dial-parameter and PBX records, letting the
        /// server report the PBX state, and then deleting both. The reply starts with "OK:" plus a
        /// state description, or "FF:" plus an error. CheckAdmin sits outside the try, so its
        /// failures propagate.
        /// </summary>
        public string CheckPBX(int pbxType,
                               string pbxHostIPAddress, string pbxPort, string pwd, string user,
                               string axlIPAddress, string axlUsername, string axlPassword, bool axlSSL, bool sipProxySecure,
                               string switchName,
                               string dialParamCountryCode, string dialParamAreaCode, string dialParamHomeNumber,
                               string dialParamInternalCnoLength, string dialParamTrkAccessCode)
        {
            CheckAdmin();

            // The PBX gets this GUID as its name so that it can be stripped from messages at the
            // end. The dial-parameter record is named with a separate GUID, which is not stripped.
            string imp_strTestName = ATGuid.NewGuid().ToString();
            // "FF:" with no text stays the reply if the worker neither stores a state nor throws.
            string imp_strRetVal = "FF:";

            // These are declared outside the try so the finally block can delete whatever was
            // created.
            IATTDialParamManager imp_DialParamObj = null;
            ATTDialParamObjectSerial imp_DialParamObjSer = null;

            IATTPBXManager imp_PbxMgr = null;
            ATTPBXObjectSerial imp_PBXObjectSer = null;

            try
            {
                IATTConfigManager imp_ConfigMgr = ConfigVisTelephonyServices.GetTelephonyConfigManager();

                imp_DialParamObj = imp_ConfigMgr.DialParamManager;
                imp_DialParamObjSer = imp_DialParamObj.GetNew();
                imp_DialParamObjSer.Name = ATGuid.NewGuid().ToString();

                // Area code, country code, home number and trunk access code are set only when
                // non-blank. Blank values keep the defaults from GetNew.
                if ((dialParamAreaCode != null) && (!dialParamAreaCode.Trim().Equals(String.Empty)))
                {
                    imp_DialParamObjSer.AreaCode = dialParamAreaCode;
                }

                if ((dialParamCountryCode != null) && (!dialParamCountryCode.Trim().Equals(String.Empty)))
                {
                    imp_DialParamObjSer.CountryCode = dialParamCountryCode;
                }

                if ((dialParamHomeNumber != null) && (!dialParamHomeNumber.Trim().Equals(String.Empty)))
                {
                    imp_DialParamObjSer.HomeNumber = dialParamHomeNumber;
                }

                // The internal number length is checked only for null. A blank or non-numeric
                // value fails TryParse and keeps the default: "4" sets 4, " " changes nothing.
                if (dialParamInternalCnoLength != null)
                {
                    int imp_iCnoLength = 0;
                    if (Int32.TryParse(dialParamInternalCnoLength, out imp_iCnoLength))
                    {
                        imp_DialParamObjSer.InternalCnoLength = imp_iCnoLength;
                    }
                }

                if ((dialParamTrkAccessCode != null) && (!dialParamTrkAccessCode.Trim().Equals(String.Empty)))
                {
                    imp_DialParamObjSer.TrkAccessCode = dialParamTrkAccessCode;
                }

                // The dial-parameter record is persisted first, because its Guid is read
                // afterwards to link the PBX to it.
                imp_DialParamObj.Create(ref imp_DialParamObjSer);

                imp_PbxMgr = imp_ConfigMgr.PBXManager;
                imp_PBXObjectSer = imp_PbxMgr.GetNew();
                imp_PBXObjectSer.DialParamGuid = imp_DialParamObjSer.Guid;
                imp_PBXObjectSer.Enabled = true;
                imp_PBXObjectSer.ModifyTimeStamp = DateTime.Now;
                imp_PBXObjectSer.Name = imp_strTestName;
                // The int goes through Enum.Parse as a decimal string. A number with no named
                // member still parses, so 999 becomes (ATTPBXType)999 without an error.
                imp_PBXObjectSer.PBXType = (ATTPBXType)Enum.Parse(typeof(ATTPBXType), pbxType.ToString());

                // A null or non-numeric port becomes 0, and the branches below treat 0 as "keep
                // the default port". For example, "abc" gives 0 and "5070" gives 5070.
                int imp_iPort = 0;
                if ((pbxPort != null) && (!Int32.TryParse(pbxPort, out imp_iPort)))
                {
                    imp_iPort = 0;
                }

                // PBXTypeToPBXConfig picks the configuration class. Each branch wraps the serial
                // object, sets its fields and calls Detach. Types with no matching class get host
                // and port set on the serial object directly.
                if (imp_PbxMgr.PBXTypeToPBXConfig(imp_PBXObjectSer.PBXType) == ATTPBXConfig.AVAYA_DMCC)
                {
                    // The Avaya DMCC branch sets host, password, switch name and user, and sets
                    // the port only when one was parsed.
                    ATTConfigPBX.AvayaDMCC imp_ConfigPBX = new ATTConfigPBX.AvayaDMCC(imp_PBXObjectSer);
                    imp_ConfigPBX.HostIPAddress = pbxHostIPAddress;
                    if (imp_iPort != 0)
                    {
                        imp_ConfigPBX.Port = imp_iPort;
                    }
                    imp_ConfigPBX.AvayaPwd = pwd;
                    imp_ConfigPBX.AvayaSwitchName = switchName;
                    imp_ConfigPBX.AvayaUser = user;
                    imp_ConfigPBX.Detach();
                }
                else if (imp_PbxMgr.PBXTypeToPBXConfig(imp_PBXObjectSer.PBXType) == ATTPBXConfig.BROADWORKS_DLAN)
                {
                    // The Broadworks DLAN branch applies only user and password; the host and port
                    // arguments are not used.
                    ATTConfigPBX.BroadsoftDLAN imp_ConfigPBX = new ATTConfigPBX.BroadsoftDLAN(imp_PBXObjectSer);
                    imp_ConfigPBX.Pwd = pwd;
                    imp_ConfigPBX.User = user;
                    imp_ConfigPBX.Detach();
                }
                else if (imp_PbxMgr.PBXTypeToPBXConfig(imp_PBXObjectSer.PBXType) == ATTPBXConfig.CISCO)
                {
                    ATTConfigPBX.Cisco imp_ConfigPBX = new ATTConfigPBX.Cisco(imp_PBXObjectSer);
                    imp_ConfigPBX.AXLHost = axlIPAddress;
                    imp_ConfigPBX.AXLPwd = axlPassword;
                    imp_ConfigPBX.AXLSSL = axlSSL;
                    imp_ConfigPBX.AXLUser = axlUsername;
                    imp_ConfigPBX.SIPLocalHost = IPAddress.Any.ToString();
                    imp_ConfigPBX.SIPLocalPort = "5062";
                    imp_ConfigPBX.SIPProxyHost = pbxHostIPAddress;
                    if (imp_iPort.Equals(0))
                    {
                        imp_ConfigPBX.SIPProxyPort = "5060";
                    }
                    else
                    {
                        imp_ConfigPBX.SIPProxyPort = imp_iPort.ToString();
                    }
                    imp_ConfigPBX.Detach();
                }
                else if (imp_PbxMgr.PBXTypeToPBXConfig(imp_PBXObjectSer.PBXType) == ATTPBXConfig.DEFAULT_USERPWD)
                {
                    // The default user/password branch sets host, user and password, and sets the
                    // port only when one was parsed.
                    ATTConfigPBX.DefaultUserPwd imp_ConfigPBX = new ATTConfigPBX.DefaultUserPwd(imp_PBXObjectSer);
                    imp_ConfigPBX.HostIPAddress = pbxHostIPAddress;
                    if (imp_iPort != 0)
                    {
                        imp_ConfigPBX.Port = imp_iPort;
                    }
                    imp_ConfigPBX.Pwd = pwd;
                    imp_ConfigPBX.User = user;
                    imp_ConfigPBX.Detach();
                }
                else if (imp_PbxMgr.PBXTypeToPBXConfig(imp_PBXObjectSer.PBXType) == ATTPBXConfig.TELES_C5)
                {
                    // The TELES C5 branch uses the same SIP local settings as the Cisco branch,
                    // but with a default proxy port of 5075. It is the only branch that applies
                    // sipProxySecure.
                    ATTConfigPBX.TelesC5 imp_ConfigPBX = new ATTConfigPBX.TelesC5(imp_PBXObjectSer);
                    imp_ConfigPBX.SIPAuthenticatePwd = pwd;
                    imp_ConfigPBX.SIPAuthenticateUser = user;
                    imp_ConfigPBX.SIPLocalHost = IPAddress.Any.ToString();
                    imp_ConfigPBX.SIPLocalPort = "5062";
                    imp_ConfigPBX.SIPProxyHost = pbxHostIPAddress;
                    if (imp_iPort.Equals(0))
                    {
                        imp_ConfigPBX.SIPProxyPort = "5075";
                    }
                    else
                    {
                        imp_ConfigPBX.SIPProxyPort = imp_iPort.ToString();
                    }
                    imp_ConfigPBX.SIPProxySecure = sipProxySecure;
                    imp_ConfigPBX.Detach();
                }
                else
                {
                    imp_PBXObjectSer.HostIPAddress = pbxHostIPAddress;
                    if (imp_iPort != 0)
                    {
                        imp_PBXObjectSer.Port = imp_iPort;
                    }
                }

                // From this point the finally block will try to delete the PBX record.
                imp_PbxMgr.Create(ref imp_PBXObjectSer);

                // These locals are captured by the worker thread. The main thread reads them after
                // the event is set or the wait times out.
                Exception imp_excPBX = null;
                ManualResetEvent imp_Event = new ManualResetEvent(false);
                ATTAdminObjectState imp_ObjState = null;

                // The worker watches the new PBX for PBX and happy-flow state and polls until the
                // state is ADDED or DOWN.
                Thread imp_thdPBX = new Thread(() =>
                {
                    try
                    {
                        ATGuidCollection imp_guidList = new ATGuidCollection();
                        imp_guidList.Add(imp_PBXObjectSer.Guid);

                        ATTAdmin imp_Admin = new ATTAdmin(ATObjectFactory.Instance.ServerObjects);
                        // Existing watches are cleared first so that only the test PBX is watched.
                        imp_Admin.ClearObjectWatch();
                        imp_Admin.CreateObjectWatch(imp_guidList,
                                                    ATTAdminObject.PBX_ADMIN_OBJECT,
                                                    ATTAdminObjectWatch.PBX_WATCH | ATTAdminObjectWatch.HAPPYFLOW_WATCH,
                                                    ATTAdminObjectWatch.NONE);

                        // The loop runs at most 60 passes. It sleeps one second only while the
                        // state is neither ADDED nor DOWN, so it exits right after the pass that
                        // reads one of those two states.
                        int imp_iCount = 0;
                        do
                        {
                            imp_Admin.UpdateWatchedObjects(imp_guidList);
                            imp_ObjState = imp_Admin.GetObjectState(imp_PBXObjectSer.Guid);

                            if ((imp_ObjState.PBXState != ATTPBXState.ADDED) &&
                                (imp_ObjState.PBXState != ATTPBXState.DOWN))
                            {
                                Thread.Sleep(1000);
                            }

                            imp_iCount++;
                        }
                        while ((imp_iCount < 60) &&
                               ((imp_ObjState.PBXState != ATTPBXState.ADDED) &&
                                (imp_ObjState.PBXState != ATTPBXState.DOWN)));
                    }
                    catch (Exception exception)
                    {
                        // A worker exception is handed to the main thread through this captured
                        // variable.
                        imp_excPBX = exception;
                    }

                    // Set is called after the try/catch, so the waiting thread wakes on both
                    // success and failure.
                    imp_Event.Set();
                });

                // As a background thread, a worker still polling after the wait ends does not keep
                // the process alive.
                imp_thdPBX.IsBackground = true;
                imp_thdPBX.Start();

                // The wait result is ignored. If 60 seconds pass first, the code continues with
                // whatever state the worker stored last.
                imp_Event.WaitOne(TimeSpan.FromSeconds(60));

                if (imp_excPBX != null)
                {
                    imp_strRetVal = "FF:" + imp_excPBX.Message;
                }
                else if (imp_ObjState != null)
                {
                    // The reply is "OK:" followed by the newline-separated description of the last
                    // state read.
                    imp_strRetVal = "OK:" + imp_ObjState.GetStateDescription(1, "\n");
                }
            }
            catch (ATTConfigException exception)
            {
                // The "<Host>" and "<SIP URI>" placeholders in configuration errors are replaced
                // with resource strings.
                imp_strRetVal = "FF:" + exception.Message.Replace("<Host>", Atlas.Config.Base.ResX.Ids_PBXHostIP)
                                                          .Replace("<SIP URI>", Atlas.Config.Base.ResX.Ids_PBXSIPURI);
            }
            catch (Exception exception)
            {
                imp_strRetVal = "FF:" + exception.Message;
            }
            finally
            {
                // The PBX is deleted before its dial-parameter record. Each delete has its own
                // try, so a failed PBX delete does not skip the dial-parameter delete.
                try
                {
                    if ((imp_PbxMgr != null) && (imp_PBXObjectSer != null))
                    {
                        imp_PbxMgr.Delete(imp_PBXObjectSer.Guid);
                    }
                }
                catch
                {
                    // tolerate the error
                }

                try
                {
                    if ((imp_DialParamObj != null) && (imp_DialParamObjSer != null))
                    {
                        imp_DialParamObj.Delete(imp_DialParamObjSer.Guid);
                    }
                }
                catch
                {
                    // tolerate the error
                }
            }

            // Remove any occurrences of the test object name (regardless of the upper/lower casing)
            Regex imp_rexTestName = new Regex("[']{0,1}" + imp_strTestName.Replace("-", "\\-") + "[']{0,1}", RegexOptions.IgnoreCase);
            // The pattern escapes the hyphens and allows one optional quote on each side, ignoring
            // case. A message "PBX 'name' is down" becomes "PBX  is down", and the single pass of
            // Replace collapses it to "PBX is down". Three spaces in a row become two.
            return imp_rexTestName.Replace(imp_strRetVal, "").Replace("  ", " ");
        }

        /// <summary>
        /// Reports whether a file-system path can be seen. CheckAdmin runs outside the try, so its
        /// failures propagate. Any later exception yields false.
        /// </summary>
        public bool CheckReadPermissions(string path)
        {
            LogDebug("ResourceExplorer.CheckReadPermissions", "Checking authorization level...");
            CheckAdmin();
            LogDebug("ResourceExplorer.CheckReadPermissions", "Checked authorization level.");

            bool readPermissions = false;

            LogDebug("ResourceExplorer.CheckReadPermissions",
                     () => $"Checking read permissions for path = \"{path ?? "NULL"}\"..."
                     );

            try
            {
                // A blank path throws here, and the catch turns that into false.
                if (string.IsNullOrWhiteSpace(path)) throw new ArgumentNullException(nameof(path));

                // "*" yields true unless DriveInfo.GetDrives throws.
                if (path.Equals("*"))
                {
                    var drives = from drive in DriveInfo.GetDrives()
                                 where (drive.DriveType == DriveType.Fixed ||
                                        drive.DriveType == DriveType.Network) &&
                                       drive.IsReady
                                 select drive;
                    readPermissions = true;
                }
                else
                {
                    // Directory.Exists and File.Exists return false instead of throwing when a
                    // path is missing or inaccessible. The result therefore means the path is
                    // visible to the process, for example true for an existing file.
                    readPermissions = (System.IO.Directory.Exists(path) || File.Exists(path));
                }

                LogDebug("ResourceExplorer.CheckReadPermissions",
                         () => $"Checked read permissions for path = \"{path ?? "NULL"}\": {readPermissions}."
                         );
            }
            catch (Exception e)
            {
                LogDebug("ResourceExplorer.CheckReadPermissions",
                         () => $"Exception occured while checking read permissions for path = \"{path ?? "NULL"}\": {e.ToString().Trim().TrimEnd('.')}."
                         );

                // Any exception, including a blank path, is logged and reported as false.
                readPermissions = false;
            }

            return readPermissions;
        }

        /// <summary>
        /// Uses the same bind test as CheckAccessAD but returns true or false instead of a message.
        /// CheckAdmin runs outside the try here, so its failures propagate.
        /// </summary>
        public bool CheckReadPermissionsAD(string folderPath, ATADAccessTypes accessType, string binding, string username, string password)
        {
            LogDebug("ResourceExplorer.CheckReadPermissionsAD", "Checking authorization level...");
            CheckAdmin();
            LogDebug("ResourceExplorer.CheckReadPermissionsAD", "Checked authorization level.");

            bool readPermissions = false;

            LogDebug("ResourceExplorer.CheckReadPermissionsAD",
                     () => $"Checking read permissions for folderPath = \"{folderPath ?? "NULL"}\"..."
                     );

            try
            {
                if (string.IsNullOrWhiteSpace(folderPath)) throw new ArgumentNullException(nameof(folderPath));

                DirectoryEntry directoryEntry = null;
                // "*" builds the root through ATADServices.CreateRoot. Any other path is bound
                // directly, and accessType and binding are ignored.
                if (folderPath.Equals("*"))
                {
                    directoryEntry = ATADServices.CreateRoot(accessType, binding, username, password);
                }
                else
                {
                    // With an empty username no explicit credentials are given, and the password
                    // is ignored.
                    if (string.IsNullOrEmpty(username))
                    {
                        directoryEntry = new DirectoryEntry(folderPath);
                    }
                    else
                    {
                        directoryEntry = new DirectoryEntry(folderPath, username, password);
                    }
                }
                // Reading Name forces the bind to the server. The using block disposes the entry
                // whether the bind succeeds or throws.
                using (directoryEntry)
                {
                    string name = directoryEntry.Name;
                }

                // Execution reaches this point only when the bind above did not throw.
                readPermissions = true;

                LogDebug("ResourceExplorer.CheckReadPermissionsAD",
                         () => $"Checked read permissions for folderPath = \"{folderPath ?? "NULL"}\": {readPermissions}."
                         );
            }
            catch (Exception e)
            {
                LogDebug("ResourceExplorer.CheckReadPermissionsAD",
                         () => $"Exception occured while checking read permissions for folderPath = \"{folderPath ?? "NULL"}\": {e.ToString().Trim().TrimEnd('.')}."
                         );

                // Any exception, including a blank folderPath, is logged and reported as false.
                readPermissions = false;
            }

            return readPermissions;
        }


        #endregion
    }
}

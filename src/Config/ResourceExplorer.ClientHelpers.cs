/*
 * Answers configuration-client queries: language lists, SMTP encryption modes, PBX type data,
 * users by config group or branch, importable user counts, AD and file path hierarchies, AD member
 * lookups, cover pages, server files and setup-assistant defaults. Most methods first call
 * CheckAdmin and then read from Config.Base managers or static services. Many catch exceptions,
 * log them and return null, an empty collection or zero instead.
 * IsConfigurationAssistentAlreadyStarted and the two AD member queries rethrow. The only shared
 * state read here is the m_dn lookup used by ResolvePathAD and the m_isEssentialsProduct flag
 * passed into the setup session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;


using CALBEREL.Atlas.AD;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.MessageStore;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.Server;


namespace CALBEREL.Atlas.Config
{
    public partial class ResourceExplorer : ICFGResourceExplorer
    {
        #region Public methods

        /// <summary>
        /// Empty; calling it sets nothing up.
        /// </summary>
        public void Init()
        {}

        public bool IsConfigurationAssistentAlreadyStarted()
        {
            // CheckAdmin runs outside the try, so an authorization failure reaches the caller
            // directly.
            CheckAdmin();

            try
            {
                // The stored version number under the key
                // "ConfigModule.ServerConfigAssistentStarted" serves as a flag: any value above
                // zero counts as started. The catch only rethrows, so errors reach the caller
                // unchanged.
                return ATDataServices.GetVersion("ConfigModule" + ".ServerConfigAssistentStarted") > 0;
            }
            catch (Exception)
            {
                throw;
            }
        }


        public Dictionary<string, string> GetDefaultAnnouncementLanguages()
        {
            this.CheckAdmin();
            // An empty dictionary comes back unless the ManagerCore feature is installed and both
            // the language manager and the UMS manager config are available.
            if (ATInstallation.HasFeature(ATInstallationFeatures.ManagerCore))
            {
                var lLan = Config.Base.User.UserLanguageManager;
                if (lLan != null)
                {
                    var userManager = Config.Base.UM.UMSManagerConfig;
                    if (userManager != null)
                    {
                        var lan = userManager.ManagerWorkflow.GetDefaultAnnouncementLanguages();
                        // Each supported key is upper-cased before it is looked up in the
                        // workflow's list, while the result keeps the original key; e.g. supported
                        // {"de":"Deutsch","en":"English"} with a workflow list holding "DE" gives
                        // {"de":"Deutsch"}.
                        return lLan.GetSupportedLanguages().Where(k => lan.Contains(k.Key.ToUpper())).ToDictionary(k => k.Key, v => v.Value);
                    }
                }
            }
            return  new Dictionary<string, string>();
        }

        public List<DictionaryEntry> GetSMTPEncryptionModes()
        {
            // Each enum value except the one numerically equal to 0 becomes an entry with the enum
            // value as Key and its name as Value.
            return new List<DictionaryEntry>(from MessageStoreCltDefines.SMTPEncryptionModes i in Enum.GetValues(typeof(MessageStoreCltDefines.SMTPEncryptionModes))
                    where (int)i != 0
                    select new DictionaryEntry(i, Enum.GetName(typeof(MessageStoreCltDefines.SMTPEncryptionModes), i)));
        }

        public List<Tuple<string, bool>> GetPBXTypeInfoTAPI()
        {
            this.CheckAdmin();
            try
            {
                // On error the failure is logged and null is returned, not an empty list, so
                // callers must handle null.
                return ConfigVisTelephonyServices.GetPBXTypeInfoTAPI();
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ResourceExplorer.GetPBXTypeInfoTAPI", e);
            }
            return null;
        }

        public List<DictionaryEntry> GetPBXTypeList()
        {
            this.CheckAdmin();
            try
            {
                // Same pattern as GetPBXTypeInfoTAPI: logged failure yields null.
                return ConfigVisTelephonyServices.GetPBXTypeList(false, false, false, false);
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ResourceExplorer.GetPBXTypeList", e);
            }
            return null;
        }
        public Dictionary<int, int> GetPBXTypeMappingList()
        {
            this.CheckAdmin();
            try
            {
                // Null is returned when the telephony config manager or its PBX manager is
                // unavailable, or when anything throws; otherwise the map goes from PBX type to
                // PBX config, both as ints.
                IATTConfigManager ttMgr = null;
                if ((ttMgr = ConfigVisTelephonyServices.GetTelephonyConfigManager()) != null)
                {
                    IATTPBXManager pbxMgr;
                    if ((pbxMgr = ttMgr.PBXManager) != null)
                    {
                        Dictionary<int, int> _HashtablePBXList_FromConfig = new Dictionary<int, int>();
                        Hashtable _pbxTypeList = new Hashtable();
                        ArrayList _pbxFileList = new ArrayList();
                        #region get pbx type mapping(s)
                        // PBXTypeList fills _pbxFileList through the ref argument and returns a
                        // new Hashtable; only the keys of that returned table are used, and the
                        // file list is not read afterwards.
                        _pbxTypeList = pbxMgr.PBXTypeList(ref _pbxFileList);
                        foreach (ATTPBXType pbxType in _pbxTypeList.Keys)
                        {
                            switch (pbxType)
                            {
                                // These three types are left out of the mapping; every other type
                                // is looked up.
                                case ATTPBXType.PBX_TYPE_DEFAULT:
                                case ATTPBXType.PBX_TYPE_E3:
                                case ATTPBXType.PBX_TYPE_MONITOR:
                                    break;
                                default:
                                    ATTPBXConfig pbxConfig = pbxMgr.PBXTypeToPBXConfig(pbxType);
                                    // Hashtable keys are distinct, so each type is added once; if
                                    // PBXTypeToPBXConfig throws, the whole result is lost and null
                                    // is returned after logging.
                                    _HashtablePBXList_FromConfig.Add((int)pbxType, (int)pbxConfig);
                                    break;
                            }
                        }
                        return _HashtablePBXList_FromConfig;
                        #endregion
                    }
                }
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ResourceExplorer.GetPBXTypeMappingList", e);
            }
            return null;
        }

        public Dictionary<string, string> GetSupportedLanguages()
        {
            CheckAdmin();
            var lLan = Config.Base.User.UserLanguageManager;
            if (lLan != null)
            {
                // The manager's dictionary is returned as it is; without a manager the result is
                // an empty dictionary.
                return lLan.GetSupportedLanguages();
            }
            return new  Dictionary<string, string>();
        }

        public Dictionary<string, string> GetSupportedAdminLanguages()
        {
            CheckAdmin();

            var lLan = Config.Base.User.UserLanguageManager;
            if (lLan != null)
            {
                // Only the keys "de" and "en" are kept, compared case-sensitively, so a key such
                // as "DE" would be dropped.
                return lLan.GetSupportedLanguages().Where(k => k.Key.Equals("de") || k.Key.Equals("en")).ToDictionary(k => k.Key, v => v.Value);
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Get the default language (locale code)
        /// </summary>
        /// <returns>the default language</returns>
        public string GetUserDefaultLanguage()
        {
            // No CheckAdmin call here; an empty string comes back when no language manager exists.
            var lLan = Config.Base.User.UserLanguageManager;
            if (lLan != null)
            {
                return lLan.GetDefaultLanguage();
            }
            return string.Empty;
        }

        public string GetServerLanguage()
        {
            CheckAdmin();

            // Gives the two-letter ISO name of the server's internal culture, e.g. "de" for a
            // de-DE culture.
            return ATServerResourceLanguage.GetServerInternalLanguage().TwoLetterISOLanguageName;
        }

        public Dictionary<string,string> GetUsersForConfigGroup(string guidConfigGroup)
        {
            // No admin check. On an exception the entries added so far are kept, so the caller may
            // get a partial dictionary instead of an error.
            var userList = new Dictionary<string, string>();

            try
            {
                var uMgr = Config.Base.User.UserManager;
                if (uMgr != null)
                {
                    foreach (var userID in uMgr.UserGetByConfigGroup(new ATGuid(guidConfigGroup)))
                    {
                        // Keys are the user IDs as strings; Add throws on a duplicate ID, which
                        // ends the loop through the catch below.
                        userList.Add(userID.ToString(), uMgr.UserGetName(userID));
                    }
                }
            }
            catch (Exception e)
            {
                // The message is built in a lambda, so the formatting only happens when debug
                // logging evaluates it.
                LogDebug("ResourceExplorer.GetUsersForConfigGroup", () => String.Format("Exception occired while retrieving users for config group = \"{0}\": {1}.", guidConfigGroup ?? "NULL", e.ToString().Trim().TrimEnd('.')));
            }

            return userList;
        }

        public Dictionary<string, string> GetUsersForBranch(string guidBranch)
        {
            // Same flow as GetUsersForConfigGroup, selecting users by branch instead of config
            // group.
            var userList = new Dictionary<string, string>();

            try
            {
                var uMgr = Config.Base.User.UserManager;
                if (uMgr != null)
                {
                    foreach (var userID in uMgr.UserGetByBranch(new ATGuid(guidBranch)))
                    {
                        userList.Add(userID.ToString(), uMgr.UserGetName(userID));
                    }
                }
            }
            catch (Exception e)
            {
                LogDebug("ResourceExplorer.GetUsersForBranch", () => String.Format("Exception occired while retrieving users for branch = \"{0}\": {1}.", guidBranch ?? "NULL", e.ToString().Trim().TrimEnd('.')));
            }
            return userList;
        }

        public int GetNoOfImportableUsers()
        {
            CheckAdmin();

            var connService = default(IConnectorService);
            // The empty GUID marks "nothing created yet", letting the finally block tell whether a
            // temporary config must be removed.
            var connConfig = ATGuid.EmptyGuid();
            int imports = 0;
            try
            {
                if ((connService = Config.Base.Connector.ConnectorService) != null)
                {
                    // A default connector config of type "AD" is created only to count importable
                    // users and is deleted again in the finally block.
                    connConfig = connService.InsertDefaultConnectorConfig("AD");
                    imports = connService.GetNoOfImportableUsers(connConfig);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and the count stays 0.
                LogConfig.Generic.LOG_ERROR("ResourceExporter.GetNoOfImportableUsers", e);
            }
            finally
            {
                // Cleanup failures are swallowed so they neither replace the returned count nor an
                // earlier exception.
                try
                {
                    if (connService != null && !connConfig.Equals(ATGuid.EmptyGuid()))
                    {
                        connService.DeleteConnectorConfig(connConfig);
                    }
                }
                catch { }
            }
            return imports;
        }

        /// <summary>
        /// Returns the item followed by its readable ancestors, nearest first, each prefixed
        /// "File:" or "Folder:". An empty array comes back for an unknown pathType, a failed
        /// permission check or any exception.
        /// </summary>
        public string[] GetPathHierarchy(string pathType, string path, ATADAccessTypes accessType, string binding, string username, string password)
        {
            CheckAdmin();
            var folders = new List<string>();

            try
            {
                switch (pathType)
                {
                    case "AD":
                        if (CheckReadPermissionsAD(path, accessType, binding, username, password))
                        {
                            // With a username the entry binds with the given credentials;
                            // otherwise it binds with the process's default credentials.
                            using (var dirEntry = !string.IsNullOrEmpty(username) ? new DirectoryEntry(path, username, password) : new DirectoryEntry(path))
                            {
                                DirectoryEntry current = null;
                                var parents = new List<DirectoryEntry>();

                                // The first pass takes dirEntry.Parent, later passes take
                                // current.Parent. The walk ends when there is no parent, when the
                                // read check on the parent fails, or at a domain object.
                                while (((current = current != null ? current.Parent : dirEntry.Parent) != null) &&
                                        CheckReadPermissionsAD(current.Path, accessType, binding, username, password))
                                {
                                    folders.Add(current.Path);
                                    parents.Add(current);

                                    var properties = default(PropertyCollection);
                                    var values = default(PropertyValueCollection);
                                    if ((properties = current.Properties) != null)
                                    {
                                        if ((values = properties["objectClass"]) != null)
                                        {
                                            // An entry whose objectClass includes "domain" but not
                                            // "referral" ends the walk after it has been added, so
                                            // the domain root is the last ancestor listed.
                                            if (values.Contains("domain") && !values.Contains("referral"))
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                // Every collected parent is disposed here; the entry that failed
                                // the permission check never entered the list and is handled
                                // separately below.
                                foreach (DirectoryEntry de in parents)
                                {
                                    de.Dispose();
                                }
                                if (current != null && !parents.Contains(current))
                                {
                                    current.Dispose(); // the parent that failed the read permission check
                                }
                                parents.Clear();
                            }
                        }
                        break;
                    case "File":
                        if (CheckReadPermissions(path))
                        {
                            var folder = path;
                            // Path.GetDirectoryName returns null at the root; e.g. "C:\a\b.txt"
                            // yields "C:\a", then "C:\", then null.
                            while ((folder = Path.GetDirectoryName(folder)) != null && CheckReadPermissions(folder))
                            {
                                folders.Add(folder);
                            }
                            // The topmost collected folder must be the name of a ready fixed or
                            // network drive, such as "C:\"; otherwise the hierarchy is discarded.
                            // With no folders collected, the index lookup throws and the catch
                            // empties the result.
                            if (DriveInfo.GetDrives().FirstOrDefault(d =>
                                ((d.DriveType == DriveType.Fixed || d.DriveType == DriveType.Network) && d.IsReady && d.Name.Equals(folders[folders.Count - 1]))) == null)
                            {
                                folders.Clear();
                            }
                        }
                        break;
                }
            }
            catch
            {
                folders.Clear();
            }

            if (folders.Count > 0)
            {
                // Ancestors are all prefixed "Folder:" before the item's own entry is put in
                // front.
                folders = folders.Select(i => string.Concat("Folder:", i)).ToList();
                switch (pathType)
                {
                    case "AD":
                        folders.Insert(0, "File:" + Regex.Match(path,
                            @"[a-z\-]+=[^,]+[,]{0,1}",
                            RegexOptions.IgnoreCase | RegexOptions.Compiled)
                            .Value.TrimEnd(','));
                        break;
                    case "File":
                        // An existing directory keeps its full path with a "Folder:" prefix;
                        // anything else is listed by file name only, e.g. "File:b.txt".
                        if (System.IO.Directory.Exists(path))
                        {
                            folders.Insert(0, "Folder:" + path);
                        }
                        else
                        {
                            folders.Insert(0, "File:" + Path.GetFileName(path));
                        }
                        break;
                }
            }

            return folders.ToArray();
        }

        public string[] CheckSearchQueryAD(string serverBase, string serverFilter, bool recursive, string username, string password)
        {
            // The debug lines before and after CheckAdmin show whether a failure came from the
            // authorization check or from the query.
            LogDebug("ResourceExplorer.CheckSearchQueryAD", "Checking authorization level...");
            CheckAdmin();
            LogDebug("ResourceExplorer.CheckSearchQueryAD", "Checked authorization level.");

            // The base path is normalized by FormatPath before it is logged and queried.
            serverBase = ATADServices.FormatPath(serverBase);

            // The username is logged but the password is not.
            LogDebug("ResourceExplorer.CheckSearchQueryAD", () => string.Format("Querying Active Directory for serverBase = \"{0}\", serverFilter = \"{1}\", recursive = \"{2}\", username = \"{3}\"...", serverBase ?? "NULL", serverFilter ?? "NULL", recursive, username ?? "NULL"));

            try
            {
                // recursive selects a Subtree search, otherwise only one level below the base is
                // searched. Member names are sorted with the default string comparer.
                var memberList = (from m in ATADServices.GetMembersBySearch(serverBase, serverFilter, recursive ? SearchScope.Subtree : SearchScope.OneLevel, 30, 200, username, password) select m.Name).OrderBy(m => m).ToArray();

                LogDebug("ResourceExplorer.CheckSearchQueryAD", () => string.Format("Queried Active Directory for serverBase = \"{0}\", serverFilter = \"{1}\", recursive = \"{2}\", username = \"{3}\": \"{4}\".", serverBase ?? "NULL", serverFilter ?? "NULL", recursive, username ?? "NULL", string.Join(", ", memberList)));

                return memberList;
            }
            catch (Exception e)
            {
                LogDebug("ResourceExplorer.CheckSearchQueryAD", () => string.Format("Exception occured while querying Active Directory for serverBase = \"{0}\", serverFilter = \"{1}\", recursive = \"{2}\", username = \"{3}\": {4}.", serverBase ?? "NULL", serverFilter ?? "NULL", recursive, username ?? "NULL", e.ToString().Trim().TrimEnd('.')));

                // Unlike most methods here, the exception is rethrown after debug logging, so the
                // caller sees the AD failure.
                throw;
            }
        }

        public string[] CheckSecurityGroupAD(string securityGroup, string username, string password)
        {
            LogDebug("ResourceExplorer.CheckSecurityGroupAD", "Checking authorization level...");
            CheckAdmin();
            LogDebug("ResourceExplorer.CheckSecurityGroupAD", "Checked authorization level.");

            securityGroup = ATADServices.FormatPath(securityGroup);

            LogDebug("ResourceExplorer.CheckSecurityGroupAD", () => string.Format("Querying Active Directory for securityGroup = \"{0}\", username = \"{1}\"...", securityGroup ?? "NULL", username ?? "NULL"));

            try
            {
                // Same flow as CheckSearchQueryAD, but members come from the given security group;
                // names are sorted before returning.
                var memberList = (from m in ATADServices.GetMembersBySecurityGroup(securityGroup, 30, 200, username, password) select m.Name).OrderBy(m => m).ToArray();

                LogDebug("ResourceExplorer.CheckSecurityGroupAD", () => string.Format("Queryied Active Directory for securityGroup = \"{0}\", username = \"{1}\": \"{2}\".", securityGroup ?? "NULL", username ?? "NULL", string.Join(", ", memberList)));

                return memberList;
            }
            catch (Exception e)
            {
                LogDebug("ResourceExplorer.CheckSecurityGroupAD", () => string.Format("Exception occured while querying Active Directory for securityGroup = \"{0}\", username = \"{1}\": {2}.", securityGroup ?? "NULL", username ?? "NULL", e.ToString().Trim().TrimEnd('.')));

                throw;
            }
        }

        public string ResolvePathAD(string path)
        {
            LogDebug("ResourceExplorer.ResolvePathAD", "Checking authorization level...");
            CheckAdmin();
            LogDebug("ResourceExplorer.ResolvePathAD", "Checked authorization level.");

            var dn = default(string);
            LogDebug("ResourceExplorer.ResolvePathAD", () => string.Format("Querying DN for path = \"{0}\"...", path ?? "NULL"));
            // No directory query happens here; the DN is only looked up in m_dn, and null comes
            // back when the path is not present.
            if (m_dn.ContainsKey(path))
            {
                dn = (string)m_dn[path];
            }
            LogDebug("ResourceExplorer.ResolvePathAD", () => string.Format("Queried DN for path = \"{0}\": \"{1}\".", path ?? "NULL", dn ?? "NULL"));

            return dn;
        }

        public Dictionary<string, byte[]> GetUserCoverpageFileDatas(string[] coverPageGuids)
        {
            // No admin check; the call is passed straight to the UMS client user config.
            return Config.Base.UM.UMSClientUserConfig.GetUserCoverpageFileDatas(coverPageGuids);
        }

        public UMSFaxCoverPageCollection GetUserCoverpageInfos(ref bool allowChangeCoverpage, ref string defaultCoverpage)
        {
            // The two ref arguments are filled in by the callee along with the returned
            // collection.
            return Config.Base.UM.UMSClientUserConfig.GetUserCoverpageInfos(ref allowChangeCoverpage, ref defaultCoverpage);
        }

        public byte[] GetServerFile(string path)
        {
            CheckAdmin();

            try
            {
                // The whole file is read into memory; null comes back when the file does not exist
                // or reading fails.
                if (File.Exists(path))
                {
                    return File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                LogConfig.Generic.LOG_ERROR("ResourceExplorer.GetServerFile", e);
            }

            return null;
        }

        public char GetDirectorySeparatorChar()
        {
            // Gives the server's separator so a client can build paths in the server's format.
            return Path.DirectorySeparatorChar;
        }

        public CFGWizardSetupSession GetDefaultConfigurationAssistentDatas()
        {
            CheckAdmin();

            string hwId = null;
            try
            {
                // A failed hardware ID lookup is logged and hwId stays null in the session.
                hwId = Config.Base.License.LicenseConfiguration.GetHardwareId();
            }
            catch (Exception exc)
            {
                LogConfig.Generic.LOG_ERROR("ResourceExplorer.GetDefaultConfigurationAssistentDatas", exc);
            }

            bool instU = ATInstallation.HasFeature(ATInstallationFeatures.UserManagement);  
            bool instA = ATInstallation.HasFeature(ATInstallationFeatures.AvalancheCore);
            bool instM = ATInstallation.HasFeature(ATInstallationFeatures.ManagerCore); 

            // Each dial parameter stays null unless it is found and parses as an integer.
            int? dpAreaCode = null;
            int? dpCountryCode = null;
            int? dpHomeNumber = null;
            int? dpPhoneNumberLenght = null;
            int? dpTrunkLenght = null;
            int? dpTrunkAccessCode = null;

            try
            {
                var ttMgr = ConfigVisTelephonyServices.GetTelephonyConfigManager();
                var dpMgr = ttMgr.DialParamManager;
                // Only the first result of the area-code query is used.
                var paramList = dpMgr.Query(ATTDialParamQueryParam.DIAL_PARAM_AREACODE, string.Empty);
                if (paramList != null && paramList.Count > 0)
                {
                    var param = (ATTDialParamObjectSerial)paramList[0];
                    int output;

                    // Each string is trimmed and parsed; e.g. an area code " 089 " becomes 89, so
                    // leading zeros are lost.
                    if (param.AreaCode != null && !param.AreaCode.Trim().Equals(string.Empty) && int.TryParse(param.AreaCode.Trim(), out output))
                    {
                        dpAreaCode = output;
                    }

                    if (param.CountryCode != null && !param.CountryCode.Trim().Equals(string.Empty) && int.TryParse(param.CountryCode.Trim(), out output))
                    {
                        dpCountryCode = output;
                    }

                    if (param.HomeNumber != null && !param.HomeNumber.Trim().Equals(string.Empty) && int.TryParse(param.HomeNumber.Trim(), out output))
                    {
                        dpHomeNumber = output;
                    }

                    // The internal number length is taken directly, without parsing.
                    dpPhoneNumberLenght = param.InternalCnoLength;

                    if (param.TrkAccessCode != null && !param.TrkAccessCode.Trim().Equals(string.Empty) && int.TryParse(param.TrkAccessCode.Trim(), out output))
                    {
                        dpTrunkAccessCode = output;
                    }
                }
            }
            catch
            {
                //Do nothing
            }

            try
            {
                // The trunk length is read from the ISDN gateway only when one of the three
                // features is installed; any error leaves it null.
                if (instU || instA || instM)
                {
                    dpTrunkLenght = Config.Base.UM.UMSISDNGatewayManager.Query().LengthOfInternalNumbers;
                }
            }
            catch
            {
                //Do nothing
            }

            // m_isEssentialsProduct and the default XMPP domain complete the session alongside the
            // values gathered above.
            return new CFGWizardSetupSession(m_isEssentialsProduct, hwId,
                                             instU, instA, instM,
                                             dpAreaCode, dpCountryCode, dpHomeNumber,
                                             dpPhoneNumberLenght, dpTrunkLenght, dpTrunkAccessCode, 
                                             ATGeneralSettingsManager.XmppDomainDefault);
        }

        public string GetUserContainerId(string parentID)
        {
            CheckAdmin();

            // parentID is converted to an ATGuid, and the resulting container ID is returned as a
            // string.
            return Config.Base.User.GetUserContainerId(new ATGuid(parentID)).ToString();
        }

        public bool IsMobileControlConfigurationEnabled()
        {
            CheckAdmin();
            // Returns the configuration-file flag as stored, after the admin check.
            return ATConfigFile.MobileControlConfigurationEnabled;
        }

        #endregion Public methods
    }
}

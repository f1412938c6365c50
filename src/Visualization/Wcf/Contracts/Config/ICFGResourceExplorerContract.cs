/*
 * Declares, on top of the inherited tree and container calls, the extra server operations the
 * admin client invokes, grouped in regions by area. Only signatures live here, so what a caller
 * can rely on comes from the types: results come back as return values, except for the cover page
 * call, which also passes two values back through ref parameters. The Check calls take the values
 * they test as parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALBEREL.Atlas.AD;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.AD;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using CALBEREL.Atlas.Visualization.Config.FileSystem;
using CALBEREL.Atlas.Visualization.Wcf.Contracts;

namespace CALBEREL.Atlas.Visualization.Wcf.Contracts.Config
{
    /// <summary>
    /// The public methods of the configuration ResourceExplorer that the admin client calls
    /// (tree and container lists via IATVisualResourceExplorerContract, plus the helper calls
    /// of the configuration wizard and the property pages).
    /// </summary>
    public interface ICFGResourceExplorerContract : IATVisualResourceExplorerContract
    {
        #region Administratoren

        int AdminGetCount();

        CFGAdministrator Administrator();

        #endregion

        #region Konfigurationsassistent

        bool IsConfigurationAssistentAlreadyStarted();

        CFGWizardSetupSession GetDefaultConfigurationAssistentDatas();

        /// <summary>
        /// Takes the same CFGWizardSetupSession type that GetDefaultConfigurationAssistentDatas
        /// returns, so the defaults read there can be edited and sent back.
        /// </summary>
        void SetConfigurationAssistentDatas(CFGWizardSetupSession cfgWizardSetupSession);

        int GetNoOfImportableUsers();

        #endregion

        #region Sprachen

        Dictionary<string, string> GetDefaultAnnouncementLanguages();

        Dictionary<string, string> GetSupportedLanguages();

        Dictionary<string, string> GetSupportedAdminLanguages();

        string GetUserDefaultLanguage();

        void SetUserDefaultLanguage(string a_language);

        void SetUserLanguage(string a_language);

        string GetServerLanguage();

        #endregion

        #region Telefonie

        List<Tuple<string, bool>> GetPBXTypeInfoTAPI();

        List<DictionaryEntry> GetPBXTypeList();

        /// <summary>
        /// Keys and values are ints, the same type CheckPBX takes for pbxType.
        /// </summary>
        Dictionary<int, int> GetPBXTypeMappingList();

        /// <summary>
        /// Parameters come in groups: the connection to the PBX, AXL access, the switch name, then
        /// the dialling parameters. The port and the internal number length travel as strings, and
        /// the outcome is returned as a string.
        /// </summary>
        string CheckPBX(int pbxType,
                        string pbxHostIPAddress, string pbxPort, string pwd, string user,
                        string axlIPAddress, string axlUsername, string axlPassword, bool axlSSL, bool sipProxySecure,
                        string switchName,
                        string dialParamCountryCode, string dialParamAreaCode, string dialParamHomeNumber,
                        string dialParamInternalCnoLength, string dialParamTrkAccessCode);

        bool IsMobileControlConfigurationEnabled();

        #endregion

        #region Benutzer und Konfigurationsgruppen

        Dictionary<string, string> GetUsersForConfigGroup(string guidConfigGroup);

        Dictionary<string, string> GetUsersForBranch(string guidBranch);

        string GetUserContainerId(string parentID);

        #endregion

        #region Mailserver, UMS und Online-Dienste

        List<DictionaryEntry> GetSMTPEncryptionModes();

        Dictionary<string, byte[]> GetUserCoverpageFileDatas(string[] coverPageGuids);

        /// <summary>
        /// Besides the returned collection, the two ref arguments carry back whether the cover page
        /// may be changed and the default cover page. C# requires the caller to assign both before
        /// the call.
        /// </summary>
        UMSFaxCoverPageCollection GetUserCoverpageInfos(ref bool allowChangeCoverpage, ref string defaultCoverpage);

        string CheckOlive(string uri,
                          string host,
                          int port,
                          bool authenticationEnabled,
                          ATCltDefines.ProxyAuthenticationModes authenticationMode,
                          string authenticationUsername,
                          string authenticationPassword);

        #endregion

        #region Dateisystem und Active Directory

        CFGFileSystemDirectory ResolveRootDirectoryAsTree(string path, bool includeDirectories, bool includeFiles, bool refresh, string[] searchPatterns);

        /// <summary>
        /// Access type, binding, user name and password come in the form ATADServices.CreateRoot
        /// takes them: for LDAP and GC the binding is a path, and for the remote types it is a
        /// server.
        /// </summary>
        CFGADDirectoryEntry ResolveRootDirectoryAsTreeAD(string path, bool includeParents, bool includeChildren, bool refresh,
            ATADAccessTypes accessType, string binding, string username, string password);

        string[] GetPathHierarchy(string pathType, string path, ATADAccessTypes accessType, string binding, string username, string password);

        string[] CheckSearchQueryAD(string serverBase, string serverFilter, bool recursive, string username, string password);

        string[] CheckSecurityGroupAD(string securityGroup, string username, string password);

        string ResolvePathAD(string path);

        string CheckAccessAD(string path, ATADAccessTypes accessType, string binding, string username, string password);

        bool CheckReadPermissions(string path);

        bool CheckReadPermissionsAD(string folderPath, ATADAccessTypes accessType, string binding, string username, string password);

        byte[] GetServerFile(string path);

        /// <summary>
        /// Returned so the client can join and split the server paths it passes to the file system
        /// calls.
        /// </summary>
        char GetDirectorySeparatorChar();

        #endregion
    }
}

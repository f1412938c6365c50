/*
 * Connects the configuration UI to the base layer's connector service for directory connectors of
 * type "AD" and "TXT". CreateConnectorParam builds a CFGConnectorParam for a new or stored
 * connector: schedule tables, config groups, and dial parameter and PBX pick lists. For a stored
 * connector, ApplyDCConfigShuttleProperties then decodes the shuttle's mapping flags and
 * positional AnonymousConfigString slots into it. Update runs the reverse path, encoding the
 * edited param into a shuttle and inserting or updating it. CreateConnectorResources refills the
 * static m_resources table that GetResource reads, and slot positions come from
 * ConnectorDefinesAD/TXT, which both directions must agree on.
 */
#region ***   using ***

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.DirectoryConnector;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.DirectoryConnectorAD;
using CALBEREL.Atlas.DirectoryConnectorTXT;
using CALBEREL.Atlas.AD;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Net;

#endregion

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    using Branch = CALBEREL.Atlas.Config.Base.Branch;
    /// <summary>
    /// Holds no state apart from m_resources; every other member calls the base layer's connector
    /// service afresh, so results reflect the current server-side configuration.
    /// </summary>
    public static class ConnectorService
    {
        /// <summary>
        /// Maps a connector Guid string to the ATVisualResource built for it.
        /// CreateConnectorResources clears and refills it, and GetResource only reads it, so
        /// lookups see just the connectors from the last refill.
        /// </summary>
        public static System.Collections.Hashtable m_resources;

        /// <summary>
        /// Creates the table once, so GetResource returns null instead of failing when it is called
        /// before any refill.
        /// </summary>
        static ConnectorService ()
        {
            m_resources = new System.Collections.Hashtable();
        }

        #region ***   public access   ***

        /// <summary>
        /// indicates  whether ``connector config`` methods are available on connector service / server
        /// </summary>
        public static bool MayReadConnectorConfig
        {
            get
            {
                // True exactly when the base layer exposes a connector service object. Unlike
                // ModuleIsAvailable, an exception thrown by that getter is not caught here and
                // reaches the caller.
                if (CALBEREL.Atlas.Config.Base.Connector.ConnectorService != null)
                    return true;

                return false;
            }
        }

        #endregion

        #region ***   private access   ***

        /// <summary>
        /// Decodes a stored connector's shuttle into param, and is the inverse of the encoding done
        /// in Update. Values come from two places: flag bits on named DCMappingElement entries of
        /// the User and Line resource sets, and string slots of AnonymousConfigString at
        /// type-specific positions. Every slot read is guarded by a Count check, so a short list
        /// leaves the local default in place. param must already carry the Guid and ConnectorType
        /// of a stored connector.
        /// </summary>
        private static void ApplyDCConfigShuttleProperties (CFGConnectorParam param)
        {
            // Reads the persisted shuttle by Guid; CreateConnectorParam calls this method only
            // when the Guid is not empty.
            DCConfigShuttle dcConfigShuttle = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.ReadConnectorConfigShuttle(param.Guid);

            // int.MaxValue marks a slot that this connector type does not have. Because no list
            // Count can exceed int.MaxValue, every guarded read of such a slot is skipped and the
            // default is kept.
            int idxCheckbox_AssignMultipleLines = int.MaxValue,
                idxCheckbox_ConfigureLineAssociation = int.MaxValue,
                idxCheckbox_DefaultAccountName = int.MaxValue,
                idxCheckbox_DefaultPassword = int.MaxValue,
                idxCheckbox_DeleteLinesWhenObsolete = int.MaxValue,
                idxCheckbox_DPSelected = int.MaxValue,
                idxCheckbox_KeepUserInOU = int.MaxValue,
                idxCheckbox_LineGenerationFlagsCheckBox = int.MaxValue,
                idxCheckbox_LineGenerationFlagsExt = int.MaxValue,
                idxCheckbox_LineGenerationFlags = int.MaxValue,
                idxCheckbox_PBXSelected = int.MaxValue,
                idxCheckbox_RandomPassword = int.MaxValue;

            // The TXT case leaves AssignMultipleLines and DefaultAccountName at int.MaxValue, so
            // for TXT those two values always fall back to their defaults. Any other type string
            // leaves every slot unset.
            switch (param.ConnectorType)
            {
                case "AD":

                    idxCheckbox_AssignMultipleLines = ConnectorDefinesAD.ConfigIndexAD.AssignMultipleLines;
                    idxCheckbox_ConfigureLineAssociation = ConnectorDefinesAD.ConfigIndexAD.ConfigureLineAssociation;
                    idxCheckbox_DefaultAccountName = ConnectorDefinesAD.ConfigIndexAD.DefaultAccountName;
                    idxCheckbox_DefaultPassword = ConnectorDefinesAD.ConfigIndexAD.DefaultPassword;
                    idxCheckbox_DeleteLinesWhenObsolete = ConnectorDefinesAD.ConfigIndexAD.DeleteLinesWhenObsolete;
                    idxCheckbox_DPSelected = ConnectorDefinesAD.ConfigIndexAD.DPSelected;
                    idxCheckbox_KeepUserInOU = ConnectorDefinesAD.ConfigIndexAD.KeepUserInOU;
                    idxCheckbox_LineGenerationFlagsCheckBox = ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlagsCheckBox;
                    idxCheckbox_LineGenerationFlagsExt = ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlagsExt;
                    idxCheckbox_LineGenerationFlags = ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlags;
                    idxCheckbox_PBXSelected = ConnectorDefinesAD.ConfigIndexAD.PBXSelected;
                    idxCheckbox_RandomPassword = ConnectorDefinesAD.ConfigIndexAD.RandomPassword;

                    break;

                case "TXT":

                    idxCheckbox_ConfigureLineAssociation = ConnectorDefinesTXT.ConfigIndexTXT.ConfigureLineAssociation;
                    idxCheckbox_DefaultPassword = ConnectorDefinesTXT.ConfigIndexTXT.DefaultPassword;
                    idxCheckbox_DeleteLinesWhenObsolete = ConnectorDefinesTXT.ConfigIndexTXT.DeleteLinesWhenObsolete;
                    idxCheckbox_DPSelected = ConnectorDefinesTXT.ConfigIndexTXT.DPSelected;
                    idxCheckbox_KeepUserInOU = ConnectorDefinesTXT.ConfigIndexTXT.KeepUserInOU;
                    idxCheckbox_LineGenerationFlagsCheckBox = ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlagsCheckBox;
                    idxCheckbox_LineGenerationFlagsExt = ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlagsExt;
                    idxCheckbox_LineGenerationFlags = ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlags;
                    idxCheckbox_PBXSelected = ConnectorDefinesTXT.ConfigIndexTXT.PBXSelected;
                    idxCheckbox_RandomPassword = ConnectorDefinesTXT.ConfigIndexTXT.RandomPassword;

                    break;
            }

            #region ***   config group selection   ***

            // Finds the first resource set of type User, or null. When it is null, each section
            // below that reads user mappings is skipped.
            DCResourceTypes resourcesUsers = dcConfigShuttle.Resources.Cast<DCResourceTypes>()
                .FirstOrDefault (r => r.Type == DCResource.DCResourceType.User);

            if (resourcesUsers != null)
            {
                // Update stores the chosen config group Guid as the Default of the
                // "OEContainerGuid" mapping; this reads it back.
                DCMappingElement resourceAttribute = resourcesUsers.Mappings["OEContainerGuid"];

                if (resourceAttribute != null)
                    param.Destination.ConfigGroupGuid = resourceAttribute.Default;
            }

            #endregion

            #region ***   login: account name, password   ***

            bool isRandomPassword = false;

            if (resourcesUsers != null)
            {
                DCMappingElement resourceAttributeLoginName = resourcesUsers.Mappings["AccountName"],
                    resourceAttributeXmppAddress = resourcesUsers.Mappings["XmppAddress"],
                    resourceAttributeLoginPassword = resourcesUsers.Mappings["Password"];

                if (resourceAttributeLoginName != null)
                {
                    // SetOverwrite on the "AccountName" mapping means login is allowed, and
                    // SetIgnore means login for new users only. Update sets and clears exactly
                    // these bits.
                    param.Account.AllowXServerLogin = (resourceAttributeLoginName.Flags & DCResource.DCResourceFlags.SetOverwrite) == DCResource.DCResourceFlags.SetOverwrite;
                    param.Account.AllowXServerLoginForNewUsersOnly = (resourceAttributeLoginName.Flags & DCResource.DCResourceFlags.SetIgnore) == DCResource.DCResourceFlags.SetIgnore;
                }
                if (resourceAttributeXmppAddress != null)
                {
                    // Renaming is allowed when the "XmppAddress" mapping lacks SetIgnore. Update
                    // clears that bit only when both login and renaming are allowed.
                    param.Account.AllowRenameUser = !((resourceAttributeXmppAddress.Flags & DCResource.DCResourceFlags.SetIgnore) == DCResource.DCResourceFlags.SetIgnore);
                }
                if (resourceAttributeLoginPassword != null)
                {
                    // The SetIsSet bit on "Password" marks a random password; the RandomPassword
                    // slot is ORed in further down, so either source alone is enough.
                    isRandomPassword = (resourceAttributeLoginPassword.Flags & DCResource.DCResourceFlags.SetIsSet) == DCResource.DCResourceFlags.SetIsSet;
                }
            }

            #endregion

            #region ***   consider creation / association mode for telephony and telephone lines   ***

            bool createLinesFromSelection = false;
            // A null slot parses as "False". bool.TryParse assigns false on failure, so any
            // unparsable text also yields false.
            if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_ConfigureLineAssociation)
                bool.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_ConfigureLineAssociation] ?? bool.FalseString, out createLinesFromSelection);

            // A true slot means association by extension. Only in that mode are the stored PBX
            // auto-config flags loaded into the param.
            if (createLinesFromSelection)
            {
                ATTPBXAutoConfig flags = 0;
                int flagsExt = 0;

                // Enum.TryParse accepts both member names and numeric strings, and Update writes
                // the numeric form, for example "6". A null slot falls back to the name of the
                // enum's zero value.
                if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_LineGenerationFlagsCheckBox)
                    Enum.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlagsCheckBox] ?? Enum.GetName(typeof(ATTPBXAutoConfig), default(ATTPBXAutoConfig)), out flags);
                if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_LineGenerationFlagsExt)
                    int.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlagsExt] ?? "0", out flagsExt);

                param.Options.CreateLinesMode = CFGConnectorParam_Options.CreateLinesModes.AssociationByExtension;
                param.OptionsLineCreation.PBXAutoConfig = flags;
                param.OptionsLineCreation.PBXAutoConfigExt = flagsExt;
            }
            else
            {
                // Creation of new lines is the default. It becomes association by number below
                // when the Line set's "PhoneNumber" mapping carries SetAssociateOnly.
                param.Options.CreateLinesMode = CFGConnectorParam_Options.CreateLinesModes.CreationOfNewLines;

                var resourceTypesLines = dcConfigShuttle.Resources.Cast<DCResourceTypes>().FirstOrDefault(r => r.Type == DCResource.DCResourceType.Line);

                if (resourceTypesLines != null)
                {
                    var resourceAttr = resourceTypesLines.Mappings["PhoneNumber"];

                    if (resourceAttr != null)
                    {
                        if ((resourceAttr.Flags & DCResource.DCResourceFlags.SetAssociateOnly) == DCResource.DCResourceFlags.SetAssociateOnly)
                            param.Options.CreateLinesMode = CFGConnectorParam_Options.CreateLinesModes.AssociationByNumber;
                    }
                }
            }

            if (resourcesUsers != null)
            {
                var resourceAttr = resourcesUsers.Mappings["TelephoneNumber"];

                if (resourceAttr != null)
                {
                    // Same bit pattern as the login mapping: SetOverwrite means assign lines, and
                    // SetIgnore means assign them to new users only.
                    param.Options.AssignLines = (resourceAttr.Flags & DCResource.DCResourceFlags.SetOverwrite) == DCResource.DCResourceFlags.SetOverwrite;
                    param.Options.AssignLinesForNewUsersOnly = (resourceAttr.Flags & DCResource.DCResourceFlags.SetIgnore) == DCResource.DCResourceFlags.SetIgnore;
                }
            }

            // CreateLines mirrors the User bit of CreationFlags. Update always adds the Phone bit,
            // so that bit carries no option here.
            param.Options.CreateLines = (dcConfigShuttle.CreationFlags & DCResource.DCCreationFlags.User) == DCResource.DCCreationFlags.User;

            #endregion

            #region ***   consider login name type and login password   ***

            bool setRandomPassword = false;
            // The slot and the SetIsSet flag are ORed, so random password wins if either says so.
            if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_RandomPassword)
                bool.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_RandomPassword] ?? bool.FalseString, out setRandomPassword);

            isRandomPassword |= setRandomPassword;

            // Only a slot text exactly equal to the name WindowsPrincipalName selects that type. A
            // missing slot, which is always the case for TXT, or any other text gives
            // DirectoryViaXmppAddress.
            param.Account.LoginAccountNameType = dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_DefaultAccountName ?
                (
                    dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultAccountName] == Enum.GetName(typeof(CFGConnectorParam_Account.LoginAccountNameTypes), CFGConnectorParam_Account.LoginAccountNameTypes.WindowsPrincipalName) ? CFGConnectorParam_Account.LoginAccountNameTypes.WindowsPrincipalName : CFGConnectorParam_Account.LoginAccountNameTypes.DirectoryViaXmppAddress
                )
                : CFGConnectorParam_Account.LoginAccountNameTypes.DirectoryViaXmppAddress;

            // The slot holds either a marker or the typed password. Random password always gives
            // an empty string. The enum name of Empty, or the text "AccountName", also gives an
            // empty string. Any other text is taken as the literal password, and a missing slot
            // gives an empty string.
            param.Account.LoginPassword = isRandomPassword ? string.Empty :
                (
                    dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_DefaultPassword ?
                        (
                            dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultPassword] == Enum.GetName(typeof(CFGConnectorParam_Account.LoginPasswordTypes), CFGConnectorParam_Account.LoginPasswordTypes.Empty) ? string.Empty : (
                                dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultPassword] == "AccountName" ? string.Empty : dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultPassword]
                            )
                        )
                    : string.Empty
                );

            // Same decision table as the password text: random password gives RandomPassword, the
            // Empty name gives Empty, "AccountName" gives AccountName, and anything else,
            // including a missing slot, gives TypeIn.
            param.Account.LoginPasswordType = isRandomPassword ? CFGConnectorParam_Account.LoginPasswordTypes.RandomPassword :
                (
                    dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_DefaultPassword ?
                        (
                            dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultPassword] == Enum.GetName(typeof(CFGConnectorParam_Account.LoginPasswordTypes), CFGConnectorParam_Account.LoginPasswordTypes.Empty) ? CFGConnectorParam_Account.LoginPasswordTypes.Empty
                            :
                                (dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultPassword] == "AccountName" ? CFGConnectorParam_Account.LoginPasswordTypes.AccountName : CFGConnectorParam_Account.LoginPasswordTypes.TypeIn)
                        )
                    : CFGConnectorParam_Account.LoginPasswordTypes.TypeIn
                );

            #endregion

            #region ***   getter from generation flags   ***

            // The KeepUserInOU slot carries MoveUsers, because Update writes MoveUsers to that
            // same slot. Each flag stays false when its slot is missing, null or unparsable.
            bool assignMultipleLines = false, deleteLines = false, moveUsers = false;

            if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_AssignMultipleLines)
                bool.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_AssignMultipleLines] ?? bool.FalseString, out assignMultipleLines);
            if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_DeleteLinesWhenObsolete)
                bool.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_DeleteLinesWhenObsolete] ?? bool.FalseString, out deleteLines);
            if (dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_KeepUserInOU)
                bool.TryParse(dcConfigShuttle.AnonymousConfigString[idxCheckbox_KeepUserInOU] ?? bool.FalseString, out moveUsers);

            param.Options.AssignMultipleLines = assignMultipleLines;
            param.Options.DeleteLines = deleteLines;
            param.Options.MoveUsers = moveUsers;

            #endregion

            #region ***   restore dial parameter selection   ***

            // Both slots hold comma-joined item Values written by Update in their saved order. A
            // missing slot becomes an empty string, and the restore below is then skipped.
            string dialParamString = dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_DPSelected ? dcConfigShuttle.AnonymousConfigString[idxCheckbox_DPSelected] : string.Empty;
            string pbxString = dcConfigShuttle.AnonymousConfigString.Count > idxCheckbox_PBXSelected ? dcConfigShuttle.AnonymousConfigString[idxCheckbox_PBXSelected] : string.Empty;

            if (!string.IsNullOrWhiteSpace(dialParamString))
            {
                // Each stored Value is matched case-insensitively against the pick list built by
                // CreateDialParams. Values with no matching item are silently dropped.
                string[] values = dialParamString.Split(',');

                for (int index = 0; index < values.Length; index++)
                {
                    ATVisualListItem item = null;

                    if ((item = param.OptionsLineCreation.DialParams.FirstOrDefault(delegate(ATVisualListItem i)
                                {
                                    return i.Value.Equals(values[index], StringComparison.InvariantCultureIgnoreCase);
                                })) != null)
                    {
                        item.Selected = true;
                        // The tag records the saved position padded to ten digits, so position 2
                        // becomes "0000000002". Ordinal sorting of the tags then matches numeric
                        // order, and these tags sort before the "2147483647" tag that unselected
                        // items carry.
                        item.Tag = string.Format("{0:0000000000}", index);
                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(pbxString))
            {
                // Same restore for the PBX pick list built by CreatePBX, with the same ten-digit
                // position tags.
                string[] values = pbxString.Split(',');

                for (int index = 0; index < values.Length; index++)
                {
                    ATVisualListItem item = null;

                    if ((item = param.OptionsLineCreation.PBX.FirstOrDefault(delegate (ATVisualListItem i)
                    {
                        return i.Value.Equals(values[index], StringComparison.InvariantCultureIgnoreCase);
                    })) != null)
                    {
                        item.Selected = true;
                        item.Tag = string.Format("{0:0000000000}", index);
                    }
                }
            }

            #endregion

            // Only the type-specific slots are read from here on, using the AD or TXT index
            // constants directly instead of the sentinel locals.
            switch (param.ConnectorType)
            {
                case "AD":

                    #region ***   ADAccess   ***

                    // The true default survives only when the slot lies beyond the end of the
                    // list. A null slot parses "False", and TryParse assigns false on any failure.
                    // Update stores the negation of ATADServices.IsDomainBinding here.
                    bool bindToServer = true;

                    if (dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.BindToServer)
                        bool.TryParse(dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.BindToServer] ?? bool.FalseString, out bindToServer);

                    // A missing or null catalog slot is treated as "LDAP:". GetCatalogToUse writes
                    // an empty string for paths that start with neither prefix, and that also ends
                    // in the default branch below.
                    string catalogToUse = (dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.CatalogToUse ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.CatalogToUse] : null) ?? "LDAP:";

                    string connectorTypAD = catalogToUse.Trim();

                    string connectorServerName = (dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.ServerName ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerName] : null) ?? string.Empty;

                    // The server name is trimmed, and a missing slot becomes an empty string, so
                    // the emptiness test for "GC:" is reliable.
                    connectorServerName = connectorServerName.Trim();


                    int connectorServerPort = 0;

                    // An empty or unparsable port parses to 0. Update writes an empty string when
                    // the binding has no positive port, so 0 means no port.
                    if (dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.ServerPort)
                        int.TryParse(dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerPort] ?? "0", out connectorServerPort);

                    // Upper-casing makes "gc:" match. Every other catalog value, including "LDAP:"
                    // and an empty string, takes the default branch.
                    switch (connectorTypAD.ToUpper())
                    {
                        case "GC:":

                            // A global catalog without a server name maps to the local domain with
                            // no binding string.
                            if (String.IsNullOrEmpty(connectorServerName))
                            {
                                param.ADAccess.AccessType = ATADAccessTypes.LocalDomain;
                                param.ADAccess.Binding = null;
                            }
                            else
                            {
                                param.ADAccess.AccessType = ATADAccessTypes.GlobalCatalogRemote;

                                // Port 0 gives the bare server name. For example, server "dc01"
                                // with port 1234 gives the binding "dc01:1234".
                                if (connectorServerPort.Equals(0))
                                    param.ADAccess.Binding = connectorServerName;
                                else
                                    param.ADAccess.Binding = connectorServerName + ":" + connectorServerPort;
                            }

                            break;

                        default:

                            // A server binding keeps the remote domain type and the same
                            // name-plus-optional-port binding as the global catalog case.
                            if (bindToServer)
                            {
                                param.ADAccess.AccessType = ATADAccessTypes.DomainRemote;

                                if (connectorServerPort.Equals(0))
                                    param.ADAccess.Binding = connectorServerName;
                                else
                                    param.ADAccess.Binding = connectorServerName + ":" + connectorServerPort;
                            }
                            else
                            {
                                // Without a server binding, the stored server name is compared
                                // case-insensitively with this machine's domain name. A match
                                // gives DomainLocal with that domain as the binding; otherwise
                                // DomainLocalRemote binds to the stored name without a port.
                                string domainName = ATIPServices.DomainName;

                                if (domainName.Equals(connectorServerName, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    param.ADAccess.AccessType = ATADAccessTypes.DomainLocal;
                                    param.ADAccess.Binding = domainName;
                                }
                                else
                                {
                                    param.ADAccess.AccessType = ATADAccessTypes.DomainLocalRemote;
                                    param.ADAccess.Binding = connectorServerName;
                                }
                            }

                            break;
                    }

                    // The AD credentials are copied verbatim and become null when their slots are
                    // missing.
                    param.ADAccess.Password = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.Password ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.Password] : null;
                    param.ADAccess.Username = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.UserName ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.UserName] : null;

                    #endregion

                    #region ***   AD, terminal and directory selection   ***

                    // A non-empty security group selects group mode, in which the search base,
                    // filter and recursion slots are not read at all. Update blanks those slots in
                    // group mode.
                    param.AD.SecurityGroup = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.SecurityGroup ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.SecurityGroup] : null;

                    if (string.IsNullOrEmpty(param.AD.SecurityGroup))
                    {
                        bool dcs_recursive = true;

                        // A null slot parses "True", so recursion is on by default. An unparsable
                        // value still yields false, because TryParse assigns false on failure.
                        if (dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.Recursive)
                            bool.TryParse(dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.Recursive] ?? bool.TrueString, out dcs_recursive);

                        param.AD.Recursive = dcs_recursive;
                        param.AD.ServerBase = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.ServerBase ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerBase] : null;
                        param.AD.ServerFilter = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesAD.ConfigIndexAD.ServerFilter ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerFilter] : null;

                        // Update fills an empty description with the search base, or with the
                        // group in group mode. Clearing it here when it equals that value shows
                        // the user an empty description again.
                        if (param.Description.Equals(param.AD.ServerBase))
                            param.Description = string.Empty;
                    }
                    else
                    {
                        if (param.Description.Equals(param.AD.SecurityGroup))
                            param.Description = string.Empty;
                    }
                    
                    #endregion

                    #region ***   Windows logon fields   ***

                    if (resourcesUsers != null)
                    {
                        // For AD, Windows logon is controlled by the "WindowsAccountSID" mapping,
                        // using the same SetOverwrite and SetIgnore pattern as the login name.
                        DCMappingElement resourceAttributeWindowsLogonSID = resourcesUsers.Mappings["WindowsAccountSID"];

                        if (resourceAttributeWindowsLogonSID != null)
                        {
                            param.Account.AllowWindowsLogin = (resourceAttributeWindowsLogonSID.Flags & DCResource.DCResourceFlags.SetOverwrite) == DCResource.DCResourceFlags.SetOverwrite;
                            param.Account.AllowWindowsLoginForNewUsersOnly = (resourceAttributeWindowsLogonSID.Flags & DCResource.DCResourceFlags.SetIgnore) == DCResource.DCResourceFlags.SetIgnore;

                        }
                    }

                    #endregion

                    break;

                case "TXT":

                    #region ***   TXT  ***

                    // The delimiter and file path come straight from their slots, and a missing
                    // slot gives an empty string. The description is cleared when it equals the
                    // path, matching the default Update applies.
                    param.File.Delimiter = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesTXT.ConfigIndexTXT.Separator ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesTXT.ConfigIndexTXT.Separator] : string.Empty;
                    param.File.Path = dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesTXT.ConfigIndexTXT.TXTFileName ? dcConfigShuttle.AnonymousConfigString[ConnectorDefinesTXT.ConfigIndexTXT.TXTFileName] : string.Empty;

                    if (param.Description.Equals(param.File.Path))
                        param.Description = string.Empty;

                    #endregion

                    #region ***   Windows logon fields   ***

                    if (resourcesUsers != null)
                    {
                        // TXT uses the "WindowsAccountName" mapping in place of the AD SID
                        // mapping, with the same flag meanings.
                        DCMappingElement resourceAttributeWindowsLogonName = resourcesUsers.Mappings["WindowsAccountName"];

                        if (resourceAttributeWindowsLogonName != null)
                        {
                            param.Account.AllowWindowsLogin = (resourceAttributeWindowsLogonName.Flags & DCResource.DCResourceFlags.SetOverwrite) == DCResource.DCResourceFlags.SetOverwrite;
                            param.Account.AllowWindowsLoginForNewUsersOnly = (resourceAttributeWindowsLogonName.Flags & DCResource.DCResourceFlags.SetIgnore) == DCResource.DCResourceFlags.SetIgnore;

                        }
                    }

                    #endregion

                    #region ***   only change exisiting attributes   ***

                    bool changeExistingAttributes = false;
                    // Update may grow the list to reach this slot. Shuttles saved before that
                    // growth lack it, and then the option reads as false.
                    if (dcConfigShuttle.AnonymousConfigString.Count > ConnectorDefinesTXT.ConfigIndexTXT.OnlyChangeExistingAttributes)
                        bool.TryParse(dcConfigShuttle.AnonymousConfigString[ConnectorDefinesTXT.ConfigIndexTXT.OnlyChangeExistingAttributes] ?? bool.FalseString, out changeExistingAttributes);
                    param.Options.OnlyChangeExistingAttributes = changeExistingAttributes;

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// lagText receives the NameOfLag of the fresh default list at the index of the connector's
        /// first active lag. It stays empty when none is active or the index lies past the default
        /// list. The connector's day activity is copied by index onto dcTimeProperties, which the
        /// caller then shows.
        /// </summary>
        private static void ApplyDCTimeProperties (IConnectorConfigSerial connector, DCTimeProperties dcTimeProperties, ref string lagText)
        {
            lagText = string.Empty;

            for (int i = 0; i < connector.TimeProperties.LagListSerial.Count; i++)
            {
                if (connector.TimeProperties.LagListSerial[i].Active)
                {
                    // The names come from the default list, not from the connector's own list, so
                    // the two lists must line up by index. An index past the default list stops
                    // without a name.
                    if (dcTimeProperties.LagListSerial.Count <= i)
                        break;

                    lagText = dcTimeProperties.LagListSerial[i].NameOfLag;
                    break;
                }
            }
            // Days beyond the shorter of the two lists are left untouched.
            for (int i = 0; i < connector.TimeProperties.DaysOfWeek.Count; i++)
            {
                if (dcTimeProperties.DaysOfWeek.Count > i)
                    dcTimeProperties.DaysOfWeek[i].Active = connector.TimeProperties.DaysOfWeek[i].Active;
            }
        }

        /// <summary>
        /// Parses an hour:minute text such as "7:5" or "07:05" into today's date at 07:05, using
        /// the current UI culture. Null or blank input returns DateTime.MinValue, and ConvertToTime
        /// turns that back into an empty string. Any other format throws a FormatException carrying
        /// the text, which Update replaces with a localized message.
        /// </summary>
        private static DateTime ConvertToDateTime (string a_time)
        {
            DateTime dt = DateTime.MinValue;

            if ((a_time != null) && ((a_time = a_time.Trim()).Length > 0))
            {
                if (!DateTime.TryParseExact (a_time, new string[] { "H:m", "H:mm", "HH:m", "HH:mm" }, CultureInfo.CurrentUICulture, DateTimeStyles.AssumeLocal, out dt))
                    throw new FormatException(a_time);
            }
            return dt;
        }

        /// <summary>
        /// Formats the time of day as "H:mm", so 07:05 becomes "7:05". MinValue stands for no time
        /// and becomes an empty string, which keeps the round trip with ConvertToDateTime.
        /// </summary>
        private static string ConvertToTime (DateTime a_dt)
        {
            if (a_dt.Equals (DateTime.MinValue))
                return string.Empty;

            // Only hour, minute and second are kept on today's date. The format then drops the
            // seconds.
            DateTime dt = new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, a_dt.Hour, a_dt.Minute, a_dt.Second, DateTimeKind.Unspecified);

            return (dt.ToString ("H:mm"));
        }

        /// <summary>
        /// Builds a one-table DataSet with one row per day, in list order. IntValue holds the
        /// 0-based position, which SetActivationAtDaysOfWeek relies on when it copies Selected back
        /// by row index.
        /// </summary>
        private static DataSet CreateActivationAtDaysOfWeek (DCDaysOfWeek a_daysOfWeek)
        {
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable("ActivationAtDaysOfWeek");

            dataTable.Columns.Add (new DataColumn("Text", typeof(string)));
            dataTable.Columns.Add (new DataColumn("Selected", typeof(bool)));
            dataTable.Columns.Add (new DataColumn("IntValue", typeof(int)));

            dataSet.Tables.Add (dataTable);

            int counter = 0;

            foreach (ConnectorScheduleDay scheduleDay in a_daysOfWeek)
            {
                DataRow row = dataSet.Tables[0].NewRow();
                row ["Text"] = scheduleDay.NameOfDay;
                row ["Selected"] = scheduleDay.Active;
                row["IntValue"] = counter;
                dataSet.Tables[0].Rows.Add (row);
                counter++;
            }
            // Marks every row as Unchanged, so the table starts without pending changes.
            dataSet.AcceptChanges();

            return (dataSet);
        }

        /// <summary>
        /// Builds the interval table with one row per lag. IntValue is declared but not filled
        /// here.
        /// </summary>
        private static DataSet CreateActivationIntervals (DCLagListSerial a_lagList, string lagText = "")
        {
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable ("ActivationIntervals");

            dataTable.Columns.Add (new DataColumn ("Text", typeof (string)));
            dataTable.Columns.Add (new DataColumn ("Selected", typeof (bool)));
            dataTable.Columns.Add(new DataColumn("IntValue", typeof(int)));

            dataSet.Tables.Add (dataTable);

            foreach (DCLagSerial listItem in a_lagList)
            {
                DataRow row = dataSet.Tables [0].NewRow();
                row ["Text"] = listItem.NameOfLag;
                // With no lagText, the row takes the item's own Active flag. Otherwise only the
                // row whose name equals lagText (case-sensitive) is selected.
                row["Selected"] = lagText == ""? listItem.Active : listItem.NameOfLag.Equals(lagText);
                dataSet.Tables[0].Rows.Add(row);
            }
            dataSet.AcceptChanges();
            return (dataSet);
        }

        /// <summary>
        /// Builds a two-level tree table. Each branch gets a row keyed by its default config group
        /// Guid, with IsBranch set and no parent. Every other config group of that branch becomes a
        /// child row whose ParentID is that key. Each row also carries a localized password
        /// complexity label and its numeric level.
        /// </summary>
        private static DataSet CreateConfigGroups ()
        {
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable ("ConfigGroups");

            dataTable.Columns.Add (new DataColumn ("ID", typeof (string)));
            dataTable.Columns.Add (new DataColumn ("ParentID", typeof (string)));
            dataTable.Columns.Add (new DataColumn ("Selected", typeof (bool)));
            dataTable.Columns.Add (new DataColumn ("Text", typeof (string)));
            dataTable.Columns.Add (new DataColumn ("IsBranch", typeof (bool)));
            dataTable.Columns.Add (new DataColumn("PasswordComplexity", typeof (string)));
            dataTable.Columns.Add (new DataColumn("PasswordComplexityLevel", typeof (int)));

            // The primary key on ID is what lets Rows.Find locate a branch row further down by the
            // default group Guid.
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns [0] };

            dataSet.Tables.Add (dataTable);

            ATUserPasswordComplexity complexityOfPwd = default(ATUserPasswordComplexity);

            // Branches are listed by name, and each branch's own config groups are ordered by name
            // below it.
            foreach (ATBranch branch in Branch.Branches.OrderBy(b => b.Name))
            {
                complexityOfPwd = CALBEREL.Atlas.Config.Base.User.UserManager.GetRequiredPasswordComplexity(branch.GuidConfigGroupDefault);

                // The branch row starts with Text null; it is filled in once the branch's default
                // config group turns up in the query below. The complexity label is read by
                // reflection from the static ResX property named "Ids_PasswordComplexityLevel"
                // plus the enum member name, matched case-insensitively.
                dataTable.Rows.Add (
                    new object[]
                    {
                        branch.GuidConfigGroupDefault.ToString(),
                        null,
                        false,
                        null,
                        true,
                        typeof (ResX).GetProperty("Ids_PasswordComplexityLevel" + Enum.GetName(typeof(ATUserPasswordComplexity), complexityOfPwd), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase).GetValue(null),
                        (int)complexityOfPwd
                    }
                );

                foreach (ATConfigGroup configGroup in Branch.BranchManager.ConfigGroupQueryAll (branch.ObjectGuid, true, false, true).OrderBy(c => c.Name))
                {
                    // The default config group is not added as a row of its own; its name and user
                    // count become the Text of the branch row. A count of exactly 1 uses the
                    // singular resource, and any other count uses the plural one.
                    if (branch.GuidConfigGroupDefault.Equals(configGroup.ObjectGuid))
                        dataTable.Rows.Find (branch.GuidConfigGroupDefault.ToString()) ["Text"] = configGroup.UserCount.Equals (1) ? ResX.Ids_BranchConfigGroup_User (branch.Name) : ResX.Ids_BranchConfigGroup_Users (branch.Name, configGroup.UserCount);
                    else
                    {
                        complexityOfPwd = CALBEREL.Atlas.Config.Base.User.UserManager.GetRequiredPasswordComplexity(configGroup.ObjectGuid);

                        // Each other config group becomes a child row with IsBranch false, and its
                        // complexity is looked up for that group's own Guid.
                        dataTable.Rows.Add (
                            new object[]
                            {
                                configGroup.ObjectGuid.ToString(),
                                branch.GuidConfigGroupDefault.ToString(),
                                false,
                                configGroup.UserCount.Equals (1) ? ResX.Ids_BranchConfigGroup_User (configGroup.Name) : ResX.Ids_BranchConfigGroup_Users (configGroup.Name, configGroup.UserCount),
                                false,
                                typeof (ResX).GetProperty("Ids_PasswordComplexityLevel" + Enum.GetName(typeof(ATUserPasswordComplexity), complexityOfPwd), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase).GetValue(null),
                                (int)complexityOfPwd
                            }
                        );
                    }
                }
            }
            return (dataSet);
        }

        /// <summary>
        /// Builds the editing parameter for a connector. An empty Guid yields a blank parameter for
        /// a new connector, seeded from the first template entry. A stored Guid yields the saved
        /// values, decoded by ApplyDCConfigShuttleProperties. Both paths then attach the same
        /// labels, and only the stored path registers a change listener.
        /// </summary>
        public static CFGConnectorParam CreateConnectorParam (ATGuid a_connectorGuid)
        {
            DCConfigCollection dcm_connectorList = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.GetConnectorlist (false);

            Hashtable connectorTypes = new Hashtable();
            IConnectorConfigSerial configConnector = null;

            foreach (IConnectorConfigSerial connectorConfig in dcm_connectorList)
            {
                // Entries with an empty Guid are treated as one template per connector type; the
                // first one becomes the source of defaults for a new connector. Later entries of
                // the same type are skipped.
                if (connectorConfig.Guid.IsEmptyGuid)
                    if (!connectorTypes.ContainsKey (connectorConfig.Typ))
                    {
                        if (configConnector == null)
                            configConnector = connectorConfig;

                        connectorTypes.Add (connectorConfig.Typ, connectorConfig.DisplayNameTyp);
                    }
            }

            // Without any template entry there is nothing to create a connector from, so the call
            // fails with a localized message.
            if (connectorTypes.Count.Equals (0))
                throw new Exception (ResX.Ids_NoConnectorTypesAvailable);

            DCTimeProperties dcs_dcTimeProperties = new DCTimeProperties();
            string str_lagInterval = string.Empty;

            CFGConnectorParam param = null;

            // A new connector gets an empty name, description and type, and an empty interval. The
            // lag name computed by ApplyDCTimeProperties is not used here, so interval selection
            // falls back to the default Active flags.
            if (a_connectorGuid.IsEmptyGuid)
            {
                ApplyDCTimeProperties (configConnector, dcs_dcTimeProperties, ref str_lagInterval);

                param = new CFGConnectorParam (
                        a_connectorGuid,
                        String.Empty,
                        String.Empty,
                        String.Empty,
                        CreateActivationAtDaysOfWeek (dcs_dcTimeProperties.DaysOfWeek),
                        ConvertToTime (configConnector.TimeProperties.Starttime),
                        ConvertToTime (configConnector.TimeProperties.Endtime),
                        string.Empty,
                        CreateActivationIntervals(dcs_dcTimeProperties.LagListSerial, ""),
                        CreateConfigGroups (),
                        CreateDialParams(),
                        CreatePBX (),
                        configConnector.Active,
                        ATIPServices.DomainName
                    );
            }
            else
            {
                // A stored connector passes its lag name both as the current interval and as the
                // selector for the interval rows.
                IConnectorConfigSerial connectorConfig = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.ReadConnectorConfig (a_connectorGuid);
                ApplyDCTimeProperties (connectorConfig, dcs_dcTimeProperties, ref str_lagInterval);

                param = new CFGConnectorParam (
                        a_connectorGuid,
                        connectorConfig.DisplayName,
                        connectorConfig.Description,
                        connectorConfig.Typ,
                        CreateActivationAtDaysOfWeek (dcs_dcTimeProperties.DaysOfWeek),
                        ConvertToTime (connectorConfig.TimeProperties.Starttime),
                        ConvertToTime (connectorConfig.TimeProperties.Endtime),
                        str_lagInterval,
                        CreateActivationIntervals (dcs_dcTimeProperties.LagListSerial, str_lagInterval),
                        CreateConfigGroups (),
                        CreateDialParams(),
                        CreatePBX (),
                        connectorConfig.Active,
                        ATIPServices.DomainName
                    );

                param.ConnectorTypeDisplayName = GetConnectorTypeDisplayName(connectorConfig.Typ);

                // Runs after the constructor has filled the pick lists, because restoring the dial
                // parameter and PBX selection searches those lists.
                ApplyDCConfigShuttleProperties (param);
            }

            // Builds the UTC offset suffix from the current offset. For example, +1:00 gives ",
            // UTC+01:00", and -5:30 gives hours -5 and minutes -30, which format as ", UTC-05:30".
            int tdm_DiffUTC_H = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours,
                tdm_DiffUTC_Min = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;

            string str_DiffUTC = ", UTC" + (tdm_DiffUTC_H >= 0 ? "+" : "") + string.Format("{0:00}", tdm_DiffUTC_H) + ":" + string.Format("{0:00}", Math.Abs(tdm_DiffUTC_Min));

            // The start time label names the time zone currently in effect (daylight or standard)
            // followed by the offset, so the user knows how the entered times are interpreted.
            string str_timeRange = ResX.Ids_Connector_ActivationStartTime + " (" + (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now) ? TimeZone.CurrentTimeZone.DaylightName : TimeZone.CurrentTimeZone.StandardName) + str_DiffUTC + ")";

            // Attaches the label for each edited field. Only the Name entry passes true as its
            // third argument.
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "ActivationAtDaysOfWeek",
                            ResX.Ids_Connector_ActivationAtDaysOfWeek,
                            false
                        )
                );
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "ActivationInterval",
                            ResX.Ids_Connector_ActivationInterval,
                            false
                        )
                );
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "ActivationStartTime",
                            str_timeRange,
                            false
                        )
                );
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "ActivationEndTime",
                            ResX.Ids_Connector_ActivationEndTime,
                            false
                        )
                );
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "Active",
                            ResX.Ids_Connector_Active,
                            false
                        )
                );
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "Description",
                            ResX.Ids_Description,
                            false
                        )
                );
            param.SetParameterInfo (
                    new ATVisualParameterInfo (
                            "Name",
                            ResX.Ids_Name,
                            true
                        )
                );

            // Registered last, after the stored values have been applied; new connectors get no
            // listener.
            if (!a_connectorGuid.IsEmptyGuid)
                param.AddChangeListener();

            return param;
        }

        /// <summary>
        /// Lists the stored connectors as visual resources under the connector container and
        /// refills m_resources with the same objects, so GetResource can find them by Guid string.
        /// </summary>
        public static ATVisualTransportContainer CreateConnectorResources ()
        {
            DCConfigCollection dcm_connectorList = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.GetConnectorlist (true);

            ATVisualResourceCollection dvc_resourceCollection = new ATVisualResourceCollection();

            // Cleared before refilling, so resources of connectors deleted since the last call
            // disappear.
            m_resources.Clear();

            foreach (IConnectorConfigSerial connectorConfig in dcm_connectorList)
            {
                // Template entries with an empty Guid are not real connectors and are left out.
                if (connectorConfig.Guid != ATGuid.EmptyGuid())
                {
                    ATVisualResource resource = new ATVisualResource (
                            connectorConfig.DisplayName,
                            connectorConfig.Description,
                            ATDirectoryServices.ContainerConnectorGuid.ToString(),
                            connectorConfig.Guid.ToString(),
                            "Atlas.Connector",
                            ActionManagerConnector.Instance,
                            null
                        );

                    // Attaches the type display name, status, active flag, cycle and client name
                    // for display with the resource.
                    resource.ObjectData = new CFGConnectorData (
                            connectorConfig.DisplayNameTyp,
                            connectorConfig.Status,
                            connectorConfig.Active,
                            connectorConfig.Cycle,
                            connectorConfig.SmartClientName
                        );

                    dvc_resourceCollection.Add (resource);
                    // Hashtable.Add throws on a duplicate key, so each Guid string has to occur
                    // only once in the list.
                    m_resources.Add (connectorConfig.Guid.ToString(), resource);
                }
            }
            return (new ATVisualTransportContainer (dvc_resourceCollection));
        }

        /// <summary>
        /// Builds the dial parameter pick list, with no item selected, for
        /// ApplyDCConfigShuttleProperties to mark and Update to save.
        /// </summary>
        private static List<ATVisualListItem> CreateDialParams ()
        {
            IATTConfigManager tcm = ConfigVisTelephonyServices.GetTelephonyConfigManager();

            IATTDialParamManager dcm = tcm.DialParamManager;

            System.Collections.ArrayList dialParams = dcm.Query (ATTDialParamQueryParam.All, string.Empty);

            List<ATVisualListItem> list = new List<ATVisualListItem>();

            if (dialParams != null && dialParams.Count > 0)
            {
                // The tag formats a string, so the numeric format is ignored and every tag is
                // "2147483647". Unselected items therefore sort after the ten-digit position tags
                // given to restored selections.
                return dialParams
                    .Cast<ATTDialParamObjectSerial>()
                    .Select(d => new ATVisualListItem(d.Guid.Guid, d.Name, false) { Tag = string.Format("{0:0000000000}", Int32.MaxValue.ToString()) })
                    .ToList();
            }

            return list;
        }

        /// <summary>
        /// Builds the PBX pick list the same way as CreateDialParams, with the same "2147483647"
        /// tag on every item.
        /// </summary>
        private static List<ATVisualListItem> CreatePBX ()
        {
            IATTConfigManager tcm = ConfigVisTelephonyServices.GetTelephonyConfigManager();

            IATTPBXManager pcm = tcm.PBXManager;

            System.Collections.ArrayList pbx = pcm.Query (ATTPBXQueryParam.All, string.Empty);

            if (pbx != null && pbx.Count > 0)
            {
                // Three PBX types are filtered out and never offered for selection.
                return pbx
                    .Cast<ATTPBXObjectSerial>()
                    .Where(p => p.PBXType != ATTPBXType.OpenScape4000 && p.PBXType != ATTPBXType.OpenStage && p.PBXType != ATTPBXType.Gateway_Atlas)
                    .Select(p => new ATVisualListItem(p.Guid.Guid, p.Name, false) { Tag = string.Format("{0:0000000000}", Int32.MaxValue.ToString()) })
                    .ToList();
            }

            return new List<ATVisualListItem>();
        }
        
        private static string GetCatalogToUse (string path)
        {
            if (!String.IsNullOrEmpty (path))
            {
                if (path.IndexOf ("LDAP://", StringComparison.InvariantCultureIgnoreCase) == 0)
                    return ("LDAP:");

                else if (path.IndexOf ("GC://", StringComparison.InvariantCultureIgnoreCase) == 0)
                    return ("GC:");
            }
            return (String.Empty);
        }

        /// <summary>
        /// Looks up the static ResX property "Ids_ConnectorType_" plus the type, ignoring case, so
        /// "AD" reads Ids_ConnectorType_AD. A missing property gives an empty string.
        /// </summary>
        public static string GetConnectorTypeDisplayName (string connectorType)
        {
            string connectorTypeDisplayName = string.Empty;

            System.Reflection.PropertyInfo prpl_connectorType = null;

            if ((prpl_connectorType = typeof (ResX).GetProperty ("Ids_ConnectorType_" + connectorType, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase)) != null)
                connectorTypeDisplayName = (string) prpl_connectorType.GetValue (null);

            return connectorTypeDisplayName;
        }

        /// <summary>
        /// Returns the PreliminaryGuid of the template entry (empty Guid) whose type matches
        /// exactly, or an empty string when there is none.
        /// </summary>
        public static string GetPreliminaryGuid (string a_connectorType)
        {
            DCConfigCollection  dcm_connectorList = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.GetConnectorlist (false);

            foreach (IConnectorConfigSerial connectorConfig in dcm_connectorList)
            {
                if (connectorConfig.Typ == a_connectorType)
                {
                    if (connectorConfig.Guid.IsEmptyGuid)
                        return (connectorConfig.PreliminaryGuid.ToString());
                }
            }
            return ("");
        }

        /// <summary>
        /// Reads only the table filled by CreateConnectorResources; an unknown id, or a lookup
        /// before any refill, returns null.
        /// </summary>
        public static IATVisualObject GetResource (string a_objectID)
        {
            if (m_resources.ContainsKey (a_objectID))
                return ((IATVisualObject) m_resources [a_objectID]);

            return (null);
        }

        /// <summary>
        /// Collects the template entries with an empty Guid, skipping any whose type the collection
        /// already reports as contained.
        /// </summary>
        public static DCConfigCollection InstalledConnectors ()
        {
            DCConfigCollection dcm_installedConnectorList = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.GetConnectorlist (false);

            DCConfigCollection config = new DCConfigCollection();

            foreach (IConnectorConfigSerial connectorConfig in dcm_installedConnectorList)
            {
                if (connectorConfig.Guid.IsEmptyGuid && !config.Contains (connectorConfig.Typ))
                    config.Add (connectorConfig);
            }

            return (config);
        }

        /// <summary>
        /// Maps each template type to its display name; the first entry seen for a type wins.
        /// </summary>
        public static Hashtable InstalledConnectorTypes ()
        {
            Hashtable connectorTypes = new Hashtable();
            DCConfigCollection dcm_installedConnectorList = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.GetConnectorlist (false);

            foreach (IConnectorConfigSerial connectorConfig in dcm_installedConnectorList)
            {
                if (connectorConfig.Guid.IsEmptyGuid && !connectorTypes.ContainsKey (connectorConfig.Typ))
                    connectorTypes.Add (connectorConfig.Typ, connectorConfig.DisplayNameTyp);
            }
            return (connectorTypes);
        }

        /// <summary>
        /// Same test as MayReadConnectorConfig, but any exception from the getter is caught and
        /// reported as false.
        /// </summary>
        public static bool ModuleIsAvailable ()
        {
            try
            {
                return (CALBEREL.Atlas.Config.Base.Connector.ConnectorService != null);
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Passes the Guid to the service's delete call and returns its string result unchanged.
        /// </summary>
        public static string RemoveConnector (ATGuid a_connectorGuid)
        {
            return (CALBEREL.Atlas.Config.Base.Connector.ConnectorService.DeleteConnectorConfig (a_connectorGuid));
        }

        public static void RunOnce (ATGuid a_connectorGuid)
        {
            CALBEREL.Atlas.Config.Base.Connector.ConnectorService.RunOnce (a_connectorGuid, false);
        }

        /// <summary>
        /// Copies each row's Selected value onto the day at the same index and returns the same
        /// list, now modified. Rows past the end of the list are ignored, so row order must match
        /// CreateActivationAtDaysOfWeek.
        /// </summary>
        private static DCDaysOfWeek SetActivationAtDaysOfWeek (DCDaysOfWeek a_daysOfWeek, DataSet a_dsDaysOfWeek)
        {
            for (int i = 0; i < a_dsDaysOfWeek.Tables [0].Rows.Count; i++)
            {
                if (a_daysOfWeek.Count > i)
                    a_daysOfWeek [i].Active = (bool) (a_dsDaysOfWeek.Tables [0].Rows [i] ["Selected"]);
            }
            return (a_daysOfWeek);
        }

        /// <summary>
        /// First clears every Active flag, then activates the entry at the index where the fresh
        /// default list has a name equal to a_value, ignoring case. An empty or unknown value
        /// leaves no interval active, and an index past the end of the given list is skipped.
        /// </summary>
        private static DCLagListSerial SetActivationInterval (DCLagListSerial a_lagListSerial, string a_value)
        {
            foreach (DCLagSerial lag in a_lagListSerial)
                lag.Active = false;

            DCTimeProperties dcs_dcTimeProperties = new DCTimeProperties();

            for (int i = 0; i < dcs_dcTimeProperties.LagListSerial.Count; i++)
            {
                if (dcs_dcTimeProperties.LagListSerial [i].NameOfLag.Equals (a_value, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (a_lagListSerial.Count <= i)
                        break;

                    a_lagListSerial [i].Active = true;
                    break;
                }
            }
            return (a_lagListSerial);
        }

        /// <summary>
        /// Encodes param into a shuttle and saves it, as the inverse of
        /// ApplyDCConfigShuttleProperties. A new connector starts from the type's default
        /// configuration; a stored one starts from its persisted shuttle, so slots and mappings
        /// this method does not touch keep their values. Every flag below is set or cleared
        /// explicitly, so an option the user switched off also reaches the stored shuttle.
        /// </summary>
        public static void Update (CFGConnectorParam param)
        {
            DCConfigShuttle dcConfigShuttle = null;

            #region ***   generation and preparation of config shuttle   ***

            // The default configuration supplies the initial mappings and slot list, and the
            // PreliminaryGuid is freshly generated for every insert.
            if (param.Guid.Equals(ATGuid.EmptyGuid()))
            {
                switch(param.ConnectorType)
                {
                    case "AD":
                        dcConfigShuttle = new ConnectorAD().SetDefaultConfiguration(new DCConfigShuttle());
                        break;
                    case "TXT":
                        dcConfigShuttle = new ConnectorTXT().SetDefaultConfiguration(new DCConfigShuttle());
                        break;
                }
                dcConfigShuttle.PreliminaryGuid = ATGuid.NewGuid();
            }
            else
                dcConfigShuttle = CALBEREL.Atlas.Config.Base.Connector.ConnectorService.ReadConnectorConfigShuttle(param.Guid);

            // Same int.MaxValue sentinel as the reader, plus the slot for implicit team
            // membership, which TXT names AppendUsers2Team.
            int idxCheckbox_AssignMultipleLines = int.MaxValue,
                idxCheckbox_ConfigureLineAssociation = int.MaxValue,
                idxCheckbox_DefaultAccountName = int.MaxValue,
                idxCheckbox_DefaultPassword = int.MaxValue,
                idxCheckbox_DeleteLinesWhenObsolete = int.MaxValue,
                idxCheckbox_DPSelected = int.MaxValue,
                idxCheckbox_KeepUserInOU = int.MaxValue,
                idxCheckbox_LineGenerationFlagsCheckBox = int.MaxValue,
                idxCheckbox_LineGenerationFlagsExt = int.MaxValue,
                idxCheckbox_LineGenerationFlags = int.MaxValue,
                idxCheckbox_PBXSelected = int.MaxValue,
                idxCheckbox_RandomPassword = int.MaxValue,
                idxCheckbox_AddUsersImplicitWithTeam = int.MaxValue;

            switch (param.ConnectorType)
            {
                case "AD":

                    idxCheckbox_AssignMultipleLines = ConnectorDefinesAD.ConfigIndexAD.AssignMultipleLines;
                    idxCheckbox_ConfigureLineAssociation = ConnectorDefinesAD.ConfigIndexAD.ConfigureLineAssociation;
                    idxCheckbox_DefaultAccountName = ConnectorDefinesAD.ConfigIndexAD.DefaultAccountName;
                    idxCheckbox_DefaultPassword = ConnectorDefinesAD.ConfigIndexAD.DefaultPassword;
                    idxCheckbox_DeleteLinesWhenObsolete = ConnectorDefinesAD.ConfigIndexAD.DeleteLinesWhenObsolete;
                    idxCheckbox_DPSelected = ConnectorDefinesAD.ConfigIndexAD.DPSelected;
                    idxCheckbox_KeepUserInOU = ConnectorDefinesAD.ConfigIndexAD.KeepUserInOU;
                    idxCheckbox_LineGenerationFlagsCheckBox = ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlagsCheckBox;
                    idxCheckbox_LineGenerationFlagsExt = ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlagsExt;
                    idxCheckbox_LineGenerationFlags = ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlags;
                    idxCheckbox_PBXSelected = ConnectorDefinesAD.ConfigIndexAD.PBXSelected;
                    idxCheckbox_RandomPassword = ConnectorDefinesAD.ConfigIndexAD.RandomPassword;
                    idxCheckbox_AddUsersImplicitWithTeam = ConnectorDefinesAD.ConfigIndexAD.AddUsersImplicitWithTeam;

                    break;

                case "TXT":

                    idxCheckbox_ConfigureLineAssociation = ConnectorDefinesTXT.ConfigIndexTXT.ConfigureLineAssociation;
                    idxCheckbox_DefaultPassword = ConnectorDefinesTXT.ConfigIndexTXT.DefaultPassword;
                    idxCheckbox_DeleteLinesWhenObsolete = ConnectorDefinesTXT.ConfigIndexTXT.DeleteLinesWhenObsolete;
                    idxCheckbox_DPSelected = ConnectorDefinesTXT.ConfigIndexTXT.DPSelected;
                    idxCheckbox_KeepUserInOU = ConnectorDefinesTXT.ConfigIndexTXT.KeepUserInOU;
                    idxCheckbox_LineGenerationFlagsCheckBox = ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlagsCheckBox;
                    idxCheckbox_LineGenerationFlagsExt = ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlagsExt;
                    idxCheckbox_LineGenerationFlags = ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlags;
                    idxCheckbox_PBXSelected = ConnectorDefinesTXT.ConfigIndexTXT.PBXSelected;
                    idxCheckbox_RandomPassword = ConnectorDefinesTXT.ConfigIndexTXT.RandomPassword;
                    idxCheckbox_AddUsersImplicitWithTeam = ConnectorDefinesTXT.ConfigIndexTXT.AppendUsers2Team;

                    break;
            }
            #endregion

            #region ***   adding to DCM config   ***

            // The schedule is copied back by index: days from the table rows, and the interval by
            // matching its name against the default lag list.
            dcConfigShuttle.Active = param.Active;
            dcConfigShuttle.Description = param.Description;
            dcConfigShuttle.DisplayName = param.Name;
            dcConfigShuttle.TimeProperties.DaysOfWeek = SetActivationAtDaysOfWeek (dcConfigShuttle.TimeProperties.DaysOfWeek, param.ActivationAtDaysOfWeek);
            dcConfigShuttle.TimeProperties.LagListSerial = SetActivationInterval (dcConfigShuttle.TimeProperties.LagListSerial, param.ActivationInterval);

            // Each parse failure is replaced by its own localized message, so the user learns
            // whether the start or the end time was wrong.
            try
            {
                dcConfigShuttle.TimeProperties.Starttime = ConvertToDateTime (param.ActivationStartTime);
            }
            catch
            {
                throw new Exception (ResX.Ids_WrongDtConnectorStartTime);
            }

            try
            {
                dcConfigShuttle.TimeProperties.Endtime = ConvertToDateTime (param.ActivationEndTime);
            }
            catch
            {
                throw new Exception (ResX.Ids_WrongDtConnectorEndTime);
            }

            #region ***   config group selection   ***

            DCResourceTypes resourcesUsers = dcConfigShuttle.Resources.Cast<DCResourceTypes>()
                .FirstOrDefault (r => r.Type == DCResource.DCResourceType.User);

            if (resourcesUsers != null)
            {
                // SetOverwrite is always set. SetDoNotAssign is present exactly when MoveUsers is
                // off, which tells the sync not to assign users to the chosen config group.
                DCResource.DCResourceFlags flags = DCResource.DCResourceFlags.SetOverwrite; // for group
                
                if (param.Options.MoveUsers)
                    flags &= ~DCResource.DCResourceFlags.SetDoNotAssign; //remove flag if users should be assigned to configuration group
                else
                    flags |= DCResource.DCResourceFlags.SetDoNotAssign; //add flag if users should not be assigned to configuration group

                // Adds the "OEContainerGuid" mapping with the chosen group as Default, which is
                // where ApplyDCConfigShuttleProperties reads it back.
                resourcesUsers.Mappings.Add(new DCMappingElement()
                {
                    AtlasName = "OEContainerGuid",
                    Default = param.Destination.ConfigGroupGuid,
                    Flags = flags
                }
                );
            }

            #endregion

            #region ***   account: login name, password   ***

            if (resourcesUsers != null)
            {
                DCMappingElement
                    resourceAttributeLoginName = resourcesUsers.Mappings["AccountName"],
                    resourceAttributeXmppAddress = resourcesUsers.Mappings["XmppAddress"],
                    resourceAttributeLoginPassword = resourcesUsers.Mappings["Password"];
                
                if (resourceAttributeLoginName != null)
                {
                    // SetOverwrite carries AllowXServerLogin and SetIgnore carries login for new
                    // users only, matching the reads in ApplyDCConfigShuttleProperties.
                    if (param.Account.AllowXServerLogin)
                        resourceAttributeLoginName.Flags |= DCResource.DCResourceFlags.SetOverwrite;
                    else
                        resourceAttributeLoginName.Flags &= ~DCResource.DCResourceFlags.SetOverwrite;

                    if (param.Account.AllowXServerLoginForNewUsersOnly)
                        resourceAttributeLoginName.Flags |= DCResource.DCResourceFlags.SetIgnore;
                    else
                        resourceAttributeLoginName.Flags &= ~DCResource.DCResourceFlags.SetIgnore;
                }

                if (resourceAttributeXmppAddress != null)
                {
                    // Renaming is stored as a cleared SetIgnore only when login is also allowed;
                    // with login off, renaming is read back as false.
                    if (param.Account.AllowXServerLogin && param.Account.AllowRenameUser)
                        resourceAttributeXmppAddress.Flags &= ~DCResource.DCResourceFlags.SetIgnore;
                    else
                        resourceAttributeXmppAddress.Flags |= DCResource.DCResourceFlags.SetIgnore;
                }

                if (resourceAttributeLoginPassword != null)
                {
                    // The password mapping follows the login switch with both bits at once: set
                    // together when login is allowed, cleared together otherwise.
                    if (param.Account.AllowXServerLogin)
                        resourceAttributeLoginPassword.Flags |= DCResource.DCResourceFlags.SetOverwrite | DCResource.DCResourceFlags.SetIgnore;
                    else
                        resourceAttributeLoginPassword.Flags &= ~(DCResource.DCResourceFlags.SetOverwrite | DCResource.DCResourceFlags.SetIgnore);

                    // SetIsSet marks a random password; the RandomPassword slot below records the
                    // same choice.
                    if (param.Account.LoginPasswordType == CFGConnectorParam_Account.LoginPasswordTypes.RandomPassword)
                        resourceAttributeLoginPassword.Flags |= DCResource.DCResourceFlags.SetIsSet; // add flag
                    else
                        resourceAttributeLoginPassword.Flags &= ~DCResource.DCResourceFlags.SetIsSet; // remove flag

                }
            }
            #endregion

            #region ***   line creation, status   ***

            var resourceTypesLines = dcConfigShuttle.Resources.Cast<DCResourceTypes>().FirstOrDefault(r => r.Type == DCResource.DCResourceType.Line);
            DCMappingElement resourceAttr = null;

            if (resourceTypesLines != null)
                resourceAttr = resourceTypesLines.Mappings["PhoneNumber"];

            // Association by extension stores True, the auto-config flags, the extension flags,
            // and their bitwise OR in the LineGenerationFlags slot. For example, flags 4 and
            // extension 2 store "4", "2" and "6".
            if (param.Options.CreateLinesMode == CFGConnectorParam_Options.CreateLinesModes.AssociationByExtension)
            {
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_ConfigureLineAssociation] = true.ToString();
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlagsCheckBox] = ((int)param.OptionsLineCreation.PBXAutoConfig).ToString();
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlagsExt] = param.OptionsLineCreation.PBXAutoConfigExt.ToString();
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlags] = ((int)param.OptionsLineCreation.PBXAutoConfig | param.OptionsLineCreation.PBXAutoConfigExt).ToString();

                //clear the mode flag if exists
                if (resourceAttr != null)
                    resourceAttr.Flags &= ~DCResource.DCResourceFlags.SetAssociateOnly;
            }
            else
            {
                // The other modes store False and zero for all three flag slots. SetAssociateOnly
                // on "PhoneNumber" then tells creation of new lines apart from association by
                // number.
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_ConfigureLineAssociation] = false.ToString();
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlagsCheckBox] = "0";
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlagsExt] = "0";
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_LineGenerationFlags] = "0";
                
                if (resourceAttr != null)
                {
                    if (param.Options.CreateLinesMode == CFGConnectorParam_Options.CreateLinesModes.CreationOfNewLines)
                        resourceAttr.Flags &= ~DCResource.DCResourceFlags.SetAssociateOnly; //remove mode flag
                    else
                        resourceAttr.Flags |= DCResource.DCResourceFlags.SetAssociateOnly; //add mode flag
                }
            }

            if (resourcesUsers != null)
            {
                var userMapping = resourcesUsers.Mappings["TelephoneNumber"];

                if (userMapping != null)
                {
                    if (param.Options.AssignLines)
                        userMapping.Flags |= DCResource.DCResourceFlags.SetOverwrite;
                    else
                        userMapping.Flags &= ~DCResource.DCResourceFlags.SetOverwrite;

                    if (param.Options.AssignLinesForNewUsersOnly)
                        userMapping.Flags |= DCResource.DCResourceFlags.SetIgnore;
                    else
                        userMapping.Flags &= ~DCResource.DCResourceFlags.SetIgnore;
                }

                // "DynamicLineType" gets the same two bits as "TelephoneNumber", so line
                // assignment drives both mappings alike.
                userMapping = resourcesUsers.Mappings["DynamicLineType"];

                if (userMapping != null)
                {
                    if (param.Options.AssignLines)
                        userMapping.Flags |= DCResource.DCResourceFlags.SetOverwrite;
                    else
                        userMapping.Flags &= ~DCResource.DCResourceFlags.SetOverwrite;

                    if (param.Options.AssignLinesForNewUsersOnly)
                        userMapping.Flags |= DCResource.DCResourceFlags.SetIgnore;
                    else
                        userMapping.Flags &= ~DCResource.DCResourceFlags.SetIgnore;
                }
            }
                       
            // The Phone creation bit is always set; only the User bit follows CreateLines.
            dcConfigShuttle.CreationFlags = (param.Options.CreateLines ? DCResource.DCCreationFlags.User : DCResource.DCCreationFlags.None) | DCResource.DCCreationFlags.Phone;

            #endregion

            #region ***   flags for random password, user naming and implicit user administration via team   ***
            
            // Implicit user administration via team is always stored as off, for both types when
            // the slot exists.
            if (!idxCheckbox_AddUsersImplicitWithTeam.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_AddUsersImplicitWithTeam] = false.ToString();

            if (!idxCheckbox_DefaultAccountName.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultAccountName] = Enum.GetName(typeof(CFGConnectorParam_Account.LoginAccountNameTypes), param.Account.LoginAccountNameType);
            // Encodes the password choice: Empty stores its enum name, AccountName stores
            // "AccountName", TypeIn stores the typed password itself, and RandomPassword stores an
            // empty string. The reader decodes these same markers.
            if (!idxCheckbox_DefaultPassword.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_DefaultPassword] = param.Account.LoginPasswordType == CFGConnectorParam_Account.LoginPasswordTypes.Empty ? Enum.GetName(typeof(CFGConnectorParam_Account.LoginPasswordTypes), param.Account.LoginPasswordType) : (param.Account.LoginPasswordType == CFGConnectorParam_Account.LoginPasswordTypes.AccountName ? "AccountName" : (param.Account.LoginPasswordType == CFGConnectorParam_Account.LoginPasswordTypes.TypeIn ? param.Account.LoginPassword : string.Empty));
            if (!idxCheckbox_RandomPassword.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_RandomPassword] = param.Account.LoginPasswordType == CFGConnectorParam_Account.LoginPasswordTypes.RandomPassword ? true.ToString(): false.ToString();

            if (!idxCheckbox_AssignMultipleLines.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_AssignMultipleLines] = param.Options.AssignMultipleLines.ToString();
            if (!idxCheckbox_DeleteLinesWhenObsolete.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_DeleteLinesWhenObsolete] = param.Options.DeleteLines.ToString();
            if (!idxCheckbox_KeepUserInOU.Equals(Int32.MaxValue))
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_KeepUserInOU] = param.Options.MoveUsers.ToString();

            #endregion

            #region ***   save dial parameter selection   ***
            
            // Saves the selected Values joined by commas, ordered by tag. Restored selections keep
            // their saved position, and newly selected items, still tagged "2147483647", follow
            // them. For example, saved "A,B" plus a newly selected C gives "A,B,C".
            if (!idxCheckbox_DPSelected.Equals(Int32.MaxValue))
            {
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_DPSelected] =
                    string.Join(",",
                    param.OptionsLineCreation.DialParams.Where(i => i.Selected).OrderBy(i => i.Tag).Select(i => i.Value));
            }
            if (!idxCheckbox_PBXSelected.Equals(Int32.MaxValue))
            {
                dcConfigShuttle.AnonymousConfigString[idxCheckbox_PBXSelected] =
                    string.Join(",",
                    param.OptionsLineCreation.PBX.Where(i => i.Selected).OrderBy(i => i.Tag).Select(i => i.Value));
            }
            
            #endregion

            switch (param.ConnectorType)
            {
                case "AD":

                    #region ***   ADAccess   ***

                    // The AD credentials are stored as given. FlatStorage is always set to True.
                    dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.Password] = param.ADAccess.Password;
                    dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.UserName] = param.ADAccess.Username;
                    
                    dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.FlatStorage] = true.ToString();
                    
                    #endregion

                    #region ***   AD, terminal and directory selection   ***

                    // With no security group, the search base drives every derived slot. With a
                    // group, the group path drives them, recursion is forced on, and base and
                    // filter are blanked. This is the same split the reader uses.
                    if (String.IsNullOrEmpty (param.AD.SecurityGroup))
                    {
                        // Stores the negation of IsDomainBinding. The reader takes True to mean
                        // bind to the named server, and False to mean compare that name with the
                        // machine's domain.
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.BindToServer] = (!ATADServices.IsDomainBinding (param.AD.ServerBase, param.ADAccess.Username, param.ADAccess.Password)).ToString();
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.CatalogToUse] = GetCatalogToUse (param.AD.ServerBase);
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.Recursive] = param.AD.Recursive.ToString();
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.SecurityGroup] = String.Empty;
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerBase] = param.AD.ServerBase;
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerFilter] = param.AD.ServerFilter;

                        // Host and port are parsed from the same path. A port of 0 or less is
                        // stored as an empty string, which the reader turns back into port 0 and a
                        // binding without a port.
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerName] = ATADServices.GetBindingHost(param.AD.ServerBase);
                        int port = ATADServices.GetBindingPort(param.AD.ServerBase);
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerPort] = port > 0 ? port.ToString() : string.Empty;

                        // An empty description defaults to the path; the reader clears it again
                        // when it still equals the path.
                        if (String.IsNullOrEmpty (dcConfigShuttle.Description))
                            dcConfigShuttle.Description = param.AD.ServerBase;
                    }
                    else
                    {
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.BindToServer] = (!ATADServices.IsDomainBinding(param.AD.SecurityGroup, param.ADAccess.Username, param.ADAccess.Password)).ToString();
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.CatalogToUse] = GetCatalogToUse(param.AD.SecurityGroup);
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.Recursive] = true.ToString();
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.SecurityGroup] = param.AD.SecurityGroup;
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerBase] = String.Empty;
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerFilter] = String.Empty;

                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerName] = ATADServices.GetBindingHost(param.AD.SecurityGroup);
                        int port = ATADServices.GetBindingPort(param.AD.SecurityGroup);
                        dcConfigShuttle.AnonymousConfigString[ConnectorDefinesAD.ConfigIndexAD.ServerPort] = port > 0 ? port.ToString() : string.Empty;

                        if (String.IsNullOrEmpty (dcConfigShuttle.Description))
                            dcConfigShuttle.Description = param.AD.SecurityGroup;
                    }
                    #endregion

                    #region ***   naming type and windows login   ***

                    // The AccountName and XmppAddress mappings both take the enum name of the
                    // chosen account name type as their Source. WindowsAccountSID carries the
                    // Windows logon switches.
                    DCMappingElement
                        resourceAttributeLoginName = resourcesUsers.Mappings["AccountName"],
                        resourceAttributeXmppAddress = resourcesUsers.Mappings["XmppAddress"],
                        resourceAttributeWindowsLogonSID = resourcesUsers.Mappings["WindowsAccountSID"];

                    if (resourceAttributeLoginName != null)
                        resourceAttributeLoginName.Source = Enum.GetName(typeof(CFGConnectorParam_Account.LoginAccountNameTypes), param.Account.LoginAccountNameType);
                    if (resourceAttributeXmppAddress != null)
                        resourceAttributeXmppAddress.Source = Enum.GetName(typeof(CFGConnectorParam_Account.LoginAccountNameTypes), param.Account.LoginAccountNameType);

                    if (resourceAttributeWindowsLogonSID != null)
                    {
                        if (param.Account.AllowWindowsLogin)
                            resourceAttributeWindowsLogonSID.Flags |= DCResource.DCResourceFlags.SetOverwrite;
                        else
                            resourceAttributeWindowsLogonSID.Flags &= ~DCResource.DCResourceFlags.SetOverwrite;

                        if (param.Account.AllowWindowsLoginForNewUsersOnly)
                            resourceAttributeWindowsLogonSID.Flags |= DCResource.DCResourceFlags.SetIgnore;
                        else
                            resourceAttributeWindowsLogonSID.Flags &= ~DCResource.DCResourceFlags.SetIgnore;
                    }
                    #endregion

                    break;

                case "TXT":

                    #region ***   TXT connector   ***

                    // The delimiter and path are written to their slots directly; an empty
                    // description defaults to the path.
                    dcConfigShuttle.AnonymousConfigString[ConnectorDefinesTXT.ConfigIndexTXT.Separator] = param.File.Delimiter;
                    dcConfigShuttle.AnonymousConfigString[ConnectorDefinesTXT.ConfigIndexTXT.TXTFileName] = param.File.Path;

                    if (String.IsNullOrEmpty (dcConfigShuttle.Description))
                        dcConfigShuttle.Description = param.File.Path;

                    #endregion

                    #region ***   windows login   ***

                    DCMappingElement resourceAttributeWindowsLogonName = resourcesUsers.Mappings["WindowsAccountName"];

                    if (resourceAttributeWindowsLogonName != null)
                    {
                        if (param.Account.AllowWindowsLogin)
                            resourceAttributeWindowsLogonName.Flags |= DCResource.DCResourceFlags.SetOverwrite;
                        else
                            resourceAttributeWindowsLogonName.Flags &= ~DCResource.DCResourceFlags.SetOverwrite;

                        if (param.Account.AllowWindowsLoginForNewUsersOnly)
                            resourceAttributeWindowsLogonName.Flags |= DCResource.DCResourceFlags.SetIgnore;
                        else
                            resourceAttributeWindowsLogonName.Flags &= ~DCResource.DCResourceFlags.SetIgnore;
                    }
                    #endregion

                    #region ***   only change exisiting attributes   ***

                    // A shuttle whose list ends before this slot is grown to index plus one by
                    // copying into a larger array. The new positions hold null. For example, Count
                    // 10 with index 12 yields 13 entries, with positions 10 to 12 null, before
                    // slot 12 is set.
                    if (dcConfigShuttle.AnonymousConfigString.Count <= ConnectorDefinesTXT.ConfigIndexTXT.OnlyChangeExistingAttributes)
                    {
                        string[] lastOne = new string [ConnectorDefinesTXT.ConfigIndexTXT.OnlyChangeExistingAttributes + 1];
                        dcConfigShuttle.AnonymousConfigString.CopyTo(lastOne, 0);
                        dcConfigShuttle.AnonymousConfigString.Clear();
                        dcConfigShuttle.AnonymousConfigString.AddRange(lastOne);
                    }
                    dcConfigShuttle.AnonymousConfigString[ConnectorDefinesTXT.ConfigIndexTXT.OnlyChangeExistingAttributes] = param.Options.OnlyChangeExistingAttributes.ToString();

                    #endregion

                    break;
            }

            #endregion

            #region ***   configuration handling   ***

            // The empty Guid decides again between inserting a new shuttle (carrying its fresh
            // PreliminaryGuid) and updating the stored one.
            if (param.Guid.Equals (ATGuid.EmptyGuid()))
                CALBEREL.Atlas.Config.Base.Connector.ConnectorService.InsertConnectorConfigS (dcConfigShuttle);
            else
                CALBEREL.Atlas.Config.Base.Connector.ConnectorService.UpdateConnectorConfigS (dcConfigShuttle);

            #endregion
        }
        #endregion
    }
}

/*
 * Builds human-readable text for configuration actions: a breadcrumb path of container names, an
 * optional description, and the name of the object an action applies to. The text for each is
 * chosen by action ID and object type. ResolveContainerName first remaps some object types and IDs
 * to the container they sit under. It then walks parent links through GetContainer and joins the
 * collected names with " > ". ResolveDescription and ResolveObjectName read action-specific
 * parameter objects and return localized ResX strings, or null when no text applies.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.ExtensionMethods.String;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.UMS;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.License;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALBEREL.Atlas.Config
{
    public partial class ResourceExplorer : ICFGResourceExplorer
    {
        /// <summary>
        /// Returns the root-first path of the container holding the object, or of the object itself
        /// as a container when isContainerAction is true. Returns null when the starting container
        /// cannot be found. The switch rewrites objectType and either objectID or containerID so
        /// that the lookup below targets the right kind of container.
        /// </summary>
        internal string ResolveContainerName(string containerID, string objectID, string objectType, string actionID, bool isContainerAction)
        {
            ATVisualResourceContainer cnt = null;

            switch (objectType)
            {
                // Music containers get a fixed four-part path built only from resource strings;
                // the default branch returns it for every action ID, so no container lookup
                // happens.
                case ("CallCenter.Music.Container.ObjectType"):
                    {
                    switch (actionID)
                    {                        
                        default:
                            return String.Join(" > ", new[] { ResX.Ids_ConfigurationDisplayName,
                            ResX.Ids_DisplayNameCTIContainer,
                            ResX.Ids_CallCenterDisplayName,
                            ResX.Ids_ActionCallCenterMusicDeleteMultiple_Container });
                    }
                }

                case ("PBX.Object"):
                    {
                        #region switch object type

                        // Only these PBX actions are redirected to a container chosen by the PBX's
                        // type; any other action keeps PBX.Object as the lookup type.
                        if (actionID.Equals("PBX.ActionIdDiagnostic") || actionID.Equals("PBX.ActionIdLogsDeleteLogfiles") || 
                            actionID.Equals("PBX.ActionIdPBXLineCreation") || actionID.Equals("PBX.ActionIdRemoveEntry") || actionID.Equals("PBX.ActionIdProperty"))
                            switch (ConfigVisTelephonyServices.GetPBXType(new ATGuid(objectID)))
                            {
                                // Each PBX type group maps to a fixed container ID and type. A
                                // container action replaces objectID and any other action replaces
                                // containerID, matching which of the two the lookup below reads.
                                case ATTPBXType.CtsFreeSwitch:
                                case ATTPBXType.CtsFreeSwitchMxp:
                                case ATTPBXType.CtsFreeSwitchGateway:
                                    {
                                        if (isContainerAction)
                                            objectID = "00000000-0000-0000-0000-000000000715";
                                        else
                                            containerID = "00000000-0000-0000-0000-000000000715";

                                        objectType = "PBX.Container.FreeSwitch";
                                    }
                                    break;

                                case ATTPBXType.CtsApmos:
                                    {
                                        if (isContainerAction)
                                            objectID = "00000000-0000-0000-0000-000000000712";
                                        else
                                            containerID = "00000000-0000-0000-0000-000000000712";

                                        objectType = "PBX.Container.Mobile";
                                    }
                                    break;

                                // Any PBX type not listed above falls into the fixnet container.
                                default:
                                    {
                                        if (isContainerAction)
                                            objectID = "00000000-0000-0000-0000-000000000711";
                                        else
                                            containerID = "00000000-0000-0000-0000-000000000711";

                                        objectType = "PBX.Container.Fixnet";
                                    }
                                    break;
                            }
                        #endregion
                        break;
                    }
                case ("Template.Object"):
                    {
                        // A template is redirected to the ConfigGroup queried by its template ID,
                        // and from here the lookup proceeds as for a ConfigGroup.
                        if (isContainerAction)
                            objectID = Base.Branch.BranchManager.ConfigGroupQueryByTemplate(new ATGuid(objectID)).ObjectGuid.ToString();
                        else
                            containerID = Base.Branch.BranchManager.ConfigGroupQueryByTemplate(new ATGuid(objectID)).ObjectGuid.ToString();

                        objectType = "ConfigGroup.ObjectType";
                        break;
                    }
                default:
                    {

                        // For other types only objectType changes: branch actions look in the
                        // organization root, config group actions in branches, and user actions in
                        // config groups, while the IDs stay as passed in. Actions in none of the
                        // lists keep the caller's objectType.
                        if (actionID.Equals("Branch.ActionDelete")
                                                    || actionID.Equals("Branch.ActionDuplicate")
                                                    || actionID.Equals("Branch.ActionFMCConfiguration")
                                                    || actionID.Equals("Branch.ActionProperties")
                                                    || actionID.Equals("ContainerOrganizationRoot.ActionIdBranchNew"))
                        {
                            objectType = "ContainerOrganizationRoot.ObjectType";
                        }
                        else if (actionID.Equals("ConfigGroup.ActionDelete")
                                                 || actionID.Equals("ConfigGroup.ActionFMCConfiguration")
                                                 || actionID.Equals("ConfigGroup.ActionProperties")
                                                 || actionID.Equals("ConfigGroup.ActionNew"))
                        {
                            objectType = "Branch.ObjectType";
                        }
                        else if (actionID.Equals("User.ActionIdCredentialsChanged")
                                                 || actionID.Equals("User.ActionDelete")
                                                 || actionID.Equals("User.ActionIdDeleteMultiple")
                                                 || actionID.Equals("User.ActionIdFMCConfiguration")
                                                 || actionID.Equals("User.ActionIdFMCConfigurationMultiple")
                                                 || actionID.Equals("User.ActionLockAccount")
                                                 || actionID.Equals("User.ActionIdMobileControlConfiguration")
                                                 || actionID.Equals("User.ActionIdMobileControlConfigurationMultiple")
                                                 || actionID.Equals("User.ActionIdMove")
                                                 || actionID.Equals("User.ActionIdMoveMultiple")
                                                 || actionID.Equals("User.ActionNew")
                                                 || actionID.Equals("User.ActionPasswordReset")
                                                 || actionID.Equals("User.ActionIdPinChange")
                                                 || actionID.Equals("User.ActionIdPinReset")
                                                 || actionID.Equals("User.ActionIdPinResetMultiple")
                                                 || actionID.Equals("User.ActionProperties")
                                                 || actionID.Equals("User.ActionIdSetPhoto")
                                                 || actionID.Equals("User.ActionUnlockAccount"))
                        {
                            objectType = "ConfigGroup.ObjectType";
                        }
                        break;

                    }
            }

            Stack<string> stackContainerNames = new Stack<string>();

            // The starting container is the object itself for container actions, otherwise its
            // parent container.
            cnt = GetContainer(isContainerAction ? objectID : containerID, objectType);

            // Administrator properties fall back to the container whose ID is the empty GUID when
            // the first lookup finds nothing.
            if (cnt == null && actionID.Equals("Administrator.ActionIdProperties"))
            {

                cnt = GetContainer(Guid.Empty.ToString(), objectType);

            }

            // No starting container means no path, so callers get null rather than an empty
            // string.
            if (cnt == null)
                return null;

            // Special handling for ConfigGroups to determine if the ConfigGroup is a template
            // In this case the IsEnabledBranch property has to be evaluated
            bool isEnabledBranch = true;
            // For a ConfigGroup with non-null ObjectData, the group's own name is pushed only when
            // that data parses as the boolean false. For example "False" pushes the name, while
            // "True" or "abc" leave it out. Null ObjectData or any other object type always pushes
            // the name.
            if (!(objectType == "ConfigGroup.ObjectType" && cnt.ObjectData != null && (!Boolean.TryParse(Convert.ToString(cnt.ObjectData), out isEnabledBranch) || isEnabledBranch == true)))
                stackContainerNames.Push(cnt.Name);

            // Walks up parent links until the parent ID is the empty GUID or a parent cannot be
            // found. Names are pushed onto a stack, so ToArray later yields them root first.
            while (true)
            {
                string parent = cnt.ParentID;

                if (parent == Guid.Empty.ToString())
                    break;

                // A ConfigGroup's parent is looked up as a branch and a branch's parent as the
                // organization root; other types look up their parent with the same type. For
                // example, a user action starts at a ConfigGroup, whose parent is fetched as
                // Branch.ObjectType. If that container reports Branch.ObjectType, its own parent
                // is then fetched as ContainerOrganizationRoot.ObjectType.
                ATVisualResourceContainer cntNew = GetContainer(cnt.ParentID, objectType == "ConfigGroup.ObjectType" ? "Branch.ObjectType" : (objectType == "Branch.ObjectType" ? "ContainerOrganizationRoot.ObjectType" : objectType));

                if (cntNew == null)
                    break;

                cnt = cntNew;
                stackContainerNames.Push(cnt.Name);
                // Following the found container's own type makes the next parent lookup map from
                // the level actually reached.
                objectType = cnt.ObjectType;
            }

            // For a chain of group, branch and root named G, B and R this yields "R > B > G".
            return String.Join(" > ", stackContainerNames.ToArray());

        }

        /// <summary>
        /// Returns extra description text for an action, or null when none applies. It also clears
        /// hasChanged for diagnostics that neither reopen the line nor restart the PBX, and for
        /// line creation that only shows the log. hasChanged is never set to true here, so the
        /// caller's starting value stands otherwise.
        /// </summary>
        internal string ResolveDescription(string actionID, IATVisualParamObject param, ref bool hasChanged)
        {
            switch (actionID)
            {
                case "Line.ActionIDDiagnostic":
                    {
                        CFGLineDiagnosticParam mylineparam = param as CFGLineDiagnosticParam;

                        // A missing or wrong-typed parameter counts the same as a diagnostic
                        // without reopening.
                        if (mylineparam == null || !mylineparam.ReopenLine) hasChanged = false;
                        break;
                    }
                case "PBX.ActionIdDiagnostic":
                    {
                        CFGPBXDiagnosticParam mypbxparam = param as CFGPBXDiagnosticParam;

                        if (mypbxparam == null || !mypbxparam.RestartPBX) hasChanged = false;
                        break;
                    }
                case ("PBX.ActionIdPBXLineCreation"):
                    {
                        CFGPBXLineCreation _myparam = null;
                        if ((_myparam = (param as CFGPBXLineCreation)) != null)
                        {
                            // Showing the log does not count as a change and yields no
                            // description.
                            if (_myparam.Action == CFGPBXLineCreation.enAction.enShowLog)
                            {
                                hasChanged = false;
                                break;
                            }

                            DataTable _dataTable = null;
                            // Without a CallNumberRegions table the case returns null and leaves
                            // hasChanged as it was.
                            if ((_dataTable = _myparam.CallNumberRegions.Tables["CallNumberRegions"]) != null)
                            {
                                // An empty table still yields a log text stating the range is
                                // empty. Otherwise there is one line per row, ordered by column 2
                                // then column 3, each formatted with 32 zero-padded digits so text
                                // order matches numeric order for integers. For example, 9 sorts
                                // before 10 because "0…09" precedes "0…10".
                                if (_dataTable.Rows.Count.Equals(0))
                                {
                                    return ResX.Ids_PBXLineCreationLog(ResX.Ids_PBXLineCreationLogRangeEmpty);
                                }
                                else
                                    return ResX.Ids_PBXLineCreationLog(String.Join("\n", _dataTable.Rows.Cast<DataRow>().OrderBy(d => String.Format("{0:00000000000000000000000000000000}", d[2])).ThenBy(d => String.Format("{0:00000000000000000000000000000000}", d[3])).Select(d =>
                                    {
                                        // Columns 2 and 3 are the range bounds passed to the text;
                                        // columns 4 and 5 hold dial and line parameters.
                                        string dialParams = (string)d[4];
                                        string lineParams = (string)d[5];

                                        // A column value that is a GUID is replaced by the
                                        // matching text from DialParameters or LineSettings; when
                                        // that lookup gives null, the raw GUID string is kept.
                                        if (ATGuid.IsValidGuid(dialParams))
                                            dialParams = (string)_myparam.DialParameters[new ATGuid(dialParams)] ?? (string)d[4];
                                        if (ATGuid.IsValidGuid(lineParams))
                                            lineParams = (string)_myparam.LineSettings[new ATGuid(lineParams)] ?? (string)d[5];

                                        return ResX.Ids_PBXLineCreationLogRange(d[2], d[3], dialParams, lineParams);
                                    })));
                            }
                        }

                        break;
                    }
            }

            return null;
        }

        /// <summary>
        /// Returns the display name for the object an action applies to, chosen by action ID. Any
        /// case whose parameter has an unexpected type or whose lookup fails falls through to null.
        /// </summary>
        internal string ResolveObjectName(string containerID, string objectID, string objectType, string actionID, bool isContainerAction, IATVisualParamObject param, IATVisualActionResult result)
        {
            IATVisualObject visualObject = null;
            switch (actionID)
            {

                #region License

                case "Action.License.RemovePackage":
                    {
                        // License package removal shows the package's license number from the
                        // parameter.
                        CFGLicensePackageParm parm;
                        if ((parm = param as CFGLicensePackageParm) != null)
                        {
                            return parm.LicenseNumber;
                        }
                        break;
                    }
                #endregion

                #region PBX

                case ("PBX.ActionIdLogsDeleteLogfiles"):
                    {
                        // Log deletion names the PBX given by the parameter's GuidPBX, with
                        // separate text when only recent logs are deleted.
                        CFGPBXLogsDeleteLogfiles _myparam;
                        if ((_myparam = param as CFGPBXLogsDeleteLogfiles) != null)
                        {
                            if (_myparam.DeleteRecent)
                                return ResX.Ids_PBXPBXLogsDeleteLogfilesDeleteRecent(ConfigVisTelephonyServices.GetPBXName(_myparam.GuidPBX));
                            else
                                return ResX.Ids_PBXPBXLogsDeleteLogfiles(ConfigVisTelephonyServices.GetPBXName(_myparam.GuidPBX));
                        }

                        break;
                    }

                #endregion

                #region UMS

                case ("UMS.Fax.Queue.ActionIdDelete"):
                case ("UMS.Fax.Queue.ActionIdPrioritize"):

                    // A single fax job is shown as "ID: Name" inside the prioritize or delete
                    // text.
                    if ((visualObject = GetResource(containerID, objectID, objectType)) != null)
                        return !actionID.Equals("UMS.Fax.Queue.ActionIdDelete") ? ResX.Ids_UMSFaxQueuePrioritize(visualObject.ID + ": " + visualObject.Name) : ResX.Ids_UMSFaxQueueDelete(visualObject.ID + ": " + visualObject.Name);
                    break;

                case ("UMS.Fax.Queue.Container.ActionIdDeleteAll"):
                    // Delete all needs no lookup and returns a fixed text.
                    return ResX.Ids_UMSFaxQueueDeleteAll;

                case ("UMS.Fax.Queue.Container.ActionIdDeleteMultiple"):
                case ("UMS.Fax.Queue.Container.ActionIdPrioritizeMultiple"):
                    {
                        ATVisualParamObjectMultiSelect param2;
                        if ((param2 = param as ATVisualParamObjectMultiSelect) != null)
                        {
                            // Each selected GUID is looked up under the container objectID, and
                            // jobs not found are dropped. When prioritizing, jobs whose status is
                            // not EnRouting are dropped too, so the count below covers only those
                            // left.
                            string[] arr = param2.ObjectGuids.Select(i =>
                                {
                                    IATVisualObject v;
                                    return (((v = GetResource(objectID, i, "UMS.Fax.Queue.ObjectType")) != null) && (!actionID.Equals("UMS.Fax.Queue.Container.ActionIdPrioritizeMultiple") || ((CFGUMSFaxQueueJob)v.ObjectData).Status == UMSFaxQueueJobStatus.EnRouting)) ? String.Concat(v.ID, ": ", v.Name) : null;

                                }).Where(i => i != null).ToArray();

                            // Exactly one remaining job uses the singular text; zero or several
                            // use the plural text. For example, two deleted jobs give the
                            // multiple-delete text with both entries passed through Concat.
                            return !actionID.Equals("UMS.Fax.Queue.Container.ActionIdDeleteMultiple") ? (!arr.Length.Equals(1) ? ResX.Ids_UMSFaxQueuePrioritizeMultiple(arr.Concat()) : ResX.Ids_UMSFaxQueuePrioritize(arr.Concat())) : (!arr.Length.Equals(1) ? ResX.Ids_UMSFaxQueueDeleteMultiple(arr.Concat()) : ResX.Ids_UMSFaxQueueDelete(arr.Concat()));
                        }

                        break;
                    }
                case ("UMS.Fax.Queue.Container.ActionIdToggle"):
                    // Toggle reads the result's parameter rather than param. IsSuspended true
                    // gives the stop text with DefaultSuspendPeriod; false gives the continue
                    // text.
                    return ((bool)((ATVisualParamGeneric)result.Param).GetParamValue("IsSuspended")) ? ResX.Ids_UMSFaxQueueStop(((ATVisualParamGeneric)result.Param).GetParamValue("DefaultSuspendPeriod")) : ResX.Ids_UMSFaxQueueContinue;

                case ("UMS.Service.DeleteLogfiles"):
                    return ResX.Ids_UMSServicesDeleteServiceLogfiles;


                #endregion

                #region User

                case ("User.ActionIdPinResetMultiple"):

                    {
                        ATVisualParamObjectMultiSelect _myparam;
                        if ((_myparam = param as ATVisualParamObjectMultiSelect) != null)
                        {
                            // Names come from the keys of the selected Objects, each resolved
                            // through the user manager; without a user manager the case returns
                            // null.
                            IATUserManager userManager = Base.User.UserManager;
                            if (userManager != null)
                            {
                                return _myparam.Objects.Keys.Select(k => userManager.UserGetName(new ATGuid(k), false, false)).ToArray().Concat();
                            }

                        }
                        break;
                    }
                #endregion

                default:
                    {
                        // Any action without a dedicated case gets the plain resource name, but
                        // only when param is null; actions that carry parameters yield null.
                        if (param == null)
                        {
                            if ((visualObject = GetResource(containerID, objectID, objectType)) != null)
                                return visualObject.Name;
                        }

                        break;
                    }
            }

            return null;
        }

    }
}

/*
 * Creates a config group under a branch, or saves an existing one, from the same dialog object.
 * GetParameter takes the branch GUID as object ID and fills a CFGConfigGroup from the branch and a
 * fresh template group. Execute then decides by the parameter's Id: the empty GUID string means
 * create, and anything else means update. Field copying in both directions goes through the base
 * class helpers InitParamFromConfigGroup and InitConfigGroupFromParam.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Reflection.Emit;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;

using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.ExtensionMethods.String;

namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
    using Config = CALBEREL.Atlas.Config;
    using User = CALBEREL.Atlas.User;
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.VisualActionNew,
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None,
        IsContainerAction = true)]
    internal class ActionConfigGroupNew : ActionConfigGroupBase
    {
        internal ActionConfigGroupNew() : base()
        {
        }

        public override string ActionID
        {
            get { return "ConfigGroup.ActionNew"; }
        }

        public override string DisplayName
        {
            get { return Config.Base.ResX.Ids_ActionConfigGroupNew; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // A parameter of another type leaves param null; nothing is written and Execute still
            // returns Ok with a null payload.
            CFGConfigGroup param = a_param as CFGConfigGroup;

            try
            {
                if (param != null)
                {
                    User.IATBranchManager bm;

                    // Without a branch manager the request is skipped and the unchanged parameter
                    // is returned as success.
                    if ((bm = Config.Base.Branch.BranchManager) != null)
                    {
                        if (param.Id.Equals(ATGuid.EmptyGuid().ToString()))
                        {
                            // On this path a_objectID is the parent branch GUID, used both to get
                            // the template and to create the group under it.
                            var configGroup = bm.ConfigGroupGetNew(new ATGuid(a_objectID));

                            InitConfigGroupFromParam(configGroup, param);
                            bm.ConfigGroupCreateNew(new ATGuid(a_objectID), configGroup);
                            // The created group's references to its per-feature configurations and
                            // its new ObjectGuid are copied back so the returned object matches
                            // what was stored. A later Execute with this same object takes the
                            // update path, because Id is no longer the empty GUID.
                            param.GuidAnnouncement = configGroup.GuidAnnouncement;
                            param.GuidClient = configGroup.GuidClient;
                            param.GuidCollaboration = configGroup.GuidCollaboration;
                            param.GuidContactList = configGroup.GuidContactList;
                            param.GuidFax = configGroup.GuidFax;
                            param.GuidInstantMessaging = configGroup.GuidInstantMessaging;
                            param.GuidLanguage = configGroup.GuidLanguage;
                            param.GuidMobileControl = configGroup.GuidMobileControl;
                            param.GuidPasswordComplexity = configGroup.GuidPasswordComplexity;
                            param.GuidPresence = configGroup.GuidPresence;
                            param.GuidSms = configGroup.GuidSms;
                            param.GuidTelephony = configGroup.GuidTelephony;
                            param.GuidTemplateContainer = configGroup.GuidTemplateContainer;
                            param.GuidVoicemail = configGroup.GuidVoicemail;
                            param.GuidFederation = configGroup.GuidFederation;
                            param.Id = configGroup.ObjectGuid.ToString();
                        }
                        else
                        {
                            // Update path: the group is reloaded by the Id held in the parameter,
                            // not by a_objectID, and then overwritten with the edited values.
                            ATConfigGroup configGroup = bm.ConfigGroupQuery(new ATGuid(param.Id), false, true, false);

                            InitConfigGroupFromParam(configGroup, param);
                            bm.ConfigGroupUpdate(configGroup, ATGuid.Empty, string.Empty, new List<Tuple<string, string, string>>());
                        }
                    }
                }
            }
            catch (Security.ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                // Only the general catch logs; security exceptions are returned to the user
                // without a log entry.
                Config.LogConfig.Generic.LOG_ERROR("ActionConfigGroupNew.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }

            return new ATVisualActionResultOk(param);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            // Built with Branch.ObjectType, which fits the branch GUID this action takes as its
            // object ID.
            var r = BuildVisualActionInfo(a_objectType, new[] { "Branch.ObjectType" });

            r.AddProperty("HeaderMenuAction", true);
            r.AddProperty("Separator", true);

            return r;
        }


        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGConfigGroup param = new CFGConfigGroup();
            User.IATBranchManager bm;

            if ((bm = Config.Base.Branch.BranchManager) != null)
            {
                var branchGuid = new ATGuid(a_objectID);

                InitParamFromConfigGroup(bm.BranchQuery(branchGuid, false),
                    bm.ConfigGroupGetNew(branchGuid), param);
            }

            return param;
        }
    }
}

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
            CFGConfigGroup atg = a_param as CFGConfigGroup;

            try
            {
                if ((atg) != null)
                {
                    User.IATBranchManager bm;

                    if ((bm = Config.Base.Branch.BranchManager) != null)
                    {
                        if (atg.Id.Equals(ATGuid.EmptyGuid().ToString()))
                        {
                            var n = bm.ConfigGroupGetNew(new ATGuid(a_objectID));

                            InitConfigGroupFromParam(n, atg);
                            bm.ConfigGroupCreateNew(new ATGuid(a_objectID), n);
                            atg.GuidAnnouncement = n.GuidAnnouncement;
                            atg.GuidClient = n.GuidClient;
                            atg.GuidCollaboration = n.GuidCollaboration;
                            atg.GuidContactList = n.GuidContactList;
                            atg.GuidFax = n.GuidFax;
                            atg.GuidInstantMessaging = n.GuidInstantMessaging;
                            atg.GuidLanguage = n.GuidLanguage;
                            atg.GuidMobileControl = n.GuidMobileControl;
                            atg.GuidPasswordComplexity = n.GuidPasswordComplexity;
                            atg.GuidPresence = n.GuidPresence;
                            atg.GuidSms = n.GuidSms;
                            atg.GuidTelephony = n.GuidTelephony;
                            atg.GuidTemplateContainer = n.GuidTemplateContainer;
                            atg.GuidVoicemail = n.GuidVoicemail;
                            atg.GuidFederation = n.GuidFederation;
                            atg.Id = n.ObjectGuid.ToString();
                        }
                        else
                        {
                            ATConfigGroup g = bm.ConfigGroupQuery(new ATGuid(atg.Id), false, true, false);

                            InitConfigGroupFromParam(g, atg);
                            bm.ConfigGroupUpdate(g, ATGuid.Empty, string.Empty, new List<Tuple<string, string, string>>());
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
                Config.LogConfig.Generic.LOG_ERROR("ActionConfigGroupNew.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }

            return new ATVisualActionResultOk(atg);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var r = BuildVisualActionInfo(a_objectType, new[] { "Branch.ObjectType" });

            r.AddProperty("HeaderMenuAction", true);
            r.AddProperty("Separator", true);

            return r;
        }


        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGConfigGroup pco = new CFGConfigGroup();
            User.IATBranchManager bm;

            if ((bm = Config.Base.Branch.BranchManager) != null)
            {
                var did = new ATGuid(a_objectID);

                InitParamFromConfigGroup(bm.BranchQuery(did, false),
                    bm.ConfigGroupGetNew(did), pco);
            }

            return pco;
        }
    }
}

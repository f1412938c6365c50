using System;
using System.Collections.Generic;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Telephony.Config;

using CALBEREL.Atlas.ExtensionMethods.String;
namespace CALBEREL.Atlas.Visualization.Config.ConfigGroup
{
    using Config = CALBEREL.Atlas.Config;
    using User = CALBEREL.Atlas.User;
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.VisualActionProperties,
        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    internal class ActionConfigGroupProperties : ActionConfigGroupBase
    {
        internal ActionConfigGroupProperties() : base()
        {
        }

        public override string ActionID
        {
            get { return "ConfigGroup.ActionProperties"; }
        }

        public override string DisplayName
        {
            get { return Config.Base.ResX.Ids_ActionConfigGroupProperties; }
        }

        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGConfigGroup atg = a_param as CFGConfigGroup;

            try
            {
                if (atg != null && ((ATVisualParamObject)atg).HasChanged())
                {
                    User.IATBranchManager bm;

                    if ((bm = Config.Base.Branch.BranchManager) != null)
                    {
                        var n = bm.ConfigGroupQuery(new ATGuid(a_objectID), true, true, false);

                        InitConfigGroupFromParam(n, atg);
                        bm.ConfigGroupUpdateNameAndDescription(n.ObjectGuid, n.Name, n.Description);
                    }
                }
            }
            catch (Security.ATSecurityException se)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(se.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                Config.LogConfig.Generic.LOG_ERROR("ActionConfigGroupProperties.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }

            return new ATVisualActionResultOk(atg);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            var r = BuildVisualActionInfo(a_objectType, new[] { "ConfigGroup.ObjectType" });

            r.AddProperty("HeaderMenuAction", true);

            return r;
        }

        public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
        {
            CFGConfigGroup pco = (CFGConfigGroup)GetParameter(null, a_objectID);

            Dictionary<string, ATVisualGenericParameter> l = new Dictionary<string, ATVisualGenericParameter>();

            l.Add("Name", new ATVisualGenericParameter("Name", "System.String", pco.Name));
            l.Add("Description", new ATVisualGenericParameter("Description", "System.String", pco.Description));

            var gp = new ATVisualParamGeneric(l);

            return gp;
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGConfigGroup pco = new CFGConfigGroup();
            User.IATBranchManager bm;

            if ((bm = Config.Base.Branch.BranchManager) != null)
            {
                var g = bm.ConfigGroupQuery(new ATGuid(a_objectID), true, true, false);

                InitParamFromConfigGroup(bm.BranchQuery(g.GuidBranch, false), g, pco);
            }

            pco.AddChangeListener();

            return pco;
        }
    }
}

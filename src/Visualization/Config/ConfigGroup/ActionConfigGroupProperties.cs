/*
 * Shows and saves the name and description of an existing config group. GetParameter loads the
 * group by its GUID, together with its branch, into a CFGConfigGroup and then attaches a change
 * listener. Execute writes back only when HasChanged reports an edit, and GetGenericParameter
 * exposes the same two fields in generic form.
 */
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
            CFGConfigGroup param = a_param as CFGConfigGroup;

            try
            {
                // An unchanged or wrongly typed parameter skips every write and still returns Ok.
                if (param != null && param.HasChanged())
                {
                    User.IATBranchManager bm;

                    if ((bm = Config.Base.Branch.BranchManager) != null)
                    {
                        var configGroup = bm.ConfigGroupQuery(new ATGuid(a_objectID), true, true, false);

                        // Every field from the parameter is applied to the loaded group, but only
                        // name and description are persisted on the next line; other edits carried
                        // in the parameter are not stored by this action.
                        InitConfigGroupFromParam(configGroup, param);
                        bm.ConfigGroupUpdateNameAndDescription(configGroup.ObjectGuid, configGroup.Name, configGroup.Description);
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

            return new ATVisualActionResultOk(param);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            // Uses ConfigGroup.ObjectType, since the object ID here is a config group GUID rather
            // than a branch GUID.
            var r = BuildVisualActionInfo(a_objectType, new[] { "ConfigGroup.ObjectType" });

            r.AddProperty("HeaderMenuAction", true);

            return r;
        }

        public override ATVisualParamGeneric GetGenericParameter(string a_containerID, string a_objectID)
        {
            // Reuses GetParameter so the generic view shows the same values as the dialog; the
            // container ID is not needed for loading.
            CFGConfigGroup param = (CFGConfigGroup)GetParameter(null, a_objectID);

            Dictionary<string, ATVisualGenericParameter> l = new Dictionary<string, ATVisualGenericParameter>();

            l.Add("Name", new ATVisualGenericParameter("Name", "System.String", param.Name));
            l.Add("Description", new ATVisualGenericParameter("Description", "System.String", param.Description));

            return new ATVisualParamGeneric(l);
        }

        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            CFGConfigGroup param = new CFGConfigGroup();
            User.IATBranchManager bm;

            if ((bm = Config.Base.Branch.BranchManager) != null)
            {
                var configGroup = bm.ConfigGroupQuery(new ATGuid(a_objectID), true, true, false);

                // The branch is looked up through the group's GuidBranch rather than through an
                // argument.
                InitParamFromConfigGroup(bm.BranchQuery(configGroup.GuidBranch, false), configGroup, param);
            }

            // Attached only after the fields are loaded from the stored group; Execute later asks
            // this object HasChanged before writing anything.
            param.AddChangeListener();

            return param;
        }
    }
}

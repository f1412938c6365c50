/*
 * Provides shared helpers for team group actions that move data between a CLTeamContainerSerial
 * and the CFGTeamsGroup parameter object used for editing. GetParameter builds an empty parameter
 * from the per-view user limit and the relationship types for a team type. InitParamFromTeam
 * copies a team into it and registers field labels, choosing the observer, first-role and
 * view-option labels by team type. InitTeamFromParam copies the edits back. Member guids become
 * list items through ResolveMember on the way in, and are rebuilt from each item's Key on the way
 * out.
 */
namespace CALBEREL.Atlas.Visualization.Config.Teams
{
    using System;
    using System.Linq;
    using CALBEREL.Atlas.Config.Base;
    using static CALBEREL.Atlas.Config.Base.Branch;
    using static CALBEREL.Atlas.Config.Base.ConfigGroup;
    using static CALBEREL.Atlas.Config.Base.Team;
    using static CALBEREL.Atlas.Config.Base.User;
    using CALBEREL.Atlas.ContactList.Team;
    using CALBEREL.Atlas.Container;
    using CALBEREL.Atlas.User;

    /// <summary>
    /// Base class for all teams group actions 
    /// </summary>
    internal abstract class ActionTeamsGroupBase : ATVisualAction
    {
        /// <summary>
        /// Returns the parameter 
        /// </summary>
        /// <param name="teamType">Team type</param>
        /// <returns>CFGTeamsGroup</returns>
        protected CFGTeamsGroup GetParameter(CLTeamType teamType)
        {
            // Both list arguments are built from the relationship types of the same team type.
            CFGTeamsGroup param = new CFGTeamsGroup(
                TeamAdminManager.GetMaximumUserCountPerView(),
                UserManager.GetUserRelationshipTypes(TeamAdminManager.GetRelationshipTypes(teamType)),
                UserManager.GetUserRelationshipTypes(TeamAdminManager.GetRelationshipTypes(teamType)));
            return param;
        }

        /// <summary>
        /// Initializes the parameter from a team 
        /// </summary>
        /// <param name="team">Team</param>
        /// <param name="param">Parameter</param>
        protected void InitParamFromTeam(CLTeamContainerSerial team, CFGTeamsGroup param)
        {
            param.Description = team.Description;
            param.Name = team.Name;
            param.ObjectGuid = team.ObjectGuid;
            param.TeamType = team.TeamType;
            param.ViewOption = team.ViewOption;
            // Each member guid is resolved separately through branch and user lookups, so the work
            // grows with the number of members.
            param.InViewGroup = team.InViewGroup.Select(
                i => this.ResolveMember(i)).ToList();
            param.ObserverGroup = team.ObserverGroup.Select(
                i => this.ResolveMember(i)).ToList();
            // Roles are held as enum names; InitTeamFromParam parses them back case-insensitively.
            param.RoleFirst = Enum.GetName(typeof(ATUserRelationshipType), team.RoleFirst);
            param.RoleSecond = Enum.GetName(typeof(ATUserRelationshipType), team.RoleSecond);

            // These four labels are registered for every team type.
            param.SetParameterInfo(new ATVisualParameterInfo("Description",
                ResX.Ids_Description, false,                 
                string.Empty)); 
            param.SetParameterInfo(new ATVisualParameterInfo("Name",
                ResX.Ids_Name, true,                 
                string.Empty)); 
            param.SetParameterInfo(new ATVisualParameterInfo("InViewGroup", 
                ResX.Ids_TeamsGroupInViewGroup, false,                 
                string.Empty)); 
            param.SetParameterInfo(new ATVisualParameterInfo("RoleSecond", 
                ResX.Ids_TeamsGroupRoleSecond, true,                 
                string.Empty));

            // Only Workgroup and MonitoringGroup receive labels for ObserverGroup, RoleFirst and
            // ViewOption; other team types get none of the three.
            switch (team.TeamType)
            {
                case CLTeamType.Workgroup:
                    param.SetParameterInfo(new ATVisualParameterInfo("ObserverGroup",
                        ResX.Ids_TeamsGroupObserverGroupWorkgroup, false,                         
                        string.Empty)); 
                    param.SetParameterInfo(new ATVisualParameterInfo("RoleFirst",
                        ResX.Ids_TeamsGroupRoleFirstWorkgroup, true,                         
                        string.Empty)); 
                    param.SetParameterInfo(new ATVisualParameterInfo("ViewOption",
                        ResX.Ids_TeamsGroupViewOptionWorkgroup, true,                         
                        string.Empty)); 
                    break;
                case CLTeamType.MonitoringGroup:
                    param.SetParameterInfo(new ATVisualParameterInfo("ObserverGroup",
                        ResX.Ids_TeamsGroupObserverGroupMonitoringGroup, false,                         
                        string.Empty)); 
                    param.SetParameterInfo(new ATVisualParameterInfo("RoleFirst",
                        ResX.Ids_TeamsGroupRoleFirstMonitoringGroup, true,                         
                        string.Empty)); 
                    param.SetParameterInfo(new ATVisualParameterInfo("ViewOption",
                        ResX.Ids_TeamsGroupViewOptionMonitoringGroup, true,                         
                        string.Empty)); 
                    break;
            }
        }  

        /// <summary>
        /// Initializes the team from a parameter 
        /// </summary>
        /// <param name="team">Team</param>
        /// <param name="param">Parameter</param>
        protected void InitTeamFromParam(CLTeamContainerSerial team, CFGTeamsGroup param)
        {
            // ObjectGuid and TeamType are not copied back, so the team keeps its own identity and
            // type.
            team.Description = param.Description;
            team.Name = param.Name;
            team.ViewOption = param.ViewOption;
            // Only each item's Key is used; the names and properties set by ResolveMember are
            // dropped.
            team.InViewGroup = param.InViewGroup.Select(
                i => new ATGuid(i.Key)).ToList();
            team.ObserverGroup = param.ObserverGroup.Select(
                i => new ATGuid(i.Key)).ToList();
            // Enum.Parse throws for a null or undefined name, so the parameter must carry a valid
            // role name.
            team.RoleFirst = (ATUserRelationshipType)Enum.Parse(typeof(ATUserRelationshipType), param.RoleFirst, true);
            team.RoleSecond = (ATUserRelationshipType)Enum.Parse(typeof(ATUserRelationshipType), param.RoleSecond, true);
        }

        /// <summary>
        /// Resolves the name for guid 
        /// </summary>
        /// <param name="member">GUID</param>
        /// <returns>Name</returns>
        private ATVisualListItem ResolveMember(ATGuid member)
        {
            // These defaults remain for any field that the branch taken below does not set.
            bool interlock = false;
            ATConfigGroup configGroup = null;
            string path = string.Empty;
            string name = string.Empty;
            string objectType = string.Empty;
            // try to resolve as config group
            try
            {
                // Any failure is swallowed and leaves configGroup null, which sends the guid down
                // the user path.
                configGroup = BranchManager.ConfigGroupQuery(member, false, false, true);
            }
            catch
            {
                // no exception handling necessary
            }
            // try to resolve as user
            if (configGroup == null)
            {
                // The user lookup has no try block, so an error here propagates to the caller.
                ATUserSerial user = UserManager.UserGet(member, ATUserIncludeFlag.ConflictInfo, false, ATUserIncludeFlag.None);
                interlock = user.Interlock;
                path = UserManager.UserGetConfigGroupPath(member);
                name = UserManager.UserGetName(user, true, false);
                objectType = "User.ObjectType";
            }
            else
            {
                path = ConfigGroupManager.GetPath(member);
                // A config group without a default group is shown as all users of its branch; if
                // the branch query fails, the count shown is 0.
                if (configGroup.ConfigGroupDefault == null)
                {
                    ATBranch branch = null;
                    try
                    {
                        branch = BranchManager.BranchQuery(configGroup.GuidBranch, true);
                    }
                    catch
                    {
                        // exception can be ignored at this place 
                    }
                    objectType = "Branch.ObjectType";                    
                    name = ResX.Ids_FilterAllUsersFromBranch(path, (branch == null) ? 0 : branch.UserCount);
                }
                else
                {
                    objectType = "ConfigGroup.ObjectType";
                    name = ResX.Ids_FilterAllUsersFromConfigGroup(path, configGroup.UserCount);
                }
            }

            // The item's key is the member guid, which InitTeamFromParam reads back; the
            // properties carry the lock state, path and object type.
            ATVisualListItem item = new ATVisualListItem(member, name, false);
            item.Properties.Add("AccountLocked", interlock.ToString());
            item.Properties.Add("ConfigGroup", path);
            item.Properties.Add("ObjectType", objectType);
            return item;            
        }
    }
}

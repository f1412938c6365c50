/*
 * Edits an existing team of either type as the default Edit action of a team node. GetParameter
 * loads the team by the GUID in a_objectID, builds the parameter for that team's own type, fills
 * it and attaches a change listener. Execute writes back only when HasChanged() reports edits: it
 * reloads the team by the same GUID, applies the parameter through InitTeamFromParam and saves it.
 * Failures in Execute are returned as ATVisualActionResultError.
 */
using System;
using System.Collections.Generic;

using CALBEREL.Atlas.ContactList.Team;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Teams
{
	#region Actionen im Action-Container///////////////////////////////////////////////////////////////////

	#region ActionTeamsGroupProperties

	/// <summary>
	/// Aktion: ActionTeamsGroupProperties.
	/// </summary>
	[ATVisualActionType(ActionType = ATVisualActionTypes.IdPropertiesBool,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NeedsNothing)]
	class ActionTeamsGroupProperties : ActionTeamsGroupBase
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Constructors
		/// </summary>
		internal ActionTeamsGroupProperties() : base() {}

		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// ActionID
		/// </summary>
		public override string ActionID
		{
			get { return CFGTreeIDs.Teams_Group_ActionIdProperties; }
		}

		/// <summary>
		/// DisplayName
		/// </summary>
		public override string DisplayName
		{
			get { return ResX.Ids_MenuActionTeamsGroupProperties; }
		}

		#endregion
		#region Methoden /////////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Action ausführen
		/// </summary>
		/// <param name="a_containerID">Eltern-ContainerID</param>
		/// <param name="a_objectID">Objekt-ID</param>
		/// <param name="a_param">Action-Parameter</param>
		/// <returns>Ergebnis</returns>
		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			CFGTeamsGroup teamsGroup = a_param as CFGTeamsGroup;
			try
			{
				// An unchanged or non-CFGTeamsGroup parameter skips the whole save and goes
				// straight to the Ok result.
				if (teamsGroup != null && teamsGroup.HasChanged())
				{
					ICLTeamAdminManager teamAdminManager = Team.TeamAdminManager;
					if (teamAdminManager != null)
					{
						// new Guid throws for a null or malformed a_objectID. The general catch
						// below turns that into an error result.
						CLTeamContainerSerial team = teamAdminManager.GetTeam(new Guid(a_objectID));

						// A GUID with no stored team saves nothing and still returns Ok.
						if (team != null)
						{
							InitTeamFromParam(team, teamsGroup);
							teamAdminManager.SaveOrUpdate(team);
						}
					}
				}
			}
			catch (ATSecurityException ex)
			{
				// The specific ATSecurityException has to precede the general catch, and it
				// reports its text through GetExceptionMessage().
				return new ATVisualActionResultError(
					new ATVisualParamObjectError(ex.GetExceptionMessage()));
			}
			catch (Exception ex)
			{
				return new ATVisualActionResultError(
					new ATVisualParamObjectError(ex.Message));
			}

			return new ATVisualActionResultOk(teamsGroup);
		}

		/// <summary>
		/// Action-Info holen.
		/// </summary>
		/// <param name="a_objectID">Objekt-ID</param>
		/// <param name="a_objectType">Objekt-Typ</param>
		/// <param name="a_objectInfo">Objekt-Info</param>
		/// <returns>Action-Info</returns>
		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(ActionID, DisplayName);

			// The DefaultAction flag marks this as the action to pick for the node, unlike the two
			// new-group actions, which set a Group instead.
			visualActionInfo.AddProperty("DefaultAction", true);

			visualActionInfo.AddProperty("DisplayStyle",
				ATVisualServices.EnDisplayStyle.Edit);
			return visualActionInfo;
		}

		/// <summary>
		/// Parameter holen.
		/// </summary>
		/// <param name="a_containerID">Eltern-Container-ID</param>
		/// <param name="a_objectID">Objekt-ID</param>
		/// <returns>Parameter</returns>
		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// Unlike Execute, this has no try block, so a malformed a_objectID throws out of
			// GetParameter.
			CLTeamContainerSerial team = Team.TeamAdminManager.GetTeam(new Guid(a_objectID));
			if (team == null)
			{
				// A missing team yields null rather than an error parameter.
				return null;
			}
			// The parameter is chosen by the stored team's TeamType, so this one action serves
			// both workgroups and monitoring groups.
			CFGTeamsGroup outTeam = GetParameter(team.TeamType);
			InitParamFromTeam(team, outTeam);

			// The listener is attached only after InitParamFromTeam, the same order
			// ActionTemplateBaseContactList keeps, so Execute's HasChanged() sees user edits and
			// not the loading itself.
			outTeam.AddChangeListener();
			return outTeam;
		}

		#endregion
	}

	#endregion

	#endregion
}

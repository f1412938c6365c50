/*
 * Provides a hidden action that tells whether the team admin manager currently reports any team
 * warnings. GetParameter wraps that answer in an ATVisualParamBoolean, which matches the
 * IdPropertiesBool action type. Execute does nothing and always returns Ok. Unlike the other team
 * actions, this class derives directly from ATVisualAction.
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

	#region ActionTeamsGroupWarnings

	/// <summary>
	/// Aktion: ActionTeamsGroupWarnings.
	/// </summary>
	[ATVisualActionType(ActionType = ATVisualActionTypes.IdPropertiesBool,
		ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.NeedsNothing)]
	class ActionTeamsGroupWarnings : ATVisualAction
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Constructors
		/// </summary>
		internal ActionTeamsGroupWarnings() : base() {}

		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// ActionID
		/// </summary>
		public override string ActionID
		{
			get { return CFGTreeIDs.Teams_Group_Container_ActionIdWarnings; }
		}

		/// <summary>
		/// DisplayName
		/// </summary>
		public override string DisplayName
		{
			// The display name is empty because the action is never shown; GetActionInfo marks it
			// Hidden.
			get { return string.Empty; }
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
			// Nothing is saved; the action exists only to deliver the flag from GetParameter.
			return new ATVisualActionResultOk();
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
			// The Hidden property keeps this action out of the visible action list.
			visualActionInfo.AddProperty("Hidden", true);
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
			// The dictionary is keyed by Guid with an ATResourceString per entry, but only its
			// presence and size are used here.
			Dictionary<Guid, Resource.ATResourceString> teamWarnings = Team.TeamAdminManager.GetTeamWarnings();
			// This is true only for a non-null dictionary with at least one entry. For example, a
			// null result or zero entries both give false, and three entries give true.
			return new ATVisualParamBoolean(teamWarnings != null && teamWarnings.Count > 0);
		}

		#endregion
	}

	#endregion

	#endregion
}

using System;
using System.Collections.Generic;

using CALBEREL.Atlas.ContactList.Team;

namespace CALBEREL.Atlas.Visualization.Config.Teams
{
	/// <summary>
	/// Parameter einer Gruppe des Kontaktlisten-Moduls (Arbeitsgruppe oder Beobachtungsgruppe)
	/// </summary>
	[Serializable]
	public class CFGTeamsGroup : ATVisualParamObject
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Leerer Parameter (z.B. für die Daten einer Ressource in der Liste)
		/// </summary>
		public CFGTeamsGroup()
		{
		}

		/// <summary>
		/// Parameter für den Dialog
		/// </summary>
		/// <param name="a_maximumUserCountPerView">Maximale Anzahl Benutzer, die eine Gruppe einem Benutzer zeigt</param>
		/// <param name="a_roleFirstValues">Auswählbare Beziehungen der Beobachter zu den Mitgliedern</param>
		/// <param name="a_roleSecondValues">Auswählbare Beziehungen der Mitglieder untereinander</param>
		public CFGTeamsGroup(int a_maximumUserCountPerView, List<ATVisualListItem> a_roleFirstValues, List<ATVisualListItem> a_roleSecondValues)
		{
			// Dialog variant: null value lists are replaced by empty ones so the dialog can always
			// enumerate the selectable roles.
			MaximumUserCountPerView = a_maximumUserCountPerView;
			RoleFirstValues = a_roleFirstValues ?? new List<ATVisualListItem>();
			RoleSecondValues = a_roleSecondValues ?? new List<ATVisualListItem>();
		}

		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		public ATGuid ObjectGuid { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public CLTeamType TeamType { get; set; }

		/// <summary>
		/// Die Gruppe wird in der Kontaktliste angezeigt
		/// </summary>
		public bool ViewOption { get; set; }

		/// <summary>
		/// Mitglieder (Benutzer, Konfigurationsgruppen, Standorte)
		/// </summary>
		public List<ATVisualListItem> InViewGroup { get; set; } = new List<ATVisualListItem>();

		/// <summary>
		/// Beobachter (Benutzer, Konfigurationsgruppen, Standorte)
		/// </summary>
		public List<ATVisualListItem> ObserverGroup { get; set; } = new List<ATVisualListItem>();

		/// <summary>
		/// Beziehung der Beobachter zu den Mitgliedern (Name aus ATUserRelationshipType)
		/// </summary>
		public string RoleFirst { get; set; }

		/// <summary>
		/// Beziehung der Mitglieder untereinander (Name aus ATUserRelationshipType)
		/// </summary>
		public string RoleSecond { get; set; }

		/// <summary>
		/// Selectable values for RoleFirst, filled by the dialog constructor; empty when the
		/// parameterless constructor is used.
		/// </summary>
		public List<ATVisualListItem> RoleFirstValues { get; set; } = new List<ATVisualListItem>();

		/// <summary>
		/// Selectable values for RoleSecond; same rules as RoleFirstValues.
		/// </summary>
		public List<ATVisualListItem> RoleSecondValues { get; set; } = new List<ATVisualListItem>();

		/// <summary>
		/// Upper bound on the users a group shows to one user; 0 when built with the parameterless
		/// constructor.
		/// </summary>
		public int MaximumUserCountPerView { get; set; }

		/// <summary>
		/// Aktuelle Warnung zur Gruppe, null wenn es keine gibt
		/// </summary>
		public string CurrentWarning { get; set; }

		#endregion
	}
}

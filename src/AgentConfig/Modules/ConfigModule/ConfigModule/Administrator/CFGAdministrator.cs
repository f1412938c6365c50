using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	/// <summary>
	/// Parameter eines Administrators (Eigenschaften, Neu)
	/// </summary>
	[Serializable]
	public class CFGAdministrator : ATVisualParamObject
	{
		#region constants

		/// <summary>
		/// Platzhalter, den der Client für ein unverändertes Kennwort zurückgibt
		/// </summary>
		public const string PasswordUnchanged = "***************";

		#endregion constants

		#region public attributes

		public string Id { get; set; }

		public string Accountname { get; set; }

		public string Description { get; set; }

		public string EMail { get; set; }

		public string Firstname { get; set; }

		public string Lastname { get; set; }

		public bool Locked { get; set; }

		public string LockDescription { get; set; }

		public bool IsDefaultAdmin { get; set; }

		public ATUserPasswordComplexity PasswordComplexity { get; set; }

		/// <summary>
		/// Das Kennwort wird nie ausgeliefert, der Client sieht nur den Platzhalter
		/// </summary>
		public string Password
		{
			get { return PasswordInternal == null ? null : PasswordUnchanged; }
			set { PasswordInternal = value; }
		}

		internal string PasswordInternal { get; private set; } = PasswordUnchanged;

		public bool RoleConfigConnector { get; set; }

		public bool RoleConfigVoicemail { get; set; }

		public bool RoleConfigWorkgroups { get; set; }

		public bool RoleDashboardDesigner { get; set; }

		public bool RoleDataProtectionOfficer { get; set; }

		public bool RoleTeamDeskEditor { get; set; }

		public bool RoleSuperadmin { get; set; }

		public List<ATVisualListItem> ListBranches { get; set; } = new List<ATVisualListItem>();

		#endregion public attributes
	}
}

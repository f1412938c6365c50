using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	/// <summary>
	/// Parameters of an administrator (properties, new)
	/// </summary>
	[Serializable]
	public class CFGAdministrator : ATVisualParamObject
	{
		#region constants

		/// <summary>
		/// Placeholder the client sends back for an unchanged password
		/// </summary>
		public const string PasswordUnchanged = "***************";

		#endregion constants

		#region constructor/destructor

		public CFGAdministrator()
		{
		}

		/// <summary>
		/// Data of an administrator for the list of administrators
		/// </summary>
		public CFGAdministrator(string a_id, string a_accountname, string a_description, string a_eMail, string a_firstname, string a_lastname, bool a_isDefaultAdmin, bool a_locked, bool a_roleSuperadmin)
		{
			Id = a_id;
			Accountname = a_accountname;
			Description = a_description;
			EMail = a_eMail;
			Firstname = a_firstname;
			Lastname = a_lastname;
			IsDefaultAdmin = a_isDefaultAdmin;
			Locked = a_locked;
			RoleSuperadmin = a_roleSuperadmin;
		}

		#endregion constructor/destructor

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
		/// The password is never sent out; the client only sees the placeholder
		/// </summary>
		public string Password
		{
			// Returns the placeholder whenever a password is held, and null only after null was
			// set. The setter stores whatever the client sends, including the placeholder itself.
			get { return PasswordInternal == null ? null : PasswordUnchanged; }
			set { PasswordInternal = value; }
		}

		/// <summary>
		/// Starts as the placeholder rather than null, so a new object reads back PasswordUnchanged
		/// until Password is set.
		/// </summary>
		internal string PasswordInternal { get; private set; } = PasswordUnchanged;

		public bool RoleConfigConnector { get; set; }

		public bool RoleConfigVoicemail { get; set; }

		public bool RoleConfigWorkgroups { get; set; }

		public bool RoleDashboardDesigner { get; set; }

		public bool RoleDataProtectionOfficer { get; set; }

		public bool RoleTeamDeskEditor { get; set; }

		public bool RoleSuperadmin { get; set; }

		/// <summary>
		/// Starts as an empty list, so it is not null after construction unless null is assigned.
		/// </summary>
		public List<ATVisualListItem> ListBranches { get; set; } = new List<ATVisualListItem>();

		#endregion public attributes
	}
}

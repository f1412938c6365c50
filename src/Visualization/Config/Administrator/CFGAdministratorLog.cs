/*
 * Holds one administrator log entry as a serializable parameter object: who made a change, which
 * object and container it touched, when, its description, and the admin's superadmin flag.
 */
using System;

namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	/// <summary>
	/// An entry of the administrator log
	/// </summary>
	[Serializable]
	public class CFGAdministratorLog : ATVisualParamObject
	{
		#region constructor/destructor

		/// <summary>
		/// Leaves every property at its default. ActionAdministratorLogDetails uses this
		/// constructor and then sets the properties one by one.
		/// </summary>
		public CFGAdministratorLog()
		{
		}

		public CFGAdministratorLog(string a_admin, string a_changedObject, string a_changedObjectContainer, DateTime a_created, string a_description, bool a_roleSuperadmin)
		{
			Admin = a_admin;
			ChangedObject = a_changedObject;
			ChangedObjectContainer = a_changedObjectContainer;
			Created = a_created;
			Description = a_description;
			RoleSuperadmin = a_roleSuperadmin;
		}

		#endregion constructor/destructor

		#region public attributes

		public string Admin { get; set; }

		public string ChangedObject { get; set; }

		public string ChangedObjectContainer { get; set; }

		public DateTime Created { get; set; }

		public string Description { get; set; }

		public bool RoleSuperadmin { get; set; }

		#endregion public attributes
	}
}

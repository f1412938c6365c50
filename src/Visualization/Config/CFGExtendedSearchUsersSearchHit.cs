using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// A hit of the "UsersSearch" filter: a user with the path of its config group
	/// </summary>
	[Serializable]
	public class CFGExtendedSearchUsersSearchHit
	{
		/// <summary>
		/// The arguments are first name, object ID, last name, path. The ID sits between the two
		/// names, so callers must keep this order.
		/// </summary>
		public CFGExtendedSearchUsersSearchHit(string a_firstName, string a_objectId, string a_lastName, string a_configGroupPath)
		{
			FirstName = a_firstName;
			ObjectId = a_objectId;
			LastName = a_lastName;
			ConfigGroupPath = a_configGroupPath;
		}

		public string FirstName { get; set; }

		public string ObjectId { get; set; }

		public string LastName { get; set; }

		public string ConfigGroupPath { get; set; }
	}
}

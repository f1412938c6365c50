using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
	/// <summary>
	/// Extra data of a user in the user list of a config group
	/// (numbers, message storage, chat, lock and license problems)
	/// </summary>
	[Serializable]
	public class CFGUserExtendedDatas : ATVisualParamObject
	{
		#region constructor/destructor

		/// <summary>
		/// Every field is set here at once. All arguments but a_interlock are strings, so a swapped
		/// pair still compiles and lands in the wrong property; keep the parameter order.
		/// </summary>
		public CFGUserExtendedDatas(string a_telephoneNumber, string a_faxNumber, string a_storageType, string a_syncType, string a_storageTypeParam, string a_chatAllowCall, bool a_interlock, string a_licenseProblem)
		{
			TelephoneNumber = a_telephoneNumber;
			FaxNumber = a_faxNumber;
			StorageType = a_storageType;
			SyncType = a_syncType;
			StorageTypeParam = a_storageTypeParam;
			ChatAllowCall = a_chatAllowCall;
			Interlock = a_interlock;
			LicenseProblem = a_licenseProblem;
		}

		#endregion constructor/destructor

		#region public attributes

		/// <summary>
		/// Kept as text exactly as passed in; this class checks no number format.
		/// </summary>
		public string TelephoneNumber { get; set; }

		public string FaxNumber { get; set; }

		/// <summary>
		/// Storage of the user's messages (storage type of the UM module)
		/// </summary>
		public string StorageType { get; set; }

		/// <summary>
		/// Sync type of the message storage
		/// </summary>
		public string SyncType { get; set; }

		/// <summary>
		/// Parameter of the storage type (e.g. the mailbox)
		/// </summary>
		public string StorageTypeParam { get; set; }

		/// <summary>
		/// Calls from the chat allowed
		/// </summary>
		public string ChatAllowCall { get; set; }

		/// <summary>
		/// The user is locked
		/// </summary>
		public bool Interlock { get; set; }

		/// <summary>
		/// Text of the user's license problems, null if there are none
		/// </summary>
		public string LicenseProblem { get; set; }

		#endregion public attributes
	}
}

using System;

namespace CALBEREL.Atlas.Visualization.Config.User
{
	/// <summary>
	/// Zusatzdaten eines Benutzers in der Benutzerliste einer Konfigurationsgruppe
	/// (Rufnummern, Ablage der Nachrichten, Chat, Sperre und Lizenzprobleme)
	/// </summary>
	[Serializable]
	public class CFGUserExtendedDatas : ATVisualParamObject
	{
		#region constructor/destructor

		public CFGUserExtendedDatas()
		{
		}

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

		public string TelephoneNumber { get; set; }

		public string FaxNumber { get; set; }

		/// <summary>
		/// Ablage der Nachrichten des Benutzers (Speichertyp des UM-Moduls)
		/// </summary>
		public string StorageType { get; set; }

		/// <summary>
		/// Synchronisationsart der Nachrichtenablage
		/// </summary>
		public string SyncType { get; set; }

		/// <summary>
		/// Parameter des Speichertyps (z.B. das Postfach)
		/// </summary>
		public string StorageTypeParam { get; set; }

		/// <summary>
		/// Anrufe aus dem Chat erlaubt
		/// </summary>
		public string ChatAllowCall { get; set; }

		/// <summary>
		/// Der Benutzer ist gesperrt
		/// </summary>
		public bool Interlock { get; set; }

		/// <summary>
		/// Text der Lizenzprobleme des Benutzers, null wenn es keine gibt
		/// </summary>
		public string LicenseProblem { get; set; }

		#endregion public attributes
	}
}

using System;
using System.Collections;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Auswahlwerte des Filters "MobileControl": die Mobile-Control-Anlagen und die Zertifikatszustände
	/// </summary>
	[Serializable]
	public class CFGExtendedSearchMobilePBXList : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// Die Mobile-Control-Anlagen (Schlüssel: GUID als Text, Wert: Name)
		/// </summary>
		public Hashtable MobilePBXTable { get; set; }

		/// <summary>
		/// Die Zertifikatszustände (Schlüssel: Wert von ATTMXPCertState, -1 = alle; Wert: Text)
		/// </summary>
		public Hashtable CertStateTable { get; set; }

		#endregion public attributes
	}
}

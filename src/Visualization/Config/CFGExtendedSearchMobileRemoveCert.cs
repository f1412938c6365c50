using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Parameter zum Löschen von Mobile-Control-Zertifikaten
	/// </summary>
	[Serializable]
	public class CFGExtendedSearchMobileRemoveCert : ATVisualParamObject
	{
		#region public attributes

		/// <summary>
		/// Die GUIDs der zu löschenden Zertifikate (Spalte "CertObjectID" des Suchergebnisses)
		/// </summary>
		public List<ATGuid> Guids { get; set; } = new List<ATGuid>();

		#endregion public attributes
	}
}

/*
 * Serializable parameter that carries only the server hardware ID, filled by
 * ActionLicenseOlive.GetParameter; the ID is null when reading it failed there.
 */
using System;

namespace CALBEREL.Atlas.Visualization.Config.License
{
	/// <summary>
	/// Parameter der Online-Lizenzierung (Olive): die Hardware-ID des Servers
	/// </summary>
	[Serializable]
	public class CFGLicenseOlive : ATVisualParamObject
	{
		#region Constructor //////////////////////////////////////////////////////////////////////////////

		public CFGLicenseOlive(string a_hardwareID)
		{
			HardwareID = a_hardwareID;
		}
		#endregion
		#region Properties ///////////////////////////////////////////////////////////////////////////////

		public string HardwareID { get; set; }
		#endregion
	}
}

using System;

namespace CALBEREL.Atlas.Visualization.Config
{
	/// <summary>
	/// Parameter zum Aktualisieren des Status aller Mobile-Control-Zertifikate
	/// </summary>
	[Serializable]
	public class CFGExtendedSearchRefreshMobileCert : ATVisualParamObject
	{
	}
}

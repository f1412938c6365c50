using System;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  /// <summary>
  /// Ein FMC-Gateway (FreeSWITCH-Gateway zu einer TK-Anlage), wie es der FMC-Dialog zur Auswahl anbietet
  /// </summary>
  [Serializable]
  public class CFGFMCConfigurationParam_FMCGateway : ATVisualParamObject
  {
    /// <summary>
    /// Both values are stored as given; neither is checked for null or empty.
    /// </summary>
    public CFGFMCConfigurationParam_FMCGateway(string a_guid, string a_name)
    {
      Guid = a_guid;
      Name = a_name;
    }

    public string Guid { get; set; }

    public string Name { get; set; }
  }
}

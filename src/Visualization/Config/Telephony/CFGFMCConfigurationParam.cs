using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  /// <summary>
  /// Parameter des FMC-Dialogs (AnyDevice/Softphone): die FMC-Gateways nach ihrer GUID
  /// </summary>
  [Serializable]
  public class CFGFMCConfigurationParam : ATVisualParamObject
  {
    /// <summary>
    /// A null map becomes an empty one, so FMCGateways is non-null after construction. The map
    /// passed in is stored, not copied, so later changes to it show here.
    /// </summary>
    public CFGFMCConfigurationParam(Dictionary<string, CFGFMCConfigurationParam_FMCGateway> a_fmcGateways, bool a_readOnly, bool a_sipSoftphoneConfigurationEnabled)
    {
      FMCGateways = a_fmcGateways ?? new Dictionary<string, CFGFMCConfigurationParam_FMCGateway>();
      ReadOnly = a_readOnly;
      SipSoftphoneConfigurationEnabled = a_sipSoftphoneConfigurationEnabled;
    }

    /// <summary>
    /// Die FMC-Gateways nach ihrer GUID, nach Namen sortiert
    /// </summary>
    public Dictionary<string, CFGFMCConfigurationParam_FMCGateway> FMCGateways { get; set; }

    /// <summary>
    /// Der Dialog zeigt die Einstellungen nur an
    /// </summary>
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Die Zugangsdaten des SIP-Softphones sind einstellbar
    /// </summary>
    public bool SipSoftphoneConfigurationEnabled { get; set; }
  }
}

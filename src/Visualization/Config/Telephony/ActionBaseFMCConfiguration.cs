/*
 * Supplies the parameter object for the FMC configuration dialogs. Each read of FMCGateways builds
 * a fresh map of PBX gateways that have sync enabled for the FMC device-configuration feature,
 * sorted by name and keyed by Guid string. GetParameter passes that map to
 * CFGFMCConfigurationParam together with the softphone configuration switch. Execute does no work
 * and reports success, and logging is switched off for actions of this type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
  [ATVisualActionLogging(LoggingEnabled = false)]
  internal abstract class ActionBaseFMCConfiguration : ActionBase
  {
    internal ActionBaseFMCConfiguration()
        : base ()
    {
    }

    /// <summary>
    /// Recomputed on every read with a new config manager and a fresh PBX query; nothing is cached
    /// between calls.
    /// </summary>
    private Dictionary<string, CFGFMCConfigurationParam_FMCGateway> FMCGateways
    // ----------------------------------------------------------------------------
    {
      get 
      {
        Dictionary<string, CFGFMCConfigurationParam_FMCGateway> fmcAllGateways = new Dictionary<string, CFGFMCConfigurationParam_FMCGateway>();

        IATTConfigManager configManager = null;
        configManager = new ATTConfigManager(true);
        if(configManager != null)
        {
          IATTPBXManager pbxManager = null;
          if ((pbxManager = configManager.PBXManager) != null)
          {
            // The feature filter is passed as the decimal string of the enum's integer value.
            ArrayList queryResult = pbxManager.Query(ATTPBXQueryParam.PBXGatewaysSyncEnabled, (Convert.ToString((int)ATInstallationFeatures.FMCPBXdeviceConfigCTI)));

            if ((queryResult != null) && (queryResult.Count > 0))
            {
              List<ATTPBXObjectSerial> pbxGatewaysAscending = new List<ATTPBXObjectSerial>();
              IEnumerator enumerator = queryResult.GetEnumerator();
              while (enumerator.MoveNext())
              {
                pbxGatewaysAscending.Add((ATTPBXObjectSerial)enumerator.Current);
              }
              // Ordering by Name first means gateways are added alphabetically. Two gateways with
              // the same Guid would make Dictionary.Add throw.
              foreach(ATTPBXObjectSerial pbxGateway in pbxGatewaysAscending.OrderBy(item => item.Name))
              {
                var ptrFMCPBXGateway = new ATTConfigPBX.FreeSwitchGateway(pbxGateway);
                fmcAllGateways.Add(ptrFMCPBXGateway.Guid.ToString(), new CFGFMCConfigurationParam_FMCGateway(ptrFMCPBXGateway.Guid.ToString(), ptrFMCPBXGateway.Name));
                // The wrapper is detached once its Guid and Name have been copied into the
                // parameter entry.
                ptrFMCPBXGateway.Detach();
              }
            }
          }
        }

        return fmcAllGateways;
      }
    }

    public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
    // -------------------------------------------------------------------------------------------------------------------
    {
      return (new ATVisualActionResultOk());
    }

    public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
    // ---------------------------------------------------------------------------------------
    {
      // Each call triggers a new gateway query through FMCGateways.
      return (new CFGFMCConfigurationParam(FMCGateways, false, ATConfigFile.SipSoftphoneConfigurationEnabled));
    }
  }
}

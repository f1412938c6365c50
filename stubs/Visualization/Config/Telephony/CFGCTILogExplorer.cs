// Stand-in for the Atlas server: the explorer of the PBX logs: one "Log.PBX" resource for each PBX
// of the telephony configuration, under the PBX log container.
using System;
using System.Linq;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    public class CFGCTILogExplorer : ICFGCTILogExplorer
    {
        public const string ContainerID = "00000000-0000-0000-0000-000000000285";
        public const string ObjectType = "Log.PBX";

        public static CFGCTILogExplorer Instance { get; } = new CFGCTILogExplorer();

        private CFGCTILogExplorer()
        {
        }

        public IATVisualResourceContainer GetPBXContextList()
        {
            return new ATVisualTransportContainer(new ATVisualResourceCollection(
                ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager.Query(ATTPBXQueryParam.All, string.Empty)
                    .Cast<ATTPBXObjectSerial>()
                    .Select(CreateResource)));
        }

        public IATVisualObject GetResource(string a_objectID, string a_objectType)
        {
            if (a_objectType != ObjectType || !ATGuid.IsValidGuid(a_objectID))
            {
                return null;
            }

            ATTPBXObjectSerial pbx = ConfigVisTelephonyServices.GetTelephonyConfigManager().PBXManager.Query(ATTPBXQueryParam.All, string.Empty)
                .Cast<ATTPBXObjectSerial>()
                .FirstOrDefault(p => p.Guid == new ATGuid(a_objectID));
            return pbx == null ? null : CreateResource(pbx);
        }

        private static IATVisualObject CreateResource(ATTPBXObjectSerial a_pbx)
        {
            return new ATVisualResource(a_pbx.Name, a_pbx.Description, ContainerID, a_pbx.Guid.ToString(), ObjectType, ActionManagerTelConfig.Instance, null);
        }
    }
}

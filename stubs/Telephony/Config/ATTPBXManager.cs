// Stand-in for the Atlas server: the PBXs of the telephony configuration, directory objects
// (class "calberelAtlasTPBX") in the PBX container.
using System;
using System.Collections;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTPBXManager : IATTPBXManager
    {
        public const string ObjectClass = "calberelAtlasTPBX";

        public static readonly ATGuid ContainerPBXGuid = new ATGuid("00000000-0000-0000-0000-000000000280");

        public static ATTPBXManager Instance { get; } = new ATTPBXManager();

        private ATTPBXManager()
        {
            if (!ATDirectoryServices.ObjectExists(ContainerPBXGuid))
            {
                ATDirectoryServices.CreateContainer(ContainerPBXGuid, ATDirectoryServices.ContainerRootGuid, "PBX");
            }
        }

        public ArrayList Query(ATTPBXQueryParam a_queryParam, string a_query)
        {
            var result = new ArrayList();
            foreach (ATTPBXObjectSerial pbx in ATDirectoryServices.GetChildObjects(ContainerPBXGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATTPBXObjectSerial)o.Data).Clone())
                .OrderBy(p => p.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                bool selected;
                switch (a_queryParam)
                {
                    case ATTPBXQueryParam.EnableAll:
                        selected = pbx.Enabled;
                        break;
                    case ATTPBXQueryParam.Name:
                        selected = (pbx.Name ?? string.Empty).IndexOf(a_query ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0;
                        break;
                    default:
                        selected = true;
                        break;
                }

                if (selected)
                {
                    result.Add(pbx);
                }
            }

            return result;
        }
    }
}

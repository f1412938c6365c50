// Stand-in for the Atlas server: the lines of the PBXs, directory objects (class
// "calberelAtlasTPBXLine") in the PBX line container.
using System;
using System.Collections;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTPBXLineManager : IATTPBXLineManager
    {
        public const string ObjectClass = "calberelAtlasTPBXLine";

        public static readonly ATGuid ContainerPBXLineGuid = new ATGuid("00000000-0000-0000-0000-000000000283");

        public static ATTPBXLineManager Instance { get; } = new ATTPBXLineManager();

        private ATTPBXLineManager()
        {
            if (!ATDirectoryServices.ObjectExists(ContainerPBXLineGuid))
            {
                ATDirectoryServices.CreateContainer(ContainerPBXLineGuid, ATDirectoryServices.ContainerRootGuid, "PBXLines");
            }
        }

        public ArrayList QueryPBX(ATGuid a_pbxGuid, ATTPBXLineQueryParam a_queryParam, string a_query)
        {
            string query = (a_query ?? string.Empty).Trim();
            bool allPBX = a_pbxGuid == null || a_pbxGuid.IsEmptyGuid;
            var result = new ArrayList();
            foreach (ATTPBXLineObjectSerial line in ATDirectoryServices.GetChildObjects(ContainerPBXLineGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATTPBXLineObjectSerial)o.Data).Clone())
                .Where(l => allPBX || l.PBXGuid.Equals(a_pbxGuid))
                .OrderBy(l => l.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                string name = line.Name ?? string.Empty;
                string address = line.LineAddress ?? string.Empty;
                bool selected;
                switch (a_queryParam)
                {
                    case ATTPBXLineQueryParam.LINE_BY_NAME:
                        selected = name.IndexOf(query, StringComparison.CurrentCultureIgnoreCase) >= 0;
                        break;
                    case ATTPBXLineQueryParam.LINE_BY_ADDRESS:
                        selected = address.StartsWith(query, StringComparison.OrdinalIgnoreCase);
                        break;
                    case ATTPBXLineQueryParam.LINE_BY_FULLTEXT:
                        selected = name.IndexOf(query, StringComparison.CurrentCultureIgnoreCase) >= 0
                            || address.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
                        break;
                    default:
                        selected = true;
                        break;
                }

                if (selected)
                {
                    result.Add(line);
                }
            }

            return result;
        }
    }
}

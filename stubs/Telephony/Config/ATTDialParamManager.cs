// Stand-in for the Atlas server: the dial parameter sets, directory objects (class
// "calberelAtlasTDialParam") in the dial parameter container; the default set exists from the start.
using System;
using System.Collections;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTDialParamManager : IATTDialParamManager
    {
        public const string ObjectClass = "calberelAtlasTDialParam";

        public static readonly ATGuid ContainerDialParamGuid = new ATGuid("00000000-0000-0000-0000-000000000713");
        public static readonly ATGuid DefaultDialParamGuid = new ATGuid("00000000-0000-0000-0000-000000000714");

        public static ATTDialParamManager Instance { get; } = new ATTDialParamManager();

        private ATTDialParamManager()
        {
            if (!ATDirectoryServices.ObjectExists(ContainerDialParamGuid))
            {
                ATDirectoryServices.CreateContainer(ContainerDialParamGuid, ATDirectoryServices.ContainerRootGuid, "DialParameters");
            }

            if (!ATDirectoryServices.ObjectExists(DefaultDialParamGuid))
            {
                var standard = new ATTDialParamObjectSerial { Guid = DefaultDialParamGuid, Name = "Default", Description = "Default dial parameters" };
                ATDirectoryServices.WriteObject(new ATDirectoryObject(standard.Guid, ContainerDialParamGuid, ObjectClass)
                {
                    Name = standard.Name,
                    Description = standard.Description,
                    Data = standard,
                });
            }
        }

        public ArrayList Query(ATTDialParamQueryParam a_queryParam, string a_query)
        {
            var result = new ArrayList();
            foreach (ATTDialParamObjectSerial dialParam in ATDirectoryServices.GetChildObjects(ContainerDialParamGuid, null, new[] { ObjectClass }, false)
                .Select(o => ((ATTDialParamObjectSerial)o.Data).Clone())
                .OrderBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                if (a_queryParam == ATTDialParamQueryParam.All
                    || (dialParam.Name ?? string.Empty).IndexOf(a_query ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    result.Add(dialParam);
                }
            }

            return result;
        }
    }
}

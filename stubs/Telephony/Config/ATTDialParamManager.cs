// Stand-in for the Atlas server: the dial parameter sets, directory objects (class
// "calberelAtlasDialParam") in the dial parameter container; the default set exists from the start.
using System;
using System.Collections;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Telephony.Config
{
    public class ATTDialParamManager : IATTDialParamManager
    {
        public const string ObjectClass = "calberelAtlasDialParam";

        public static readonly ATGuid ContainerDialParamGuid = new ATGuid("00000000-0000-0000-0000-000000000281");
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
                bool selected;
                switch (a_queryParam)
                {
                    case ATTDialParamQueryParam.All:
                        selected = true;
                        break;
                    case ATTDialParamQueryParam.GetDefaultDial:
                        selected = dialParam.Guid == DefaultDialParamGuid;
                        break;
                    case ATTDialParamQueryParam.DIAL_PARAM_AREACODE:
                        selected = (dialParam.AreaCode ?? string.Empty).StartsWith(a_query ?? string.Empty, StringComparison.Ordinal);
                        break;
                    default:
                        selected = (dialParam.Name ?? string.Empty).IndexOf(a_query ?? string.Empty, StringComparison.CurrentCultureIgnoreCase) >= 0;
                        break;
                }

                if (selected)
                {
                    result.Add(dialParam);
                }
            }

            return result;
        }

        public ATTDialParamObjectSerial GetNew()
        {
            return new ATTDialParamObjectSerial();
        }

        public void Create(ref ATTDialParamObjectSerial a_dialParam)
        {
            if (a_dialParam == null)
            {
                throw new ArgumentNullException("a_dialParam");
            }

            if (a_dialParam.Guid == null || a_dialParam.Guid.IsEmptyGuid)
            {
                a_dialParam.Guid = ATGuid.NewGuid();
            }

            Write(a_dialParam);
        }

        public void Modify(ref ATTDialParamObjectSerial a_dialParam)
        {
            if (a_dialParam == null || a_dialParam.Guid == null || !ATDirectoryServices.ObjectExists(a_dialParam.Guid))
            {
                throw new ArgumentException("The dial parameter set does not exist.", "a_dialParam");
            }

            Write(a_dialParam);
        }

        public void Delete(ATGuid a_dialParamGuid)
        {
            ATDirectoryObject entry = ATDirectoryServices.FindObject(a_dialParamGuid);
            if (entry != null && entry.IsOfClass(ObjectClass) && a_dialParamGuid != DefaultDialParamGuid)
            {
                ATDirectoryServices.DeleteObject(a_dialParamGuid);
            }
        }

        private static void Write(ATTDialParamObjectSerial a_dialParam)
        {
            ATDirectoryServices.WriteObject(new ATDirectoryObject(a_dialParam.Guid, ContainerDialParamGuid, ObjectClass)
            {
                Name = a_dialParam.Name,
                Description = a_dialParam.Description,
                Data = a_dialParam.Clone(),
            });
        }
    }
}

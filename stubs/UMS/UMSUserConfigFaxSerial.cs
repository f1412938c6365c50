// Stand-in for the Atlas server: the fax settings of a user in the UMS.
using System;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSUserConfigFaxSerial
    {
        public ATGuid UserGuid { get; set; } = ATGuid.EmptyGuid();

        public ATUserUmsCallingNumberSource FaxCallingNumberSource { get; set; }

        public string FaxNumber { get; set; } = string.Empty;

        public UMSUserConfigFaxSerial Clone()
        {
            return (UMSUserConfigFaxSerial)MemberwiseClone();
        }
    }
}

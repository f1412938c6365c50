// Stand-in for the Atlas server: a set of dial parameters (how numbers are dialled on a PBX).
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTDialParamObjectSerial
    {
        public ATTDialParamObjectSerial()
        {
            Guid = ATGuid.EmptyGuid();
        }

        public ATGuid Guid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public ATTDialParamObjectSerial Clone()
        {
            return (ATTDialParamObjectSerial)MemberwiseClone();
        }
    }
}

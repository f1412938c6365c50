// Stand-in for the Atlas server: a PBX of the telephony configuration.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTPBXObjectSerial
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        public ATTPBXType PBXType { get; set; }

        public bool Enabled { get; set; } = true;

        public ATTPBXObjectSerial Clone()
        {
            var clone = (ATTPBXObjectSerial)MemberwiseClone();
            clone.Guid = new ATGuid(Guid);
            return clone;
        }
    }
}

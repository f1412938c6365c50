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

        public string CountryCode { get; set; }

        public string AreaCode { get; set; }

        /// <summary>The PBX's own number (without the extensions).</summary>
        public string HomeNumber { get; set; }

        /// <summary>The length of the internal numbers.</summary>
        public int InternalCnoLength { get; set; }

        /// <summary>The trunk access code (the digit that gets an outside line).</summary>
        public string TrkAccessCode { get; set; }

        public ATTDialParamObjectSerial Clone()
        {
            return (ATTDialParamObjectSerial)MemberwiseClone();
        }
    }
}

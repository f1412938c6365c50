// Stand-in for the Atlas server: the settings of the UM module's ISDN gateway (the numbers under
// which the gateway takes faxes and voicemail).
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSISDNGatewaySerial
    {
        public string CountryCode { get; set; } = string.Empty;

        public string AreaCode { get; set; } = string.Empty;

        /// <summary>The trunk access code.</summary>
        public string LongDistanceAccess { get; set; } = string.Empty;

        /// <summary>The base numbers of the connection (without extensions).</summary>
        public List<string> BaseNumbers { get; set; } = new List<string>();

        public int LengthOfInternalNumbers { get; set; }

        /// <summary>The number of digits that come in as direct dial-in.</summary>
        public int DDINumberSize { get; set; }

        /// <summary>The number of digits of a local number (base number and extension).</summary>
        public int LocalAreaNumberSize { get; set; }

        public UMSISDNGatewaySerial Clone()
        {
            var clone = (UMSISDNGatewaySerial)MemberwiseClone();
            clone.BaseNumbers = new List<string>(BaseNumbers ?? new List<string>());
            return clone;
        }
    }
}

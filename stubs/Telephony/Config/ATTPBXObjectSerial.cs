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

        /// <summary>The days a certificate of the PBX is valid (Mobile Control PBXs).</summary>
        public int CertExpirationDays { get; set; } = 365;

        /// <summary>The configuration object code of the PBX, from its type.</summary>
        public ATTConfigObjectCode Code => PBXType == ATTPBXType.FreeSwitch ? ATTConfigObjectCode.PBX_FreeSwitch : ATTConfigObjectCode.PBX;

        /// <summary>FreeSWITCH gateway: conferences may run on it.</summary>
        public bool ConferencePermitted { get; set; }

        /// <summary>FreeSWITCH gateway: its conference dial-in numbers by two-letter language code.</summary>
        public System.Collections.Generic.Dictionary<string, string> ConferenceDialInNumbers { get; set; } = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>The dial parameter set of the PBX.</summary>
        public ATGuid DialParamGuid { get; set; } = ATGuid.EmptyGuid();

        public DateTime ModifyTimeStamp { get; set; }

        public string HostIPAddress { get; set; }

        public int Port { get; set; }

        /// <summary>The settings of the PBX's kind (ATTConfigPBX), by name.</summary>
        public System.Collections.Generic.Dictionary<string, string> VarConfig { get; set; } = new System.Collections.Generic.Dictionary<string, string>();

        public ATTPBXObjectSerial Clone()
        {
            var clone = (ATTPBXObjectSerial)MemberwiseClone();
            clone.VarConfig = new System.Collections.Generic.Dictionary<string, string>(VarConfig ?? new System.Collections.Generic.Dictionary<string, string>());
            clone.Guid = new ATGuid(Guid);
            clone.ConferenceDialInNumbers = new System.Collections.Generic.Dictionary<string, string>(ConferenceDialInNumbers ?? new System.Collections.Generic.Dictionary<string, string>());
            return clone;
        }
    }
}

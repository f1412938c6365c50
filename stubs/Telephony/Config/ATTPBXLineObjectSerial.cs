// Stand-in for the Atlas server: a line of a PBX, with its variable configuration (named values
// that depend on the PBX type).
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTPBXLineObjectSerial
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        /// <summary>The PBX the line belongs to.</summary>
        public ATGuid PBXGuid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        /// <summary>The line's call number at its PBX.</summary>
        public string LineAddress { get; set; }

        public Dictionary<string, string> VarConfig { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>A value of the variable configuration, a_default when the line has none.</summary>
        public string GetVarConfigString(string a_name, string a_default)
        {
            string value;
            return a_name != null && VarConfig != null && VarConfig.TryGetValue(a_name, out value) && value != null ? value : a_default;
        }

        public ATTPBXLineObjectSerial Clone()
        {
            var clone = (ATTPBXLineObjectSerial)MemberwiseClone();
            clone.Guid = new ATGuid(Guid);
            clone.PBXGuid = new ATGuid(PBXGuid);
            clone.VarConfig = new Dictionary<string, string>(VarConfig ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
            return clone;
        }
    }
}

// Stand-in for the Atlas server: what the server sets up by itself for the lines of a PBX
// (the connector's line association by extension uses these flags).
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Flags]
    public enum ATTPBXAutoConfig
    {
        None = 0,
        CreateLines = 1,
        AssignLines = 2,
        DeleteLines = 4,
        CreateDevices = 8,
    }
}

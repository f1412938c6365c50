// Stand-in for the Atlas server: what saving a presence template does to its users' own settings.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Flags]
    public enum AUPTemplateResetFlags
    {
        NoChange = 0,
        DeleteCreated = 0x01,
        DeleteCustomized = 0x02,
        SetDefaults = 0x04,
        CompatibilityEnabled = 0x08,
    }
}

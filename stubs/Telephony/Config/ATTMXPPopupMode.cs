// Stand-in for the Atlas server: for which calls the mobile client (MXP) pops up.
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Flags]
    public enum ATTMXPPopupMode
    {
        None = 0,
        AllowInternal = 0x01,
        PopupInternal = 0x02,
        AllowExternal = 0x04,
        PopupExternal = 0x08,
        Mobile = 0x10,
        AllInternal = AllowInternal | PopupInternal,
        AllExternal = AllowExternal | PopupExternal,
    }
}

// Stand-in for the Atlas server: how the user manager saves a user.
using System;

namespace CALBEREL.Atlas.User
{
    [Flags]
    public enum ATUserSaveFlag
    {
        None = 0,

        /// <summary>Saves the fields the admin client edits; the VIP role only with UpdateVipField.</summary>
        OnlyActive = 1,

        UpdateVipField = 2,

        /// <summary>The change comes from a CTI client.</summary>
        Cti = 4,
    }
}

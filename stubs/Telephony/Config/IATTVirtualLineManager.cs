// Stand-in for the Atlas server: the telephony configuration's virtual lines (the lines of the users).
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTVirtualLineManager
    {
        /// <summary>A new, not yet saved virtual line with a new GUID.</summary>
        ATTVirtualLineObjectSerial GetNew();

        /// <summary>Sets the PBX line whose call number is the user's telephone number as the line's PBX line; false when there is none.</summary>
        bool SyncPrimaryLine(ref ATTVirtualLineObjectSerial a_line, ATUserSerial a_user);

        /// <summary>Names the line as ATConfigFile.LineDisplayName says.</summary>
        void FormatName(ref ATTVirtualLineObjectSerial a_line, ATUserSerial a_user);

        /// <summary>The telephony data of the user (new data when none is saved).</summary>
        ATTUserDataObjectSerial GetUserData(ATGuid a_userGuid);

        void ModifyUserData(ref ATTUserDataObjectSerial a_userData);

        /// <summary>The kind of line behind the virtual line.</summary>
        ATTUserLineTypes GetLineType(ATGuid a_virtualLineGuid);
    }
}

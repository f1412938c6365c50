// Stand-in for the Atlas server: the UMS module's user manager that the configuration module notifies.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.UMS
{
    public interface IUMSUserManager
    {
        void UserRemoved(ATGuid a_userGuid);

        void UserNew(ATGuid a_userGuid, ATUserSerial a_user);

        void UserChanged(ATUserSerial a_userOld, ATUserSerial a_userNew);

        void UserMoved(ATGuid a_userGuid);

        void ChangeVoiceMailPIN(ATGuid a_userGuid, string a_pin);

        /// <summary>The user's message storage and chat settings.</summary>
        void QueryUserSettings(ATGuid a_userGuid, ref int a_syncType, ref string a_storageType, ref int a_chatAllowCall, ref string a_storageTypeParam);

        /// <summary>Removes the voicemail PINs of the users; a_done gets the users whose PIN was removed.</summary>
        void DeleteVoiceMailPIN(List<ATGuid> a_userGuids, Action<IEnumerable<ATGuid>> a_done);

        /// <summary>The user's fax settings (the defaults when none are saved).</summary>
        UMSUserConfigFaxSerial QueryFax(ATGuid a_userGuid, bool a_withInherited);

        UMSUserConfigSMSSerial QuerySms(ATGuid a_userGuid);

        UMSUserConfigVoiceMailSerial QueryVoiceMail(ATGuid a_userGuid);

        /// <summary>
        /// The users whose voicemail PIN breaks the PIN policy of the phone access: "*" (or nothing) for any
        /// breach, else the name of one PINPolicyResult (e.g. "TooShort").
        /// </summary>
        List<ATGuid> GetVoicemailUsersViolatePINPolicy(string a_filter);

        /// <summary>Saves the settings of an existing user; a_notify tells the user's clients.</summary>
        void Modify(UMSUserConfigFaxSerial a_config, bool a_notify);

        void Modify(UMSUserConfigSMSSerial a_config, bool a_notify);

        void Modify(UMSUserConfigVoiceMailSerial a_config, bool a_notify);
    }
}

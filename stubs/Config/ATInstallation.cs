// Stand-in for the Atlas server: the installation's features, read from the appSetting
// "ATInstallation.Features" (comma-separated names); a plain installation when it is missing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.Config
{
    public static class ATInstallation
    {
        private const string PlainInstallation =
            "UserManagement,USER_CONFIG_GROUP,FeatureUnifiedCommunications,Telephony,Feature_Telephony,TelephonyServer,UMS,VoiceMail,Voicemail,FeatureUMSVoicemail,Feature_Mobile";

        private static HashSet<ATInstallationFeatures> Features
        {
            get
            {
                return new HashSet<ATInstallationFeatures>(ATAppSettings.Get("ATInstallation.Features", PlainInstallation)
                    .Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(f => (ATInstallationFeatures)Enum.Parse(typeof(ATInstallationFeatures), f.Trim(), true)));
            }
        }

        /// <summary>Who runs the installation, from the appSetting "ATInstallation.ControlMode" (on premises when it is missing).</summary>
        public static ATInstallationControlMode ControlMode
        {
            get
            {
                ATInstallationControlMode mode;
                return Enum.TryParse(ATAppSettings.Get("ATInstallation.ControlMode", null), true, out mode) ? mode : ATInstallationControlMode.OnPremises;
            }
        }

        public static bool HasFeature(ATInstallationFeatures a_feature)
        {
            return Features.Contains(a_feature);
        }
    }
}

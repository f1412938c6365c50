// Stand-in for the Atlas server: the features an installation may hold.
namespace CALBEREL.Atlas.Config
{
    public enum ATInstallationFeatures
    {
        UserManagement,
        USER_CONFIG_GROUP,
        FeatureUnifiedCommunications,
        Telephony,
        Feature_Telephony,
        TelephonyServer,
        TapiProvider,
        UMS,
        VoiceMail,
        Voicemail,
        FeatureUMSVoicemail,
        Fax,
        FaxClient,
        FeatureUMSFax,
        SMS,
        Sms,
        FeatureUMSSMS,
        Feature_Mobile,
        Feature_Conference_AnyDevice,
        Feature_Analytics,
        Feature_CALBEREL,
        Feature_CcUser,
        FMCPBXdeviceConfigCTI,
        ChallengeQuestionApp,
        WebRtcFeature,
        AvalancheCore,
        ManagerCore,
        MatrixExpert,
        MatrixExpress,
        ProductATTendant,
        Telekom_IPA,
    }
}

// Stand-in for the Atlas server: the UMS phone access (voicemail PIN policy).
namespace CALBEREL.Atlas.UMS
{
    public interface IUMSPhoneAccessManager
    {
        /// <summary>Checks the PIN against the policy; a_resultText tells why a PIN is refused.</summary>
        PINPolicyResult CheckPINPolicy(string a_pin, ATGuid a_userGuid, ref string a_resultText);

        UMSPACommonSerial QueryCommon();
    }
}

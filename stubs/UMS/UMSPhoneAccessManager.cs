// Stand-in for the Atlas server: the UMS phone access. The PIN policy: digits only, at least the
// minimum length (appSetting "UMSPhoneAccessManager.PINMinLength", default 6), not one digit only
// and not digits in a row.
using System;
using System.Linq;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.UMS
{
    [ATHostObject("UMSPhoneAccessManager")]
    public class UMSPhoneAccessManager : IUMSPhoneAccessManager
    {
        public static UMSPhoneAccessManager Instance { get; } = new UMSPhoneAccessManager();

        private UMSPhoneAccessManager()
        {
        }

        public PINPolicyResult CheckPINPolicy(string a_pin, ATGuid a_userGuid, ref string a_resultText)
        {
            string pin = a_pin ?? string.Empty;
            int minLength = QueryCommon().PINMinLength;
            if (!pin.All(char.IsDigit))
            {
                a_resultText = "The PIN may hold digits only.";
                return PINPolicyResult.NotNumeric;
            }

            if (pin.Length < minLength)
            {
                a_resultText = string.Format("The PIN must have at least {0} digits.", minLength);
                return PINPolicyResult.TooShort;
            }

            bool oneDigit = pin.Distinct().Count() == 1;
            bool ascending = Enumerable.Range(1, pin.Length - 1).All(i => pin[i] == pin[i - 1] + 1);
            bool descending = Enumerable.Range(1, pin.Length - 1).All(i => pin[i] == pin[i - 1] - 1);
            if (oneDigit || ascending || descending)
            {
                a_resultText = "The PIN is too simple: it may neither repeat one digit nor have digits in a row.";
                return PINPolicyResult.Trivial;
            }

            a_resultText = string.Empty;
            return PINPolicyResult.Ok;
        }

        public UMSPACommonSerial QueryCommon()
        {
            return new UMSPACommonSerial { PINMinLength = Math.Max(1, ATAppSettings.GetInt("UMSPhoneAccessManager.PINMinLength", 6)) };
        }
    }
}

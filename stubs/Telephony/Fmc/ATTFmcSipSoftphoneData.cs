// Stand-in for the Atlas server: the SIP softphone credentials of a user (FMC), in the text form the
// telephony data keeps them.
using System;
using Newtonsoft.Json;

namespace CALBEREL.Atlas.Telephony.Fmc
{
    [Serializable]
    public class ATTFmcSipSoftphoneData
    {
        public ATTFmcSipSoftphoneData(string a_userName, string a_password)
        {
            UserName = a_userName ?? string.Empty;
            Password = a_password ?? string.Empty;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        /// <summary>The credentials from their text form; empty ones for no text.</summary>
        public static ATTFmcSipSoftphoneData Deserialize(string a_data)
        {
            if (string.IsNullOrWhiteSpace(a_data))
            {
                return new ATTFmcSipSoftphoneData(string.Empty, string.Empty);
            }

            var data = JsonConvert.DeserializeAnonymousType(a_data, new { UserName = string.Empty, Password = string.Empty });
            return new ATTFmcSipSoftphoneData(data.UserName, data.Password);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(new { UserName, Password });
        }
    }
}

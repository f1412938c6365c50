// Stand-in for the Atlas server: an error of the telephony configuration (e.g. a PBX without the
// settings its type needs). The texts name the missing field as "<Host>" or "<SIP URI>".
using System;

namespace CALBEREL.Atlas.Telephony.Config
{
    [Serializable]
    public class ATTConfigException : Exception
    {
        public ATTConfigException(string a_message)
            : base(a_message)
        {
        }
    }
}

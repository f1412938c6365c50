// Stand-in for the Atlas server: the identity of the signed-in client.
using System;
using System.Globalization;

namespace CALBEREL.Atlas.Security
{
    public class ATClientIdentity
    {
        public ATClientIdentity(ATGuid a_userGuid, string a_fullname)
        {
            UserGuid = a_userGuid;
            Fullname = a_fullname;
            Locale = CultureInfo.CurrentUICulture.Name;
        }

        public ATGuid UserGuid { get; private set; }

        public string Fullname { get; private set; }

        public string Locale { get; set; }
    }
}

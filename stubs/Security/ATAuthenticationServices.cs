// Stand-in for the Atlas server: sign-in is not rebuilt. The client identity is the built-in
// super administrator, the one the example host signs in as.
namespace CALBEREL.Atlas.Security
{
    public static class ATAuthenticationServices
    {
        public static readonly ATGuid BuiltinAdministratorGuid = new ATGuid("00000000-0000-0000-0000-000000000004");

        public static ATClientIdentity ClientIdentity { get; set; } = new ATClientIdentity(BuiltinAdministratorGuid, "Administrator");

        /// <summary>The server's own identity, under which it works for itself.</summary>
        public static readonly ATGuid SystemGuid = new ATGuid("00000000-0000-0000-0000-000000000001");

        private static readonly System.Collections.Generic.Stack<ATClientIdentity> s_pushedIdentities = new System.Collections.Generic.Stack<ATClientIdentity>();

        /// <summary>Works as the server itself until PopAuthenticationToken; the client identity is kept.</summary>
        public static void PushSystemToken()
        {
            lock (s_pushedIdentities)
            {
                s_pushedIdentities.Push(ClientIdentity);
                ClientIdentity = new ATClientIdentity(SystemGuid, "System");
            }
        }

        /// <summary>Goes back to the identity that the last push kept.</summary>
        public static void PopAuthenticationToken()
        {
            lock (s_pushedIdentities)
            {
                if (s_pushedIdentities.Count > 0)
                {
                    ClientIdentity = s_pushedIdentities.Pop();
                }
            }
        }

        /// <summary>
        /// The other login systems: the appSetting "ATAuthenticationServices.AuthentificationMethods" ("Type=Description"
        /// pairs, separated by ';'); none in a plain installation.
        /// </summary>
        public static AuthentificationMethodCollection AuthentificationMethods
        {
            get
            {
                var methods = new AuthentificationMethodCollection();
                string setting = CALBEREL.Atlas.Config.ATAppSettings.Get("ATAuthenticationServices.AuthentificationMethods", string.Empty);
                foreach (string entry in setting.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = entry.Split(new[] { '=' }, 2);
                    string type = parts[0].Trim();
                    if (type.Length > 0 && !methods.Exists(m => m.SystemType == type))
                    {
                        methods.Add(new ATAuthentificationMethod(type, parts.Length > 1 ? parts[1].Trim() : type));
                    }
                }

                return methods;
            }
        }
    }
}

// Stand-in for the Atlas server: the server's database access, kept in memory.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Data
{
    public static class ATDataServices
    {
        public const string DB_CONNECTION_NAME_MAIN = "Main";

        private static readonly Dictionary<string, int> s_versions = new Dictionary<string, int>();

        public static ATDBConnection GetDBConnection(string a_name)
        {
            return new ATDBConnection(a_name);
        }

        public static int GetVersion(string a_key)
        {
            lock (s_versions)
            {
                int version;
                return s_versions.TryGetValue(a_key, out version) ? version : 0;
            }
        }

        public static void SetVersion(string a_key, int a_version)
        {
            lock (s_versions)
            {
                s_versions[a_key] = a_version;
            }
        }
    }
}

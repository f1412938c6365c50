// Stand-in for the Atlas server: the user helpers that the server shares with its clients.
namespace CALBEREL.Atlas.User
{
    public static class ATUserCltServices
    {
        /// <summary>The name as the lists show it: "last name, first name" (only the one that is given when the other is missing).</summary>
        public static string BuildUserName(string a_firstName, string a_lastName)
        {
            string first = (a_firstName ?? string.Empty).Trim();
            string last = (a_lastName ?? string.Empty).Trim();
            if (last.Length == 0)
            {
                return first;
            }

            return first.Length == 0 ? last : last + ", " + first;
        }
    }
}

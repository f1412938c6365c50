// Stand-in for the Atlas server: the server's string extension methods.
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.ExtensionMethods.String
{
    public static class ExtensionMethodsString
    {
        /// <summary>
        /// Joins the texts with ", ", each one between the given prefix and suffix (e.g. quotes).
        /// </summary>
        public static string Concat(this IEnumerable<string> a_values, string a_prefix = null, string a_suffix = null)
        {
            return a_values == null ? string.Empty : string.Join(", ", a_values.Select(v => (a_prefix ?? string.Empty) + v + (a_suffix ?? string.Empty)));
        }
    }
}

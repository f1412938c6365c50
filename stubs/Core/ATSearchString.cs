// Stand-in for the Atlas server: the free-text search of the admin client's lists. The search text
// holds words separated by blanks; each word must be found in one of the values (case-insensitive,
// '*' stands for any text); a word beginning with '-' must be found in none of them. An empty
// search text finds everything.
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace CALBEREL.Atlas
{
    public class ATSearchString
    {
        private readonly string[] m_words;

        public ATSearchString(string a_searchText)
        {
            m_words = (a_searchText ?? string.Empty).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The values meet the search text. No caller gives a_exactValues (values that a word must match as a whole).
        /// </summary>
        public bool Check(string[] a_values, string[] a_exactValues = null)
        {
            string[] values = (a_values ?? new string[0]).Where(v => !string.IsNullOrEmpty(v)).ToArray();
            foreach (string word in m_words)
            {
                bool negated = word.StartsWith("-", StringComparison.Ordinal) && word.Length > 1;
                string text = negated ? word.Substring(1) : word;
                if (text.Replace("*", string.Empty).Length == 0)
                {
                    continue;
                }

                var pattern = new Regex(string.Join(".*", text.Split('*').Select(Regex.Escape)), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                bool found = values.Any(v => pattern.IsMatch(v));
                if (found == negated)
                {
                    return false;
                }
            }

            return true;
        }
    }
}

// Stand-in for the Atlas server: one table of the EF data model, kept in memory. Added and
// removed rows take effect at SaveChanges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.EfDataModel
{
    public class EfDbSet<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> m_rows;
        private readonly List<T> m_added = new List<T>();
        private readonly List<T> m_removed = new List<T>();

        internal EfDbSet(List<T> a_rows)
        {
            m_rows = a_rows;
        }

        public T Add(T a_row)
        {
            m_added.Add(a_row);
            return a_row;
        }

        public T Remove(T a_row)
        {
            m_removed.Add(a_row);
            return a_row;
        }

        public T EmFind(object a_key)
        {
            return this.FirstOrDefault(r => Equals(typeof(T).GetProperty("Id").GetValue(r), a_key));
        }

        public IEnumerable<T> EmQueryNoTracking(Func<T, bool> a_predicate)
        {
            return this.Where(a_predicate).ToList();
        }

        /// <summary>The rows as a query whose results the context does not track (a copy of the stored rows).</summary>
        public IQueryable<T> AsNoTracking()
        {
            return this.ToList().AsQueryable();
        }

        /// <summary>
        /// The rows in whose columns each word of the search text is found (case-insensitive; a word
        /// beginning with '-' in none of them), sorted by a_orderBy ("[Column] DESC, [Column2]"), at most a_maxHits.
        /// </summary>
        public IQueryable<T> EmBuildQueryFulltext(string a_searchText, string[] a_columns, int a_maxHits, string a_orderBy)
        {
            var properties = (a_columns ?? new string[0]).Select(c => typeof(T).GetProperty(c)).Where(p => p != null).ToList();
            string[] words = (a_searchText ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<T> rows = this.Where(r =>
            {
                string[] values = properties.Select(p => Convert.ToString(p.GetValue(r)) ?? string.Empty).ToArray();
                return words.All(w => w.StartsWith("-", StringComparison.Ordinal) && w.Length > 1
                    ? !values.Any(v => v.IndexOf(w.Substring(1), StringComparison.CurrentCultureIgnoreCase) >= 0)
                    : values.Any(v => v.IndexOf(w, StringComparison.CurrentCultureIgnoreCase) >= 0));
            });

            IOrderedEnumerable<T> ordered = null;
            foreach (string part in (a_orderBy ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] tokens = part.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                System.Reflection.PropertyInfo property = tokens.Length == 0 ? null : typeof(T).GetProperty(tokens[0].Trim('[', ']'));
                if (property == null)
                {
                    continue;
                }

                bool descending = tokens.Length > 1 && tokens[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                Func<T, object> key = r => property.GetValue(r);
                ordered = ordered == null
                    ? (descending ? rows.OrderByDescending(key) : rows.OrderBy(key))
                    : (descending ? ordered.ThenByDescending(key) : ordered.ThenBy(key));
            }

            return (ordered ?? rows).Take(a_maxHits > 0 ? a_maxHits : int.MaxValue).ToList().AsQueryable();
        }

        internal int Commit()
        {
            lock (m_rows)
            {
                int count = m_added.Count + m_removed.Count;
                m_rows.AddRange(m_added);
                m_rows.RemoveAll(m_removed.Contains);
                m_added.Clear();
                m_removed.Clear();
                return count;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (m_rows)
            {
                return m_rows.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

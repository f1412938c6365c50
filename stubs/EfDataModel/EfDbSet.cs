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

// Stand-in for the Atlas server: the condition "all of the conditions".
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Query
{
    public class ATQueryElementAnd : IATQueryElement
    {
        private readonly ATQueryElementCollection m_elements = new ATQueryElementCollection();

        public ATQueryElementAnd(IATQueryElement a_first, IATQueryElement a_second)
        {
            m_elements.Add(a_first);
            m_elements.Add(a_second);
        }

        public ATQueryElementAnd(ATQueryElementCollection a_elements)
        {
            m_elements.AddRange(a_elements);
        }

        public bool Matches(ATDirectoryObject a_object)
        {
            return m_elements.Where(e => e != null).All(e => e.Matches(a_object));
        }
    }
}

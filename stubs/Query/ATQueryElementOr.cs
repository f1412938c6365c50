// Stand-in for the Atlas server: the condition "one of the conditions".
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Query
{
    public class ATQueryElementOr : IATQueryElement
    {
        private readonly ATQueryElementCollection m_elements = new ATQueryElementCollection();

        public ATQueryElementOr(ATQueryElementCollection a_elements)
        {
            m_elements.AddRange(a_elements);
        }

        public bool Matches(ATDirectoryObject a_object)
        {
            return m_elements.Where(e => e != null).Any(e => e.Matches(a_object));
        }
    }
}

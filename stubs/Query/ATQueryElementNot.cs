// Stand-in for the Atlas server: the condition "not the condition".
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Query
{
    public class ATQueryElementNot : IATQueryElement
    {
        private readonly IATQueryElement m_element;

        public ATQueryElementNot(IATQueryElement a_element)
        {
            m_element = a_element;
        }

        public bool Matches(ATDirectoryObject a_object)
        {
            return m_element == null || !m_element.Matches(a_object);
        }
    }
}

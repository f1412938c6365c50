// Stand-in for the Atlas server: a container filter, its fields by member name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualFilter : IATVisualFilter
    {
        private readonly Dictionary<string, IATVisualFilterElement> m_elements;

        public ATVisualFilter(string a_name, Dictionary<string, IATVisualFilterElement> a_elements)
        {
            Name = a_name ?? string.Empty;
            m_elements = a_elements == null
                ? new Dictionary<string, IATVisualFilterElement>()
                : new Dictionary<string, IATVisualFilterElement>(a_elements);
        }

        public string Name { get; private set; }

        public int Page { get; set; }

        public bool ForceRefresh { get; set; }

        public ATVisualPagingInformation PagingInformation { get; set; }

        public IATVisualFilterElement GetFilterElement(string a_memberName)
        {
            IATVisualFilterElement element;
            if (a_memberName != null && m_elements.TryGetValue(a_memberName, out element))
            {
                return element;
            }

            return m_elements.Values.FirstOrDefault(e => e.MemberName == a_memberName);
        }

        public IATVisualFilterElement[] GetFilterElements()
        {
            return m_elements.Values.ToArray();
        }
    }
}

// Stand-in for the Atlas server: the attribute mappings of a resource kind, one per server attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCMappingCollection : IEnumerable<DCMappingElement>
    {
        private readonly List<DCMappingElement> m_elements = new List<DCMappingElement>();

        /// <summary>The mapping of the server attribute, null when there is none.</summary>
        public DCMappingElement this[string a_atlasName]
        {
            get { return m_elements.FirstOrDefault(e => string.Equals(e.AtlasName, a_atlasName, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>Adds the mapping; it replaces a mapping of the same server attribute.</summary>
        public void Add(DCMappingElement a_element)
        {
            m_elements.RemoveAll(e => string.Equals(e.AtlasName, a_element.AtlasName, StringComparison.OrdinalIgnoreCase));
            m_elements.Add(a_element);
        }

        public IEnumerator<DCMappingElement> GetEnumerator() => m_elements.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

// Stand-in for the Atlas server: one attribute mapping of a connector: the server's attribute,
// the source attribute, a default value and the writing flags.
using System;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCMappingElement
    {
        public DCMappingElement()
        {
        }

        public DCMappingElement(string a_atlasName, string a_source, DCResource.DCResourceFlags a_flags)
        {
            AtlasName = a_atlasName;
            Source = a_source;
            Flags = a_flags;
        }

        /// <summary>The server's attribute.</summary>
        public string AtlasName { get; set; }

        /// <summary>The source's attribute (or the rule the connector builds the value with).</summary>
        public string Source { get; set; }

        /// <summary>The value taken when the source has none.</summary>
        public string Default { get; set; }

        public DCResource.DCResourceFlags Flags { get; set; }
    }
}

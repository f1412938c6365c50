// Stand-in for the Atlas server: the mappings of one resource kind (users, lines) of a connector.
using System;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCResourceTypes
    {
        public DCResourceTypes(DCResource.DCResourceType a_type)
        {
            Type = a_type;
            Mappings = new DCMappingCollection();
        }

        public DCResource.DCResourceType Type { get; private set; }

        public DCMappingCollection Mappings { get; private set; }
    }
}

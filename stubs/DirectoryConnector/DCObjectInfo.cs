// Stand-in for the Atlas server: which connector keeps a directory object (a user it synchronises).
using System;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCObjectInfo
    {
        public DCObjectInfo(ATGuid a_objectGuid, ATGuid a_connectorGuid, string a_connectorName)
        {
            ObjectGuid = a_objectGuid;
            ConnectorGuid = a_connectorGuid;
            ConnectorName = a_connectorName;
        }

        public ATGuid ObjectGuid { get; private set; }

        public ATGuid ConnectorGuid { get; private set; }

        public string ConnectorName { get; private set; }
    }
}

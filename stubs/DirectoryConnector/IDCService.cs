// Stand-in for the Atlas server: the directory connector module's service: the installed
// connector types, the configured connectors and their runs.
namespace CALBEREL.Atlas.DirectoryConnector
{
    public interface IDCService
    {
        /// <summary>One entry per installed connector type (empty GUID) and per configured connector;
        /// a_withStatus fills in the state of each connector's last run.</summary>
        DCConfigCollection GetConnectorlist(bool a_withStatus);

        IConnectorConfigSerial ReadConnectorConfig(ATGuid a_connectorGuid);

        DCConfigShuttle ReadConnectorConfigShuttle(ATGuid a_connectorGuid);

        /// <summary>Stores a new connector; its GUID is the preliminary GUID (a new one when that is empty or taken).</summary>
        void InsertConnectorConfigS(DCConfigShuttle a_config);

        void UpdateConnectorConfigS(DCConfigShuttle a_config);

        /// <summary>Deletes the connector; the error text, empty on success.</summary>
        string DeleteConnectorConfig(ATGuid a_connectorGuid);

        /// <summary>Runs the connector now; a_fullSynchronisation takes every source object, not only the changed ones.</summary>
        void RunOnce(ATGuid a_connectorGuid, bool a_fullSynchronisation);
    }
}

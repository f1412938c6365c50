// Stand-in for the Atlas server: the directory connector module's service: the installed
// connector types, the configured connectors and their runs (deleting and running a connector
// come from IConnectorService).
namespace CALBEREL.Atlas.DirectoryConnector
{
    public interface IDCService : IConnectorService
    {
        /// <summary>One entry per installed connector type (empty GUID) and per configured connector;
        /// a_withStatus fills in the state of each connector's last run.</summary>
        DCConfigCollection GetConnectorlist(bool a_withStatus);

        IConnectorConfigSerial ReadConnectorConfig(ATGuid a_connectorGuid);

        DCConfigShuttle ReadConnectorConfigShuttle(ATGuid a_connectorGuid);

        /// <summary>Stores a new connector; its GUID is the preliminary GUID (a new one when that is empty or taken).</summary>
        void InsertConnectorConfigS(DCConfigShuttle a_config);

        void UpdateConnectorConfigS(DCConfigShuttle a_config);
    }
}

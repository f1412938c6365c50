// Stand-in for the Atlas server: the directory connector module's calls that the configuration
// assistant makes: a connector with the default configuration of a type, the number of users it
// would import, a run, and its deletion.
namespace CALBEREL.Atlas.DirectoryConnector
{
    public interface IConnectorService
    {
        /// <summary>Stores a new connector of the type with the type's default configuration; its GUID, the empty GUID when the type is not installed.</summary>
        ATGuid InsertDefaultConnectorConfig(string a_connectorType);

        /// <summary>The number of users a run of the connector would import.</summary>
        int GetNoOfImportableUsers(ATGuid a_connectorGuid);

        /// <summary>Deletes the connector; the error text, empty on success.</summary>
        string DeleteConnectorConfig(ATGuid a_connectorGuid);

        /// <summary>Runs the connector now; a_fullSynchronisation takes every source object, not only the changed ones.</summary>
        void RunOnce(ATGuid a_connectorGuid, bool a_fullSynchronisation);
    }
}

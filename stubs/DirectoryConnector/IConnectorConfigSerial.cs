// Stand-in for the Atlas server: a connector's configuration as the directory connector module
// lists it. A configured connector has a GUID; the entry of an installed connector type has the
// empty GUID and a preliminary GUID.
namespace CALBEREL.Atlas.DirectoryConnector
{
    public interface IConnectorConfigSerial
    {
        ATGuid Guid { get; }

        ATGuid PreliminaryGuid { get; }

        /// <summary>Connector type ("AD", "TXT").</summary>
        string Typ { get; }

        string DisplayNameTyp { get; }

        string DisplayName { get; }

        string Description { get; }

        bool Active { get; }

        DCTimeProperties TimeProperties { get; }

        /// <summary>State of the last run.</summary>
        string Status { get; }

        /// <summary>The interval the connector runs in.</summary>
        string Cycle { get; }

        /// <summary>The computer that runs the connector; empty: the server.</summary>
        string SmartClientName { get; }
    }
}

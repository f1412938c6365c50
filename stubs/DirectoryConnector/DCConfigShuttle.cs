// Stand-in for the Atlas server: the full configuration of a connector as it travels between the
// directory connector module and the configuration: schedule, mappings and the type's settings
// (AnonymousConfigString, indexed by the type's ConfigIndex constants).
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCConfigShuttle : IConnectorConfigSerial
    {
        public DCConfigShuttle()
        {
            Guid = ATGuid.EmptyGuid();
            PreliminaryGuid = ATGuid.EmptyGuid();
            Typ = string.Empty;
            DisplayNameTyp = string.Empty;
            DisplayName = string.Empty;
            Description = string.Empty;
            Status = string.Empty;
            SmartClientName = string.Empty;
            TimeProperties = new DCTimeProperties();
            Resources = new List<DCResourceTypes>();
            AnonymousConfigString = new List<string>();
        }

        public ATGuid Guid { get; set; }

        public ATGuid PreliminaryGuid { get; set; }

        public string Typ { get; set; }

        public string DisplayNameTyp { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public bool Active { get; set; }

        public DCTimeProperties TimeProperties { get; set; }

        public string Status { get; set; }

        public string Cycle
        {
            get
            {
                DCLagSerial lag = TimeProperties == null ? null : TimeProperties.ActiveLag;
                return lag == null ? string.Empty : lag.NameOfLag;
            }
        }

        public string SmartClientName { get; set; }

        /// <summary>The mappings of each resource kind.</summary>
        public List<DCResourceTypes> Resources { get; private set; }

        /// <summary>Which objects a run creates.</summary>
        public DCResource.DCCreationFlags CreationFlags { get; set; }

        /// <summary>The type's settings, one text per ConfigIndex.</summary>
        public List<string> AnonymousConfigString { get; private set; }
    }
}

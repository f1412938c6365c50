// Stand-in for the Atlas server: the directory connector module's service. The configured
// connectors are directory objects (class "calberelAtlasConnector") in the connector container;
// the state of their runs is kept in memory. A run works from the connector's configuration
// only; the importable users are counted in the directory (ATADServices).
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using CALBEREL.Atlas.AD;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.DirectoryConnectorAD;
using CALBEREL.Atlas.DirectoryConnectorTXT;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Log;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [ATHostObject("DCService")]
    public class DCService : IDCService
    {
        public const string ObjectClassConnector = "calberelAtlasConnector";
        public const string StatusNeverRun = "Not run yet";
        public const string StatusRunning = "Running";

        /// <summary>The property of a directory object that names the connector keeping it.</summary>
        public const string PropertyConnectorGuid = "calberelAtlasConnectorGuid";

        private readonly List<DCConfigShuttle> m_installedTypes = new List<DCConfigShuttle>();
        private readonly Dictionary<ATGuid, string> m_status = new Dictionary<ATGuid, string>();
        private readonly IATLoggingEx m_log = new ATLoggingEx("DirectoryConnector", "DirectoryConnector.LogCategory.Service");

        public static DCService Instance { get; } = new DCService();

        private DCService()
        {
            // die installierten Connector-Typen
            m_installedTypes.Add(WithPreliminaryGuid(new ConnectorAD().SetDefaultConfiguration(new DCConfigShuttle())));
            m_installedTypes.Add(WithPreliminaryGuid(new ConnectorTXT().SetDefaultConfiguration(new DCConfigShuttle())));
        }

        public DCConfigCollection GetConnectorlist(bool a_withStatus)
        {
            var result = new DCConfigCollection();
            result.AddRange(m_installedTypes.Select(t => ATSerialCopy.Copy(t)));
            foreach (DCConfigShuttle config in ReadAll().OrderBy(c => c.DisplayName, StringComparer.CurrentCultureIgnoreCase))
            {
                if (a_withStatus)
                {
                    config.Status = GetStatus(config.Guid);
                }

                result.Add(config);
            }

            return result;
        }

        public IConnectorConfigSerial ReadConnectorConfig(ATGuid a_connectorGuid)
        {
            DCConfigShuttle config = ReadConnectorConfigShuttle(a_connectorGuid);
            config.Status = GetStatus(config.Guid);
            return config;
        }

        public DCConfigShuttle ReadConnectorConfigShuttle(ATGuid a_connectorGuid)
        {
            ATDirectoryObject entry = FindConnector(a_connectorGuid);
            if (entry == null)
            {
                throw new ArgumentException(string.Format("The connector {0} does not exist.", a_connectorGuid));
            }

            return ATSerialCopy.Copy((DCConfigShuttle)entry.Data);
        }

        public void InsertConnectorConfigS(DCConfigShuttle a_config)
        {
            Validate(a_config);

            ATGuid guid = a_config.PreliminaryGuid;
            if (guid == null || guid.IsEmptyGuid || ATDirectoryServices.ObjectExists(guid) || m_installedTypes.Any(t => t.PreliminaryGuid == guid))
            {
                guid = ATGuid.NewGuid();
            }

            a_config.Guid = guid;
            Write(a_config);
            lock (m_status)
            {
                m_status[guid] = StatusNeverRun;
            }

            m_log.LOG_DEBUG("DCService.InsertConnectorConfigS", string.Format("Connector '{0}' ({1}, {2}) created.", a_config.DisplayName, a_config.Typ, guid));
        }

        public void UpdateConnectorConfigS(DCConfigShuttle a_config)
        {
            if (a_config.Guid == null || FindConnector(a_config.Guid) == null)
            {
                throw new ArgumentException(string.Format("The connector {0} does not exist.", a_config.Guid));
            }

            Validate(a_config);
            Write(a_config);
            m_log.LOG_DEBUG("DCService.UpdateConnectorConfigS", string.Format("Connector '{0}' ({1}) changed.", a_config.DisplayName, a_config.Guid));
        }

        public string DeleteConnectorConfig(ATGuid a_connectorGuid)
        {
            ATDirectoryObject entry = FindConnector(a_connectorGuid);
            if (entry == null)
            {
                return string.Format("The connector {0} does not exist.", a_connectorGuid);
            }

            if (GetStatus(a_connectorGuid) == StatusRunning)
            {
                return string.Format("The connector '{0}' is running and cannot be deleted.", entry.Name);
            }

            ATDirectoryServices.DeleteObject(a_connectorGuid);
            lock (m_status)
            {
                m_status.Remove(a_connectorGuid);
            }

            m_log.LOG_DEBUG("DCService.DeleteConnectorConfig", string.Format("Connector '{0}' ({1}) deleted.", entry.Name, a_connectorGuid));
            return string.Empty;
        }

        public void RunOnce(ATGuid a_connectorGuid, bool a_fullSynchronisation)
        {
            DCConfigShuttle config = ReadConnectorConfigShuttle(a_connectorGuid);
            lock (m_status)
            {
                if (GetStatus(a_connectorGuid) == StatusRunning)
                {
                    throw new InvalidOperationException(string.Format("The connector '{0}' is already running.", config.DisplayName));
                }

                m_status[a_connectorGuid] = StatusRunning;
            }

            string status;
            try
            {
                string source = DescribeSource(config);
                status = string.Format("Finished {0:g}: {1} of {2}", DateTime.Now, a_fullSynchronisation ? "full synchronisation" : "synchronisation", source);
                m_log.LOG_DEBUG("DCService.RunOnce", string.Format("Connector '{0}' ({1}) ran: {2}", config.DisplayName, a_connectorGuid, status));
            }
            catch (Exception e)
            {
                status = string.Format("Failed {0:g}: {1}", DateTime.Now, e.Message);
                m_log.LOG_ERROR("DCService.RunOnce", e);
            }

            lock (m_status)
            {
                m_status[a_connectorGuid] = status;
            }
        }

        public ATGuid InsertDefaultConnectorConfig(string a_connectorType)
        {
            DCConfigShuttle type = m_installedTypes.FirstOrDefault(t => string.Equals(t.Typ, a_connectorType, StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                return ATGuid.EmptyGuid();
            }

            DCConfigShuttle config = ATSerialCopy.Copy(type);
            config.PreliminaryGuid = ATGuid.EmptyGuid();
            if (string.IsNullOrWhiteSpace(config.DisplayName))
            {
                config.DisplayName = config.DisplayNameTyp;
            }

            InsertConnectorConfigS(config);
            return config.Guid;
        }

        /// <summary>The users a run of an AD connector would import: the hits of its search (its base, else the own domain).</summary>
        public int GetNoOfImportableUsers(ATGuid a_connectorGuid)
        {
            DCConfigShuttle config = ReadConnectorConfigShuttle(a_connectorGuid);
            string userName = Setting(config, ConnectorDefinesAD.ConfigIndexAD.UserName), password = Setting(config, ConnectorDefinesAD.ConfigIndexAD.Password);
            bool recursive;
            bool.TryParse(Setting(config, ConnectorDefinesAD.ConfigIndexAD.Recursive), out recursive);
            return ATADServices.GetMembersBySearch(ATADServices.FormatPath(Setting(config, ConnectorDefinesAD.ConfigIndexAD.ServerBase)), Setting(config, ConnectorDefinesAD.ConfigIndexAD.ServerFilter),
                recursive ? SearchScope.Subtree : SearchScope.OneLevel, 30, int.MaxValue, userName, password).Count;
        }

        /// <summary>
        /// The connector that keeps the directory object: the object's property PropertyConnectorGuid names it;
        /// null when no (existing) connector keeps the object.
        /// </summary>
        public DCObjectInfo GetObjectInfo(ATGuid a_objectGuid)
        {
            ATDirectoryObject entry = a_objectGuid == null ? null : ATDirectoryServices.FindObject(a_objectGuid);
            ATDirectoryProperty property = entry == null ? null : entry.Properties[PropertyConnectorGuid];
            string connector = property == null || property.Values.Count == 0 ? null : property.Values.ValueArray[0];
            ATDirectoryObject connectorEntry = connector != null && ATGuid.IsValidGuid(connector) ? FindConnector(new ATGuid(connector)) : null;
            return connectorEntry == null ? null : new DCObjectInfo(a_objectGuid, connectorEntry.ObjectGuid, connectorEntry.Name);
        }

        /// <summary>The source a connector reads, as its configuration names it.</summary>
        private static string DescribeSource(DCConfigShuttle a_config)
        {
            switch (a_config.Typ)
            {
                case ConnectorDefinesAD.ConnectorType:
                    string group = Setting(a_config, ConnectorDefinesAD.ConfigIndexAD.SecurityGroup);
                    string path = string.IsNullOrEmpty(group) ? Setting(a_config, ConnectorDefinesAD.ConfigIndexAD.ServerBase) : group;
                    if (string.IsNullOrEmpty(path))
                    {
                        throw new InvalidOperationException("No Active Directory path is configured.");
                    }

                    return path;

                case ConnectorDefinesTXT.ConnectorType:
                    string file = Setting(a_config, ConnectorDefinesTXT.ConfigIndexTXT.TXTFileName);
                    if (string.IsNullOrEmpty(file))
                    {
                        throw new InvalidOperationException("No text file is configured.");
                    }

                    return file;

                default:
                    throw new InvalidOperationException(string.Format("The connector type '{0}' is not installed.", a_config.Typ));
            }
        }

        private static string Setting(DCConfigShuttle a_config, int a_index)
        {
            return a_config.AnonymousConfigString.Count > a_index ? a_config.AnonymousConfigString[a_index] : null;
        }

        private string GetStatus(ATGuid a_connectorGuid)
        {
            lock (m_status)
            {
                string status;
                return m_status.TryGetValue(a_connectorGuid, out status) ? status : StatusNeverRun;
            }
        }

        private void Validate(DCConfigShuttle a_config)
        {
            if (a_config == null)
            {
                throw new ArgumentNullException("a_config");
            }

            if (string.IsNullOrWhiteSpace(a_config.DisplayName))
            {
                throw new ArgumentException("The connector has no name.");
            }

            if (!m_installedTypes.Any(t => t.Typ == a_config.Typ))
            {
                throw new ArgumentException(string.Format("The connector type '{0}' is not installed.", a_config.Typ));
            }
        }

        private static void Write(DCConfigShuttle a_config)
        {
            DCConfigShuttle stored = ATSerialCopy.Copy(a_config);
            stored.Status = string.Empty;
            var entry = new ATDirectoryObject(stored.Guid, ATDirectoryServices.ContainerConnectorGuid, ObjectClassConnector)
            {
                Name = stored.DisplayName,
                Description = stored.Description,
                Data = stored,
            };
            ATDirectoryServices.WriteObject(entry);
        }

        private static IEnumerable<DCConfigShuttle> ReadAll()
        {
            return ATDirectoryServices.GetChildObjects(ATDirectoryServices.ContainerConnectorGuid, null, new[] { ObjectClassConnector }, false)
                .Select(o => ATSerialCopy.Copy((DCConfigShuttle)o.Data))
                .ToList();
        }

        private static ATDirectoryObject FindConnector(ATGuid a_connectorGuid)
        {
            ATDirectoryObject entry = a_connectorGuid == null ? null : ATDirectoryServices.FindObject(a_connectorGuid);
            return entry != null && entry.IsOfClass(ObjectClassConnector) ? entry : null;
        }

        private static DCConfigShuttle WithPreliminaryGuid(DCConfigShuttle a_config)
        {
            a_config.PreliminaryGuid = ATGuid.NewGuid();
            return a_config;
        }
    }
}

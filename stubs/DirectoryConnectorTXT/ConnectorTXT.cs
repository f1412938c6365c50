// Stand-in for the Atlas server: the text file connector type: the configuration a new connector
// of this type starts with.
using CALBEREL.Atlas.DirectoryConnector;

namespace CALBEREL.Atlas.DirectoryConnectorTXT
{
    public class ConnectorTXT
    {
        public const string DisplayNameTyp = "Text file";

        /// <summary>Fills the shuttle with the type, the default settings and the default mappings.</summary>
        public DCConfigShuttle SetDefaultConfiguration(DCConfigShuttle a_config)
        {
            a_config.Typ = ConnectorDefinesTXT.ConnectorType;
            a_config.DisplayNameTyp = DisplayNameTyp;
            a_config.Active = true;
            a_config.CreationFlags = DCResource.DCCreationFlags.User | DCResource.DCCreationFlags.Phone;

            var settings = new string[ConnectorDefinesTXT.ConfigIndexTXT.Count];
            settings[ConnectorDefinesTXT.ConfigIndexTXT.TXTFileName] = string.Empty;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.Separator] = ";";
            settings[ConnectorDefinesTXT.ConfigIndexTXT.ConfigureLineAssociation] = bool.FalseString;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlagsCheckBox] = "0";
            settings[ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlagsExt] = "0";
            settings[ConnectorDefinesTXT.ConfigIndexTXT.LineGenerationFlags] = "0";
            settings[ConnectorDefinesTXT.ConfigIndexTXT.DPSelected] = string.Empty;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.PBXSelected] = string.Empty;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.DefaultPassword] = "Empty";
            settings[ConnectorDefinesTXT.ConfigIndexTXT.RandomPassword] = bool.FalseString;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.DeleteLinesWhenObsolete] = bool.FalseString;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.KeepUserInOU] = bool.FalseString;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.AppendUsers2Team] = bool.FalseString;
            settings[ConnectorDefinesTXT.ConfigIndexTXT.OnlyChangeExistingAttributes] = bool.FalseString;
            a_config.AnonymousConfigString.Clear();
            a_config.AnonymousConfigString.AddRange(settings);

            var users = new DCResourceTypes(DCResource.DCResourceType.User);
            users.Mappings.Add(new DCMappingElement("AccountName", "AccountName", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("XmppAddress", "EMail", DCResource.DCResourceFlags.None));
            users.Mappings.Add(new DCMappingElement("Password", string.Empty, DCResource.DCResourceFlags.SetOverwrite | DCResource.DCResourceFlags.SetIgnore));
            users.Mappings.Add(new DCMappingElement("DisplayName", "DisplayName", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("EMail", "EMail", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("TelephoneNumber", "TelephoneNumber", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("DynamicLineType", string.Empty, DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("WindowsAccountName", "WindowsAccountName", DCResource.DCResourceFlags.SetOverwrite));

            var lines = new DCResourceTypes(DCResource.DCResourceType.Line);
            lines.Mappings.Add(new DCMappingElement("PhoneNumber", "TelephoneNumber", DCResource.DCResourceFlags.SetOverwrite));

            a_config.Resources.Clear();
            a_config.Resources.Add(users);
            a_config.Resources.Add(lines);
            return a_config;
        }
    }
}

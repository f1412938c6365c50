// Stand-in for the Atlas server: the Active Directory connector type: the configuration a new
// connector of this type starts with.
using CALBEREL.Atlas.DirectoryConnector;

namespace CALBEREL.Atlas.DirectoryConnectorAD
{
    public class ConnectorAD
    {
        public const string DisplayNameTyp = "Active Directory";

        /// <summary>Fills the shuttle with the type, the default settings and the default mappings.</summary>
        public DCConfigShuttle SetDefaultConfiguration(DCConfigShuttle a_config)
        {
            a_config.Typ = ConnectorDefinesAD.ConnectorType;
            a_config.DisplayNameTyp = DisplayNameTyp;
            a_config.Active = true;
            a_config.CreationFlags = DCResource.DCCreationFlags.User | DCResource.DCCreationFlags.Phone;

            var settings = new string[ConnectorDefinesAD.ConfigIndexAD.Count];
            settings[ConnectorDefinesAD.ConfigIndexAD.ServerName] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.ServerPort] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.ServerBase] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.ServerFilter] = "(&(objectCategory=person)(objectClass=user))";
            settings[ConnectorDefinesAD.ConfigIndexAD.Recursive] = bool.TrueString;
            settings[ConnectorDefinesAD.ConfigIndexAD.SecurityGroup] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.CatalogToUse] = "LDAP:";
            settings[ConnectorDefinesAD.ConfigIndexAD.BindToServer] = bool.FalseString;
            settings[ConnectorDefinesAD.ConfigIndexAD.UserName] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.Password] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.FlatStorage] = bool.TrueString;
            settings[ConnectorDefinesAD.ConfigIndexAD.ConfigureLineAssociation] = bool.FalseString;
            settings[ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlagsCheckBox] = "0";
            settings[ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlagsExt] = "0";
            settings[ConnectorDefinesAD.ConfigIndexAD.LineGenerationFlags] = "0";
            settings[ConnectorDefinesAD.ConfigIndexAD.DPSelected] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.PBXSelected] = string.Empty;
            settings[ConnectorDefinesAD.ConfigIndexAD.DefaultAccountName] = "DirectoryViaXmppAddress";
            settings[ConnectorDefinesAD.ConfigIndexAD.DefaultPassword] = "Empty";
            settings[ConnectorDefinesAD.ConfigIndexAD.RandomPassword] = bool.FalseString;
            settings[ConnectorDefinesAD.ConfigIndexAD.AssignMultipleLines] = bool.FalseString;
            settings[ConnectorDefinesAD.ConfigIndexAD.DeleteLinesWhenObsolete] = bool.FalseString;
            settings[ConnectorDefinesAD.ConfigIndexAD.KeepUserInOU] = bool.FalseString;
            settings[ConnectorDefinesAD.ConfigIndexAD.AddUsersImplicitWithTeam] = bool.FalseString;
            a_config.AnonymousConfigString.Clear();
            a_config.AnonymousConfigString.AddRange(settings);

            var users = new DCResourceTypes(DCResource.DCResourceType.User);
            users.Mappings.Add(new DCMappingElement("AccountName", "sAMAccountName", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("XmppAddress", "mail", DCResource.DCResourceFlags.None));
            users.Mappings.Add(new DCMappingElement("Password", string.Empty, DCResource.DCResourceFlags.SetOverwrite | DCResource.DCResourceFlags.SetIgnore));
            users.Mappings.Add(new DCMappingElement("DisplayName", "displayName", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("EMail", "mail", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("TelephoneNumber", "telephoneNumber", DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("DynamicLineType", string.Empty, DCResource.DCResourceFlags.SetOverwrite));
            users.Mappings.Add(new DCMappingElement("WindowsAccountSID", "objectSid", DCResource.DCResourceFlags.SetOverwrite));

            var lines = new DCResourceTypes(DCResource.DCResourceType.Line);
            lines.Mappings.Add(new DCMappingElement("PhoneNumber", "telephoneNumber", DCResource.DCResourceFlags.SetOverwrite));

            a_config.Resources.Clear();
            a_config.Resources.Add(users);
            a_config.Resources.Add(lines);
            return a_config;
        }
    }
}

// Stand-in for the Atlas server: the Active Directory connector's constants: the positions of its
// settings in DCConfigShuttle.AnonymousConfigString.
namespace CALBEREL.Atlas.DirectoryConnectorAD
{
    public static class ConnectorDefinesAD
    {
        public const string ConnectorType = "AD";

        public static class ConfigIndexAD
        {
            public const int ServerName = 0;
            public const int ServerPort = 1;
            public const int ServerBase = 2;
            public const int ServerFilter = 3;
            public const int Recursive = 4;
            public const int SecurityGroup = 5;
            public const int CatalogToUse = 6;
            public const int BindToServer = 7;
            public const int UserName = 8;
            public const int Password = 9;
            public const int FlatStorage = 10;
            public const int ConfigureLineAssociation = 11;
            public const int LineGenerationFlagsCheckBox = 12;
            public const int LineGenerationFlagsExt = 13;
            public const int LineGenerationFlags = 14;
            public const int DPSelected = 15;
            public const int PBXSelected = 16;
            public const int DefaultAccountName = 17;
            public const int DefaultPassword = 18;
            public const int RandomPassword = 19;
            public const int AssignMultipleLines = 20;
            public const int DeleteLinesWhenObsolete = 21;
            public const int KeepUserInOU = 22;
            public const int AddUsersImplicitWithTeam = 23;

            /// <summary>Number of settings.</summary>
            public const int Count = 24;
        }
    }
}

// Stand-in for the Atlas server: the text file connector's constants: the positions of its
// settings in DCConfigShuttle.AnonymousConfigString.
namespace CALBEREL.Atlas.DirectoryConnectorTXT
{
    public static class ConnectorDefinesTXT
    {
        public const string ConnectorType = "TXT";

        public static class ConfigIndexTXT
        {
            public const int TXTFileName = 0;
            public const int Separator = 1;
            public const int ConfigureLineAssociation = 2;
            public const int LineGenerationFlagsCheckBox = 3;
            public const int LineGenerationFlagsExt = 4;
            public const int LineGenerationFlags = 5;
            public const int DPSelected = 6;
            public const int PBXSelected = 7;
            public const int DefaultPassword = 8;
            public const int RandomPassword = 9;
            public const int DeleteLinesWhenObsolete = 10;
            public const int KeepUserInOU = 11;
            public const int AppendUsers2Team = 12;

            /// <summary>Added later: older configurations end before it.</summary>
            public const int OnlyChangeExistingAttributes = 13;

            /// <summary>Number of settings of a new configuration.</summary>
            public const int Count = 14;
        }
    }
}

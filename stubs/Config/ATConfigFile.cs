// Stand-in for the Atlas server: the server's config-file settings, read from appSettings
// ("ATConfigFile.<Name>"), each defaulting to a plain installation.
namespace CALBEREL.Atlas.Config
{
    public static class ATConfigFile
    {
        public static bool ClientConfigShowInternalBranches => ATAppSettings.GetBool("ATConfigFile.ClientConfigShowInternalBranches", false);
    }
}

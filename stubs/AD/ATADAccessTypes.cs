// Stand-in for the Atlas server: how a connector reaches Active Directory.
namespace CALBEREL.Atlas.AD
{
    public enum ATADAccessTypes
    {
        /// <summary>the global catalog of the server's own domain</summary>
        LocalDomain = 0,
        /// <summary>the global catalog of a named server</summary>
        GlobalCatalogRemote = 1,
        /// <summary>the server's own domain, by its name</summary>
        DomainLocal = 2,
        /// <summary>another domain, by its name</summary>
        DomainLocalRemote = 3,
        /// <summary>a named domain controller</summary>
        DomainRemote = 4,
        /// <summary>by LDAP, the path as given</summary>
        LDAP = 5,
        /// <summary>by the global catalog, the path as given</summary>
        GC = 6,
    }
}

// Stand-in for the Atlas server: who runs the installation.
namespace CALBEREL.Atlas.Config
{
    public enum ATInstallationControlMode
    {
        /// <summary>The customer runs the server.</summary>
        OnPremises = 0,

        /// <summary>A service provider runs the server for the customer.</summary>
        Hosted = 1,
    }
}

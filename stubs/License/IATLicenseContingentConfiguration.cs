// Stand-in for the Atlas server: the licence contingents (licences shared out over the branches).
namespace CALBEREL.Atlas.License
{
    public interface IATLicenseContingentConfiguration
    {
        bool IsEnabled { get; }

        /// <summary>Turns the contingents on with the given configuration.</summary>
        void Enable(ATLicenseContingent a_contingent);

        /// <summary>Turns the contingents off; every branch takes from the whole package again.</summary>
        void Disable();

        IATLicenseContingentInfo GetContingentInfo();
    }
}

// Stand-in for the Atlas server: the licence counts of one product in one branch's contingent.
using System;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATLicenseContingentInfoEntry
    {
        public ATLicenseContingentInfoEntry(int a_configuredLicenseCount, int a_realLicenseCount, int a_userUsedLicenseCount, int a_freeLicenseCount, int a_userWaitingForLicenseCount, ATLicenseContingentInfoProductState a_productState)
        {
            ConfiguredLicenseCount = a_configuredLicenseCount;
            RealLicenseCount = a_realLicenseCount;
            UserUsedLicenseCount = a_userUsedLicenseCount;
            FreeLicenseCount = a_freeLicenseCount;
            UserWaitingForLicenseCount = a_userWaitingForLicenseCount;
            ProductState = a_productState;
        }

        /// <summary>The licences the branch is configured to get.</summary>
        public int ConfiguredLicenseCount { get; private set; }

        /// <summary>The licences the branch really gets from the package.</summary>
        public int RealLicenseCount { get; private set; }

        public int UserUsedLicenseCount { get; private set; }

        public int FreeLicenseCount { get; private set; }

        public int UserWaitingForLicenseCount { get; private set; }

        public ATLicenseContingentInfoProductState ProductState { get; private set; }
    }
}

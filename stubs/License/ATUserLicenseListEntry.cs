// Stand-in for the Atlas server: a single licence that the licence server has handed to a user or a line.
using System;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATUserLicenseListEntry
    {
        public ATGuid SingleLicenseGuid { get; private set; }

        public ATGuid ProductGuid { get; private set; }

        public string Product { get; private set; }

        public bool LicenseForUsers { get; private set; }

        public string LicenseOwner { get; private set; }

        public string LicenseOwnerDepartment { get; private set; }

        public DateTime ValidUntil { get; private set; }
    }
}

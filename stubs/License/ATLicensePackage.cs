// Stand-in for the Atlas server: a licence package. The stand-in's server has only the empty
// package of a server without licence: it holds no licence and no software assurance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATLicensePackage
    {
        private readonly List<ATLicenseProduct> m_licenses;

        private ATLicensePackage(string a_systemId)
        {
            SystemId = a_systemId;
            LicenseNumber = string.Empty;
            m_licenses = new List<ATLicenseProduct>();
            InfoTextDE = "Auf diesem Server ist kein gültiges Lizenzpaket installiert.";
            InfoTextEN = "No valid license package is installed on this server.";
            WarningTextDE = "Ohne gültige Lizenz stehen keine lizenzpflichtigen Funktionen zur Verfügung.";
            WarningTextEN = "Without a valid license no licensed function is available.";
        }

        /// <summary>The package of a server that holds no licence.</summary>
        public static ATLicensePackage CreateEmpty(string a_systemId)
        {
            return new ATLicensePackage(a_systemId);
        }

        public string LicenseNumber { get; private set; }

        /// <summary>The system the package is bound to (the server's hardware id).</summary>
        public string SystemId { get; private set; }

        public string InfoTextDE { get; private set; }

        public string InfoTextEN { get; private set; }

        public string WarningTextDE { get; private set; }

        public string WarningTextEN { get; private set; }

        /// <summary>The software assurance the package holds, null if none.</summary>
        public ATSoftwareAssuranceInfo SoftwareAssurance { get; private set; }

        /// <summary>The licences of the package (ATLicenseProduct), one entry a product.</summary>
        public ArrayList GetAllLicenses()
        {
            return new ArrayList(m_licenses);
        }

        /// <summary>The number of licences the package holds for the product.</summary>
        public int GetLicenseCount(int a_productCode)
        {
            return m_licenses.Where(l => l.ProductCode == a_productCode).Sum(l => l.LicenseCount);
        }
    }
}

// Stand-in for the Atlas server: the licence contingents, kept in memory. A configuration that
// hands a branch more licences than the installed package holds is refused; on the stand-in's
// server the package holds none, so only contingents of zero pass.
using System.Linq;

namespace CALBEREL.Atlas.License
{
    public class ATLicenseContingentConfiguration : IATLicenseContingentConfiguration
    {
        public static ATLicenseContingentConfiguration Instance { get; } = new ATLicenseContingentConfiguration();

        private readonly object m_lock = new object();

        private ATLicenseContingent m_contingent;

        private ATLicenseContingentConfiguration()
        {
        }

        public bool IsEnabled { get; private set; }

        public void Enable(ATLicenseContingent a_contingent)
        {
            ATLicensePackage package = ATLicenseConfiguration.Instance.GetInstalledLicensePackage();
            lock (m_lock)
            {
                if (a_contingent != null)
                {
                    foreach (int code in a_contingent.Contingents.Values.SelectMany(b => b.Keys).Distinct())
                    {
                        int configured = a_contingent.Contingents.Values.Sum(b => b.ContainsKey(code) ? b[code] : 0);
                        if (configured < 0 || configured > package.GetLicenseCount(code))
                        {
                            throw new ATException(string.Format("The license contingents hand out {0} licenses of {1}, but the license package holds {2}.",
                                configured, ATProductCode.GetName(code), package.GetLicenseCount(code)));
                        }
                    }
                }

                m_contingent = a_contingent;
                IsEnabled = true;
            }
        }

        public void Disable()
        {
            lock (m_lock)
            {
                IsEnabled = false;
            }
        }

        public IATLicenseContingentInfo GetContingentInfo()
        {
            lock (m_lock)
            {
                return new ATLicenseContingentInfo(ATLicenseConfiguration.Instance.GetInstalledLicensePackage(), m_contingent);
            }
        }
    }
}

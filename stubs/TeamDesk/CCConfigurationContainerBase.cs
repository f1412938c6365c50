// Stand-in for the Atlas server: a call-center group (TeamDesk container) as the call-center
// configuration lists it.
using System;

namespace CALBEREL.Atlas.TeamDesk
{
    [Serializable]
    public class CCConfigurationContainerBase
    {
        public Guid ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>How strictly the group's data is protected (0 = no restriction).</summary>
        public int DataProtectionLevel { get; set; }

        public bool IsActiveCallCenter { get; set; }

        public bool IsActiveAnalytics { get; set; }

        public bool IsDirectCallsEnabled { get; set; }
    }
}

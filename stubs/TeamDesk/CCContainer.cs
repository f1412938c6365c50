// Stand-in for the Atlas server: a TeamDesk group (call-center container) with its members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.TeamDesk
{
    [Serializable]
    public class CCContainer
    {
        public Guid ID { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>How strictly the group's data is protected (0 = no restriction).</summary>
        public int DataProtectionLevel { get; set; }

        public bool IsActiveCallCenter { get; set; } = true;

        public bool IsActiveAnalytics { get; set; }

        public bool IsDirectCallsEnabled { get; set; }

        public List<CCContainerUser> Users { get; set; } = new List<CCContainerUser>();

        public CCContainer Clone()
        {
            CCContainer clone = (CCContainer)MemberwiseClone();
            clone.Users = Users.Select(u => new CCContainerUser(u.ID)).ToList();
            return clone;
        }
    }
}

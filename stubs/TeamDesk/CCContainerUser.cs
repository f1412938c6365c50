// Stand-in for the Atlas server: a member (user) of a TeamDesk group.
using System;

namespace CALBEREL.Atlas.TeamDesk
{
    [Serializable]
    public class CCContainerUser
    {
        public CCContainerUser(Guid a_userId)
        {
            ID = a_userId;
        }

        /// <summary>The user's GUID.</summary>
        public Guid ID { get; set; }
    }
}

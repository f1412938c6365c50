// Stand-in for the Atlas server: a contact-list team as a listing shows it.
using System;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.ContactList.Team
{
    [Serializable]
    public class CLTeamContainerInfoSerial
    {
        public ATGuid ObjectGuid { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public CLTeamType TeamType { get; set; }

        /// <summary>What is wrong with the team at the moment; null when nothing is.</summary>
        public ATResourceString CurrentWarning { get; set; }
    }
}

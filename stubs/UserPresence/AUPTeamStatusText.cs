// Stand-in for the Atlas server: the team status text that a presence profile sets.
using System;

namespace CALBEREL.Atlas.UserPresence
{
    [Serializable]
    public class AUPTeamStatusText
    {
        public bool Enabled { get; set; }

        public string Value { get; set; } = string.Empty;
    }
}

// Stand-in for the Atlas server: the settings of one STUN or TURN server.
using System;

namespace CALBEREL.Atlas.StunTurn
{
    [Serializable]
    public class ATStunTurnSettings
    {
        public ATGuid Guid { get; set; } = ATGuid.EmptyGuid();

        public string Name { get; set; }

        public ATStunTurnType Type { get; set; }

        /// <summary>The server's address ("turn:host:3478").</summary>
        public string Uri { get; set; }

        public bool Enabled { get; set; } = true;
    }
}

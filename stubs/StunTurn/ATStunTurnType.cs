// Stand-in for the Atlas server: the kind of a STUN/TURN server.
namespace CALBEREL.Atlas.StunTurn
{
    public enum ATStunTurnType
    {
        STUN = 0,
        TURN,
    }
}

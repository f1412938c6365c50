// Stand-in for the Atlas server: the roles of a user in the relationships (assistant, VIP).
using System;

namespace CALBEREL.Atlas.User
{
    [Flags]
    public enum ATUserRelationshipRole
    {
        None = 0,
        Assistant = 1,
        Vip = 2,
    }
}

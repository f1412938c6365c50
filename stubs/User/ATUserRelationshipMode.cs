// Stand-in for the Atlas server: how a default relationship between two users comes about in the contact list.
namespace CALBEREL.Atlas.User
{
    public enum ATUserRelationshipMode
    {
        /// <summary>The relationship is set for the one user only.</summary>
        OneSided = 0,

        /// <summary>The relationship is set for both users.</summary>
        Mutual,
    }
}

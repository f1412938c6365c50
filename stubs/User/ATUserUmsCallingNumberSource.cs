// Stand-in for the Atlas server: where a UMS number of a user comes from.
namespace CALBEREL.Atlas.User
{
    public enum ATUserUmsCallingNumberSource
    {
        /// <summary>The number of the user's own data (telephone, mobile or fax number).</summary>
        UserPrivate = 0,

        /// <summary>A number entered for the UMS only.</summary>
        Individual = 1,

        /// <summary>The older name of Individual: the UMS's own (private) number, not the user's.</summary>
        calling_number_private = Individual,
    }
}

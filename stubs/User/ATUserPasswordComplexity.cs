// Stand-in for the Atlas server: the password complexity levels.
namespace CALBEREL.Atlas.User
{
    public enum ATUserPasswordComplexity
    {
        None,
        Low,
        Middle,
        High,

        /// <summary>Letters (the level Low).</summary>
        Letter = Low,

        /// <summary>Upper and lower case letters and digits (the level High).</summary>
        WithUpperAndLowerCaseLetterAndNumber = High,
    }
}

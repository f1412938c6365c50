// Stand-in for the Atlas server: the password complexity levels.
namespace CALBEREL.Atlas.User
{
    public enum ATUserPasswordComplexity
    {
        None,
        Low,
        Middle,
        High,
    }
}

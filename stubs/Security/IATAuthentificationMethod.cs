// Stand-in for the Atlas server: a system other than the server with which users may log in.
namespace CALBEREL.Atlas.Security
{
    public interface IATAuthentificationMethod
    {
        /// <summary>The system's type, the part before ':' of a user's other-system id.</summary>
        string SystemType { get; }

        string Description { get; }
    }
}

// Stand-in for the Atlas server: who may run a visual action.
namespace CALBEREL.Atlas.Visualization
{
    public enum ATVisualActionAuthorizationLevels
    {
        /// <summary>The manager's authorisation decides.</summary>
        Inherited = 0,
        Default = Inherited,
        Normal = Inherited,
        AuthenticationLevelDefault = Inherited,
        /// <summary>Anyone signed in.</summary>
        None,
        NeedsNothing = None,
        NoGuard = None,
        ACTION_AUTH_NO = None,
        Basic = None,
        ReadLevel,
        /// <summary>An administrator.</summary>
        Admin,
        Administrator = Admin,
        AdminLevel1 = Admin,
        AuthenticationLevelAdmin = Admin,
        /// <summary>The server itself.</summary>
        Server,
    }
}

// Stand-in for the Atlas server: sign-in is not rebuilt. The client identity is the built-in
// super administrator, the one the example host signs in as.
namespace CALBEREL.Atlas.Security
{
    public static class ATAuthenticationServices
    {
        public static readonly ATGuid BuiltinAdministratorGuid = new ATGuid("00000000-0000-0000-0000-000000000004");

        public static ATClientIdentity ClientIdentity { get; set; } = new ATClientIdentity(BuiltinAdministratorGuid, "Administrator");
    }
}

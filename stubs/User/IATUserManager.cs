// Stand-in for the Atlas server: the user manager.
namespace CALBEREL.Atlas.User
{
    public interface IATUserManager
    {
        ATUserSerial UserGet(ATGuid a_guid, ATUserIncludeFlag a_include, bool a_throwIfMissing, ATUserIncludeFlag a_exclude);

        void UserDelete(ATGuid a_guid, bool a_keepData);

        ATUserPasswordComplexity GetPasswordComplexity(ATGuid a_guid);
    }
}

// Stand-in for the Atlas server: the user manager.
using CALBEREL.Atlas.Container;
namespace CALBEREL.Atlas.User
{
    public interface IATUserManager : IATBranchManager
    {
        /// <summary>The GUIDs of the users of the branch.</summary>
        System.Collections.Generic.List<ATGuid> UserGetByBranch(ATGuid a_branchGuid);

        bool UserAnyByBranch(ATGuid a_branchGuid);

        /// <summary>The GUIDs of the users of the config group.</summary>
        System.Collections.Generic.List<ATGuid> UserGetByConfigGroup(ATGuid a_configGroupGuid);

        bool UserAnyByConfigGroup(System.Collections.Generic.HashSet<ATGuid> a_configGroupGuids);

        ATUserSerial UserGet(ATGuid a_guid, ATUserIncludeFlag a_include, bool a_throwIfMissing, ATUserIncludeFlag a_exclude);

        void UserDelete(ATGuid a_guid, bool a_keepData);

        ATUserPasswordComplexity GetPasswordComplexity(ATGuid a_guid);

        /// <summary>The path of the config group the user is in.</summary>
        string UserGetConfigGroupPath(ATGuid a_userGuid);

        string UserGetName(ATUserSerial a_user, bool a_lastNameFirst, bool a_withAccountName);

        string UserGetName(ATGuid a_userGuid, bool a_lastNameFirst, bool a_withAccountName);

        /// <summary>All users (ATUserSerial).</summary>
        System.Collections.ArrayList UserGetAll(ATUserIncludeFlag a_include);

        /// <summary>The users below the branches (null or none: all) that the search text finds (ATUserSerial).</summary>
        System.Collections.ArrayList UserGetByBranches(System.Collections.Generic.IEnumerable<ATGuid> a_branches, string a_searchText, ATUserIncludeFlag a_include, bool includeConfigGroup = false, bool includeCollapsedBranches = false);

        /// <summary>The users with the given GUIDs (ATUserSerial); unknown GUIDs are left out.</summary>
        System.Collections.ArrayList UserGetByUserGuids(System.Collections.ArrayList a_userGuids);

        /// <summary>The user's password meets the complexity that the user's config group requires.</summary>
        bool IsComplexityEnough(ATGuid a_userGuid);

        /// <summary>The relationship types with their display names, for a selection list.</summary>
        System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem> GetUserRelationshipTypes(System.Collections.Generic.List<ATUserRelationshipType> a_types);

        /// <summary>The password-complexity template; a new one with the GUID when none is saved yet.</summary>
        ATUserPasswordComplexityTemplate GetPasswordComplexityTemplate(ATGuid a_templateGuid);

        void SavePasswordComplexityTemplate(ATGuid a_templateGuid, ATUserPasswordComplexityTemplate a_template);

        /// <summary>The relationship modes with their display names, for a selection list.</summary>
        System.Collections.Generic.List<CALBEREL.Atlas.Visualization.ATVisualListItem> GetUserRelationshipModes(System.Collections.Generic.List<ATUserRelationshipMode> a_modes);

        bool UserExists(ATGuid a_guid);

        bool UserExists(ATGuid a_guid, ATUserIncludeFlag a_include, bool a_throwIfMissing, ATUserIncludeFlag a_exclude);

        /// <summary>A new, not yet saved user below the parent.</summary>
        ATUserSerial UserGetNew(ATGuid a_parentGuid, ATGuid a_userGuid);

        ATGuid UserCreate(ATGuid a_parentGuid, ATUserSerial a_user);

        void UserSave(ATUserSerial a_user, ATUserSaveFlag a_flags);

        void UserMove(ATGuid a_destinationGuid, ATGuid a_userGuid);

        /// <summary>The name of the user; empty when the user does not exist.</summary>
        string UserGetName(ATGuid a_guid, bool a_lastNameFirst);

        /// <summary>The name of the user, last name first; empty when the user does not exist.</summary>
        string UserGetName(ATGuid a_userGuid);

        void UserSetInterlock(ATGuid a_guid, string a_description);

        void UserResetInterlock(ATGuid a_guid);

        void UserResetPassword(ATGuid a_guid, string a_password);

        /// <summary>New random passwords for the users; a_done gets the users that were reset.</summary>
        void UserResetPassword(System.Collections.Generic.List<ATGuid> a_guids, System.Action<System.Collections.Generic.IEnumerable<ATGuid>> a_done);

        string UserGetPassword(ATGuid a_guid);

        byte[] UserGetPasswordHash(ATGuid a_guid, int a_hashType);

        /// <summary>The hash of the password the user signs in with under the id type.</summary>
        byte[] UserGetPasswordHash(ATGuid a_guid, UserIdType a_idType);

        /// <summary>The password complexity the config group of the user (or the container) demands.</summary>
        ATUserPasswordComplexity GetRequiredPasswordComplexity(ATGuid a_objectOrContainerGuid);

        /// <summary>See IATBranchManager.ConfigGroupQuery.</summary>
        ATConfigGroup ConfigGroupQuery(ATGuid a_configGroupGuid, bool a_includeSettings, bool a_includeUserCount, bool a_throwIfMissing);
    }
}

// Stand-in for the Atlas server: the manager of the users' photos.
namespace CALBEREL.Atlas.User
{
    public interface IATUserPhotoManager
    {
        /// <summary>Saves the user's photo; no bytes remove it.</summary>
        void PhotoSave(ATGuid a_userGuid, byte[] a_photo);

        void PhotoSave(ATGuid a_userGuid, byte[] a_photo, ATUserSaveFlag a_flags);

        /// <summary>The user's photo; null when the user has none.</summary>
        byte[] PhotoGet(ATGuid a_userGuid);
    }
}

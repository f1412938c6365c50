// Stand-in for the Atlas server: keeps the users' photos in memory.
using System;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.User
{
    [ATHostObject("UserPhotoManager")]
    public class ATUserPhotoManager : ATModuleUserData, IATUserPhotoManager
    {
        public static ATUserPhotoManager Instance { get; } = new ATUserPhotoManager();

        private ATUserPhotoManager()
        {
        }

        public void PhotoSave(ATGuid a_userGuid, byte[] a_photo)
        {
            PhotoSave(a_userGuid, a_photo, ATUserSaveFlag.None);
        }

        public void PhotoSave(ATGuid a_userGuid, byte[] a_photo, ATUserSaveFlag a_flags)
        {
            if (!ATUserManager.Instance.UserExists(a_userGuid))
            {
                throw new ATUserExceptionUserNotFound(a_userGuid);
            }

            if (a_photo == null || a_photo.Length == 0)
            {
                RemoveUserData(a_userGuid);
            }
            else
            {
                SetUserData(a_userGuid, (byte[])a_photo.Clone());
            }
        }

        public byte[] PhotoGet(ATGuid a_userGuid)
        {
            var photo = GetUserData(a_userGuid) as byte[];
            return photo == null || !ATUserManager.Instance.UserExists(a_userGuid) ? null : (byte[])photo.Clone();
        }
    }
}

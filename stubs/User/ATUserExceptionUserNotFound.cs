// Stand-in for the Atlas server: a user that does not exist.
using System;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserExceptionUserNotFound : ATDirectoryUnknownObjectException
    {
        public ATUserExceptionUserNotFound(ATGuid a_guid)
            : base(a_guid)
        {
        }
    }
}

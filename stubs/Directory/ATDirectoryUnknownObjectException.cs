// Stand-in for the Atlas server: a directory object that does not exist.
using System;

namespace CALBEREL.Atlas.Directory
{
    [Serializable]
    public class ATDirectoryUnknownObjectException : Exception
    {
        public ATDirectoryUnknownObjectException(ATGuid a_guid)
            : base(string.Format("The directory object '{0}' does not exist.", a_guid))
        {
        }
    }
}

// Stand-in for the Atlas server: a directory object whose unique name is taken.
using System;

namespace CALBEREL.Atlas.Directory
{
    [Serializable]
    public class ATDirectoryNotUniqueException : Exception
    {
        public ATDirectoryNotUniqueException(string a_name)
            : base(string.Format("The name '{0}' is taken.", a_name))
        {
        }
    }
}

// Stand-in for the Atlas server: an error of the user manager.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserException : Exception
    {
        public ATUserException(string a_message)
            : base(a_message)
        {
        }
    }
}

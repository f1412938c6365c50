// Stand-in for the Atlas server: an error that a server service reports to its caller.
using System;

namespace CALBEREL.Atlas
{
    [Serializable]
    public class ATException : Exception
    {
        public ATException(string a_message)
            : base(a_message)
        {
        }
    }
}

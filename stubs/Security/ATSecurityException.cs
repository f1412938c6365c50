// Stand-in for the Atlas server: a refused right.
using System;

namespace CALBEREL.Atlas.Security
{
    [Serializable]
    public class ATSecurityException : Exception
    {
        public ATSecurityException(string a_message)
            : base(a_message)
        {
        }

        public string GetExceptionMessage()
        {
            return Message;
        }
    }
}

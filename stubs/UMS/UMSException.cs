// Stand-in for the Atlas server: an error of the UMS module.
using System;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSException : Exception
    {
        public UMSException(string a_message)
            : base(a_message)
        {
        }
    }
}

// Stand-in for the Atlas server: a password that does not meet the required complexity.
using System;

namespace CALBEREL.Atlas.User
{
    [Serializable]
    public class ATUserExceptionPasswordComplexity : ATUserException
    {
        public ATUserExceptionPasswordComplexity(ATUserPasswordComplexity a_required)
            : base(string.Format("The password does not meet the required complexity ({0}).", a_required))
        {
        }
    }
}

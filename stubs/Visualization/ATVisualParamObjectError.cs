// Stand-in for the Atlas server: the error text a failed action hands back.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualParamObjectError : ATVisualParamObject
    {
        public ATVisualParamObjectError(string a_message)
        {
            Message = a_message;
        }

        /// <summary>The error and the page/field of the dialog it belongs to.</summary>
        public ATVisualParamObjectError(string a_message, int a_errorCode)
            : this(a_message)
        {
            ErrorCode = a_errorCode;
        }

        public string Message { get; set; }

        public int ErrorCode { get; set; }

        public override string ToString() => Message;
    }
}

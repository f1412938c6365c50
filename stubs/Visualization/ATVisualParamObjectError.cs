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

        public string Message { get; set; }

        public override string ToString() => Message;
    }
}

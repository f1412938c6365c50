// Stand-in for the Atlas server: a failed action result with its error object.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualActionResultError : IATVisualActionResult
    {
        public ATVisualActionResultError(IATVisualParamObject a_param)
        {
            Param = a_param;
        }

        public ATVisualServices.EnActionResult Result => ATVisualServices.EnActionResult.Error;

        /// <summary>The error with the time stamp the object has now.</summary>
        public ATVisualActionResultError(IATVisualParamObject a_param, DateTime a_modifyTimeStamp)
            : this(a_param)
        {
            ModifyTimeStamp = a_modifyTimeStamp;
        }

        public IATVisualParamObject Param { get; set; }

        public DateTime ModifyTimeStamp { get; set; }
    }
}

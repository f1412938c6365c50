// Stand-in for the Atlas server: a successful action result.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualActionResultOk : IATVisualActionResult
    {
        public ATVisualActionResultOk()
        {
        }

        public ATVisualActionResultOk(IATVisualParamObject a_param)
        {
            Param = a_param;
        }

        public ATVisualServices.EnActionResult Result => ATVisualServices.EnActionResult.OK;

        public IATVisualParamObject Param { get; set; }

        public DateTime ModifyTimeStamp { get; set; }
    }
}

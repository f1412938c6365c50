// Stand-in for the Atlas server: the result of a visual action.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualActionResult
    {
        ATVisualServices.EnActionResult Result { get; }

        IATVisualParamObject Param { get; }

        /// <summary>The time stamp of the object after the action (DateTime.MinValue when the action tells none).</summary>
        System.DateTime ModifyTimeStamp { get; set; }
    }
}

// Stand-in for the Atlas server: the result of a visual action.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualActionResult
    {
        ATVisualServices.EnActionResult Result { get; }

        IATVisualParamObject Param { get; }
    }
}

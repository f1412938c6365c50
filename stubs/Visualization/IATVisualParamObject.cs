// Stand-in for the Atlas server: the parameter object that a visual action hands to the admin client.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualParamObject
    {
    }
}

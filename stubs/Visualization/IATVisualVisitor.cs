// Stand-in for the Atlas server: a visitor over a tree of visual objects.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualVisitor
    {
        object Visit(IATVisualObject a_node, object a_param);
    }
}

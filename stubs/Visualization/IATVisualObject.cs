// Stand-in for the Atlas server: a node of the admin client's tree or list.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualObject
    {
        string ID { get; }

        string ParentID { get; }

        string Name { get; }

        string ObjectType { get; }

        bool IsContainer();

        object Visit(IATVisualVisitor a_visitor, object a_param);

        void HideActionInfos();

        void ShowActionInfos();
    }
}

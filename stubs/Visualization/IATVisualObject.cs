// Stand-in for the Atlas server: a node of the admin client's tree or list.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualObject
    {
        string ID { get; }

        string ParentID { get; }

        string Name { get; }

        string Description { get; }

        string ObjectType { get; }

        /// <summary>The data the object carries for the client's list columns; null when it carries none.</summary>
        object ObjectData { get; }

        bool IsContainer();

        object Visit(IATVisualVisitor a_visitor, object a_param);

        void HideActionInfos();
    }
}

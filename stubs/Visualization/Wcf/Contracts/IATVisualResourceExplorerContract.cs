// Stand-in for the Atlas server: the contract of a module's resource explorer as the admin client
// calls it: the tree, the listing of a container with its filter, and one resource.
namespace CALBEREL.Atlas.Visualization.Wcf.Contracts
{
    public interface IATVisualResourceExplorerContract
    {
        /// <summary>The tree of the signed-in administrator.</summary>
        IATVisualResourceContainer GetContextList(bool a_recursive, ATVisualResourceTypes a_type, bool a_withActionDatas);

        IATVisualResourceContainer GetContextList(string a_containerID, string a_containerObjectType, bool a_recursive, ATVisualResourceTypes a_type, bool a_withActionDatas);

        IATVisualResourceContainer GetContextList(string a_containerID, string a_containerObjectType, bool a_recursive, ATVisualResourceTypes a_type, bool a_withActionDatas, IATVisualFilter a_filter);

        /// <summary>The filter the client fills in for a container of the object type.</summary>
        IATVisualFilter GetFilterObject(string a_objectType);

        IATVisualObject GetResource(string a_parentID, string a_objectID, string a_objectType);
    }
}

// Stand-in for the Atlas server: what a container listing asks for: the containers (the tree) or
// the resources of a container ("Resources" is the older name of "Container": a container's listing
// from the directory).
namespace CALBEREL.Atlas.Visualization
{
    public enum ATVisualResourceTypes
    {
        Container = 0,
        Resource = 1,
        Resources = Container,
    }
}

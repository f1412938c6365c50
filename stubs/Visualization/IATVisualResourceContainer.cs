// Stand-in for the Atlas server: a container listing: its resources and their number.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualResourceContainer
    {
        int Count { get; }

        IATVisualResourceCollection GetResources();
    }
}

// Stand-in for the Atlas server: the comparisons a container filter field offers.
namespace CALBEREL.Atlas.Visualization
{
    public static class ATVisualFilterService
    {
        public enum Operators
        {
            Equal = 0,
            Contains,
            StringContains,
            Like,
        }
    }
}

// Stand-in for the Atlas server: the names of the action properties that the admin client reads.
namespace CALBEREL.Atlas.Visualization
{
    public static class ATVisualPropertyNames
    {
        /// <summary>The action shows in the header menu of the object.</summary>
        public const string HeaderMenuAction = "HeaderMenuAction";

        /// <summary>The action is not shown.</summary>
        public const string Hidden = "Hidden";

        /// <summary>A separator line goes before the action.</summary>
        public const string Separator = "Separator";
    }
}

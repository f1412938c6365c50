// Stand-in for the Atlas server: one field of a container filter, with the value the client entered.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualFilterElement
    {
        string MemberName { get; }

        /// <summary>The value entered, null when the field is empty.</summary>
        object FilterValue { get; set; }
    }
}

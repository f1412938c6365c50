// Stand-in for the Atlas server: the filter that the admin client hands with a container listing.
namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualFilter
    {
        /// <summary>The filter's name, the object type of the container it filters.</summary>
        string Name { get; }

        /// <summary>The page the client asks for when the listing is paged.</summary>
        int Page { get; set; }

        /// <summary>The client asks for the listing to be read again instead of the paged copy.</summary>
        bool ForceRefresh { get; set; }

        /// <summary>The client's paging, null when the listing is not paged.</summary>
        ATVisualPagingInformation PagingInformation { get; set; }

        IATVisualFilterElement GetFilterElement(string a_memberName);

        IATVisualFilterElement[] GetFilterElements();
    }
}

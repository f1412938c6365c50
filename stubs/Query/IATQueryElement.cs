// Stand-in for the Atlas server: one condition of a directory query.
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Query
{
    public interface IATQueryElement
    {
        /// <summary>The directory object meets the condition.</summary>
        bool Matches(ATDirectoryObject a_object);
    }
}

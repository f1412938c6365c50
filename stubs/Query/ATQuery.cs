// Stand-in for the Atlas server: a directory query: the condition the found objects meet.
namespace CALBEREL.Atlas.Query
{
    public class ATQuery
    {
        /// <summary>The condition; null finds every object.</summary>
        public IATQueryElement Filter { get; set; }

        public bool Matches(Directory.ATDirectoryObject a_object)
        {
            return Filter == null || Filter.Matches(a_object);
        }
    }
}

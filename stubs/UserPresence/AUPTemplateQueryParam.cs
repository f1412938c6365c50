// Stand-in for the Atlas server: what a presence template query reads.
namespace CALBEREL.Atlas.UserPresence
{
    public enum AUPTemplateQueryParam
    {
        /// <summary>The whole template (the one with the GUID given, or all when none is given).</summary>
        All,
    }
}

// Stand-in for the Atlas server: what a template query looks for.
namespace CALBEREL.Atlas.Template
{
    public enum ATTemplateQueryParam
    {
        /// <summary>The template with the given GUID.</summary>
        TemplateIdent,
    }
}

// Stand-in for the Atlas server: the UMS module's template manager.
namespace CALBEREL.Atlas.UMS.Config.User
{
    public interface IUMSTemplateManager
    {
        /// <summary>Copies a UMS template with its settings; returns the GUID of the copy.</summary>
        ATGuid TemplateDuplicate(ATGuid a_templateGuid);
    }
}

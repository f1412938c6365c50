/*
 * Builds visual resources for templates. GetResource loads a template by ID through the template
 * manager and wraps it as a Template.Object node under the template container. It returns null for
 * any other object type or when no template is found.
 */
using CALBEREL.Atlas.Template;
using System;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Template;

namespace CALBEREL.Atlas.Config
{
    public static class TemplateResourceService
    {
        private static ATVisualResource CreateTemplateResource(ATGuid a_parentId, ATTemplate a_template)
        {
            ATVisualResource templateNode = new ATVisualResource(
                    a_template.Name,
                    a_template.Description,
                    a_parentId.ToString(),
                    a_template.Guid.ToString(),
                    "Template.Object",
                    ActionManagerTemplate.Instance,
                    null);

            // ObjectData carries the template's category and name alongside the node's own name
            // and description.
            templateNode.ObjectData = new CFGTemplateInfo(a_template.Category, a_template.Name);

            return templateNode;
        }

        public static class XPhoneTemplate
        {
            public const string RootPath = "XPhone/CFG";
            public const string TempParmXPhoneConfigFileName = "cfgXPhoneFileName";
        }

        public static IATVisualObject GetResource(string a_objectID, string a_objectType)
        {
            if ("Template.Object" == a_objectType)
            {
                ATTemplate template = GetTemplate(new ATGuid(a_objectID));
                if (template != null)
                {
                    // Every template node is parented to ATServices.ContainerXSTemplateGuid,
                    // whatever the template's category.
                    return CreateTemplateResource(ATServices.ContainerXSTemplateGuid, template);
                }
            }

            return null;
        }

        private static ATTemplate GetTemplate(ATGuid a_objectID)
        {
            return Base.Template.TemplateManager.TemplateGet(a_objectID);
        }
    }
}

using System;
using System.Reflection;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization.Config.Template;
using CALBEREL.Atlas.Container;

namespace CALBEREL.Atlas.Config.Base
{
    /// <summary>
    /// Zugriff auf die Vorlagenverwaltung
    /// </summary>
    public static class Template
    {
        /// <summary>
        /// Resolved from the loader on every access. It is null when the loader has no such object
        /// or the object is not an IATTemplateManager.
        /// </summary>
        public static IATTemplateManager TemplateManager
        {
            get { return ATLoaderServices.GetObject(ATLoaderServices.ModuleIdAtlas, "TemplateManager") as IATTemplateManager; }
        }

        /// <summary>
        /// Initialisiert die gemeinsamen Felder eines Vorlagenteil-Parameters (siehe InitTemplateBase mit ATGuid).
        /// </summary>
        public static void InitTemplateBase(string a_templateId, string a_function, CFGTemplateBase a_param)
        {
            InitTemplateBase(new ATGuid(a_templateId), a_function, a_param);
        }

        /// <summary>
        /// Initialisiert die gemeinsamen Felder eines Vorlagenteil-Parameters: was die Einstellungen nicht setzen
        /// (GUID, Name, Beschreibung, Vorlagencontainer), kommt aus dem Eintrag der Vorlage; der Vorlagencontainer sonst
        /// aus der Konfigurationsgruppe, die die Vorlage nutzt. Eine leere Vorlage heißt nach ihrer Funktion.
        /// </summary>
        /// <param name="a_templateGuid">GUID der Vorlage</param>
        /// <param name="a_function">Funktion des Vorlagenteils ("Client", "Telephony", "Presence", ...)</param>
        /// <param name="a_param">Der Parameter</param>
        public static void InitTemplateBase(ATGuid a_templateGuid, string a_function, CFGTemplateBase a_param)
        {
            // A null or empty GUID counts as a new template. Then neither the template entry nor
            // the config group is looked up.
            bool hasTemplate = a_templateGuid != null && !a_templateGuid.IsEmptyGuid;

            if (IsEmpty(a_param.Guid))
            {
                // A null template GUID is stored as the empty GUID, so Guid is not left null here.
                a_param.Guid = a_templateGuid ?? ATGuid.EmptyGuid();
            }

            IATTemplateManager templateManager = TemplateManager;
            // Without a template or a manager, only the function name below can fill the
            // parameter.
            ATTemplate template = hasTemplate && templateManager != null ? templateManager.TemplateGet(a_templateGuid) : null;

            // Fields already set in a_param always win. Only null or empty fields are filled from
            // the entry.
            if (template != null)
            {
                if (String.IsNullOrEmpty(a_param.Name))
                {
                    a_param.Name = template.Name;
                }

                if (String.IsNullOrEmpty(a_param.Description))
                {
                    a_param.Description = template.Description;
                }

                if (IsEmpty(a_param.GuidTemplateContainer))
                {
                    a_param.GuidTemplateContainer = template.GuidTemplateContainer;
                }
            }

            // The order matters: the container comes from the template entry first, and the config
            // group that uses the template is only the fallback.
            if (IsEmpty(a_param.GuidTemplateContainer) && hasTemplate)
            {
                IATBranchManager branchManager = Branch.BranchManager;
                ATConfigGroup configGroup = branchManager == null ? null : branchManager.ConfigGroupQueryByTemplate(a_templateGuid);

                if (configGroup != null)
                {
                    a_param.GuidTemplateContainer = configGroup.GuidTemplateContainer;
                }
            }

            // This runs last so a name from the template entry takes precedence. With function
            // "Client" the name becomes the text of ResX.Ids_WorkstationFunctionClient, or
            // "Client" if that text is missing.
            if (String.IsNullOrEmpty(a_param.Name))
            {
                a_param.Name = GetFunctionName(a_function);
            }
        }

        /// <summary>
        /// Führt nach dem Speichern eines Vorlagenteils den Eintrag der Vorlage nach, den die Konfigurationsgruppe
        /// und der Baum zeigen: Name, Beschreibung, Vorlagencontainer und (bei einer neuen Vorlage) die Kategorie.
        /// </summary>
        /// <param name="a_templateId">GUID der Vorlage; der Vorlagen-Knoten oder die leere GUID bei einer neuen Vorlage,
        /// deren Eintrag schon das Speichern ihrer Einstellungen geschrieben hat</param>
        /// <param name="a_function">Funktion des Vorlagenteils ("Client", "Telephony", "Presence", ...)</param>
        /// <param name="a_param">Der gespeicherte Parameter</param>
        public static void UpdateConfigGroup(string a_templateId, string a_function, CFGTemplateBase a_param)
        {
            IATTemplateManager templateManager = TemplateManager;
            ATGuid templateGuid = new ATGuid(a_templateId);

            // Nothing is written for a missing manager or parameter, an empty GUID, or the
            // Templates node itself.
            if (templateManager == null || a_param == null || templateGuid.IsEmptyGuid || a_templateId.Equals(CFGDefines.Templates.NodeID))
            {
                return;
            }

            // A template without an entry gets a new one under the given GUID.
            ATTemplate template = templateManager.TemplateGet(templateGuid) ?? new ATTemplate { Guid = templateGuid };

            // Name and description are overwritten even when empty. The container, by contrast, is
            // kept when the parameter has none.
            template.Name = a_param.Name;
            template.Description = a_param.Description;

            if (!IsEmpty(a_param.GuidTemplateContainer))
            {
                template.GuidTemplateContainer = a_param.GuidTemplateContainer;
            }

            // The category is set only once; an existing category is never replaced.
            if (String.IsNullOrEmpty(template.Category))
            {
                template.Category = a_function;
            }

            templateManager.TemplateSave(template);
        }

        #region private functions

        /// <summary>
        /// Null and the empty GUID are treated alike.
        /// </summary>
        private static bool IsEmpty(ATGuid a_guid)
        {
            return a_guid == null || a_guid.IsEmptyGuid;
        }

        /// <summary>
        /// Anzeigename einer Funktion (ResX.Ids_WorkstationFunction...), sonst ihr Name
        /// </summary>
        private static string GetFunctionName(string a_function)
        {
            // The lookup ignores case and covers only public static properties of ResX, so
            // "client" finds the same text as "Client".
            PropertyInfo property = typeof(ResX).GetProperty("Ids_WorkstationFunction" + a_function, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
            string name = property == null ? null : property.GetValue(null) as string;

            // It falls back to the raw function string when the property is missing, not a string,
            // or empty.
            return String.IsNullOrEmpty(name) ? a_function : name;
        }

        #endregion
    }
}

using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using ATVisu = CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Definiert die Aktion fuer den containerlosen Zugriff auf eine Passwort-Komplexitätverlaufsvorlage. 
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Update,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None,
                        IsContainerAction = true)]
    class ActionTemplatePropertyPasswordComplexity : ATVisualAction
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionTemplatePropertyPasswordComplexity" />-Klasse.
        /// </summary>
        internal ActionTemplatePropertyPasswordComplexity()
            : base()
        {
        }

        /// <summary> 
        /// Liefert den Wert des Parameters zurück. 
        /// </summary> 
        /// <param name="a_containerID">Die ID des Behälters.</param>
        /// <param name="a_objectID">Die ID des Zielobjektes.</param>
        /// <returns> 
        /// Der Parameter der für die Aktion benötigt wird, beispielsweise ein CFGTemplatePasswordComplexity Objekt. Tritt ein Fehler beim holen des Parameters auf wird ein ATVisualParamObjectError Objekt zurückgeliefert. 
        /// </returns>
        public override ATVisu.IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            try
            {
                IATUserManager manager = null;
                // The manager is read once, so the null check and the call use the same instance.
                // Without a user manager the caller gets null instead of a dialog.
                if ((manager = Atlas.Config.Base.User.UserManager) != null)
                {
                    ATUserPasswordComplexityTemplate template = manager.GetPasswordComplexityTemplate(new ATGuid(a_objectID));

                    // Name, description and complexity go through the constructor. The template
                    // guid and the container guid are set afterwards from the loaded template.
                    CFGTemplatePasswordComplexity result = new CFGTemplatePasswordComplexity(template.Name, template.Description, template.Complexity);
                    result.Guid = template.Guid;
                    result.GuidTemplateContainer = template.GuidTemplateContainer;
                    result.SetParameterInfo(new ATVisualParameterInfo("Name", ResX.Ids_PasswordComplexityTemplateName, true));
                    result.SetParameterInfo(new ATVisualParameterInfo("Description", ResX.Ids_PasswordComplexityTemplateDescription, false));
                    // Each complexity level has its own parameter entry, from ComplexityNone to
                    // ComplexityHigh, and none of them is marked like Name is.
                    result.SetParameterInfo(new ATVisualParameterInfo("ComplexityNone", ResX.Ids_PasswordComplexityTemplateComplexityNone, false));
                    result.SetParameterInfo(new ATVisualParameterInfo("ComplexityLow", ResX.Ids_PasswordComplexityTemplateComplexityLow, false));
                    result.SetParameterInfo(new ATVisualParameterInfo("ComplexityMiddle", ResX.Ids_PasswordComplexityTemplateComplexityMiddle, false));
                    result.SetParameterInfo(new ATVisualParameterInfo("ComplexityHigh", ResX.Ids_PasswordComplexityTemplateComplexityHigh, false));

                    // Here the base values are initialized by the guid of the loaded template,
                    // whereas the other property actions pass the object ID string.
                    Atlas.Config.Base.Template.InitTemplateBase(template.Guid, "PasswordComplexity", result);
                    // The listener is attached only after every value, including the base
                    // defaults, has been set.
                    result.AddChangeListener();
                    return result;
                }
                return null;
            }
            catch (ATException exp)
            {
                // Failures are returned as an error parameter object, not thrown, so the caller
                // must check the returned type.
                return new ATVisualParamObjectError(exp.Message);
            }
        }

        /// <summary> 
        /// Liefert die Aktionseigenschaften für das angesprochene Objekt zurück.
        /// </summary> 
        /// <param name="a_objectID">Die ID des Objektes.</param>
        /// <param name="a_objectType">Der Typ des Objektes.</param> 
        /// <param name="a_objectInfo">Die Informationen zu diesem Objekt.</param>
        /// <returns>Gibt die ATVisualActionInfo für diese Aktion zurück.</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo result = new ATVisualActionInfo(ActionID, DisplayName);
            // Always marked Hidden, like the other property actions except the client one.
            result.AddProperty("Hidden", true);
            return result;
        }

        /// <summary> 
        /// Führt die Standardaktion aus
        /// </summary> 
        /// <param name="a_containerID">Die ID des Behälters.</param>
        /// <param name="a_objectID">Die ID des Objektes.</param> 
        /// <param name="a_param">Der Parameter für die Aktion.</param> 
        /// <returns>Gibt das IATVisualActionResult zurück!</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                CFGTemplatePasswordComplexity template = (CFGTemplatePasswordComplexity)a_param;

                // A fresh object is saved, so only the four fields copied below come from the
                // dialog. The storage key is the guid from a_objectID.
                ATUserPasswordComplexityTemplate complexityTemplate = new ATUserPasswordComplexityTemplate();
                complexityTemplate.Name = template.Name;
                complexityTemplate.Description = template.Description;
                complexityTemplate.GuidTemplateContainer = template.GuidTemplateContainer;
                complexityTemplate.Complexity = template.Complexity;

                // The complexity template is saved before the config group is updated. If saving
                // throws, the config group stays unchanged.
                Atlas.Config.Base.User.UserManager.SavePasswordComplexityTemplate(new ATGuid(a_objectID), complexityTemplate);
                Atlas.Config.Base.Template.UpdateConfigGroup(a_objectID, "PasswordComplexity", template);
                return new ATVisualActionResultOk();
            }
            catch (Security.ATSecurityException exp)
            {
                // Security failures return their message without logging; other ATExceptions are
                // logged first.
                return new ATVisualActionResultError(new ATVisualParamObjectError(exp.GetExceptionMessage()));
            }
            catch (ATException exp)
            {
                Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionTemplatePropertyPasswordComplexity.Execute", exp);
                return new ATVisualActionResultError(new ATVisualParamObjectError(exp.Message));
            }
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID
        {
            get
            {
                return "Template.ActionIdProperty.PasswordComplexity";
            }
        }

        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return ResX.Ids_ActionTemplateProperty;
            }
        }
    }
}

/*
 * Edits a language template through a property dialog. GetParameter loads the template for the
 * object id from the user language manager and builds a CFGTemplateLanguage with labels for each
 * field. That object holds the template's language, the supported languages, its name, description
 * and container guid. Execute reads the same fields back, builds a new ATLanguageTemplate, saves
 * it under the object id and then records the group under "Language". Neither method touches
 * templates when no language manager is available. GetActionInfo marks the action hidden.
 */
using System;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.User.Language;
using CALBEREL.Atlas.ATUtility;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    [ATVisualActionType(ActionType = ATVisualActionTypes.Property, IsContainerAction = true)]
    internal class ActionTemplatePropertyLanguage : ATVisualAction
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplatePropertyLanguage()
            :
            base()
        {
        }

        public override string ActionID
        {
            get { return "Template.ActionIdProperty.Language"; }
        }

        public override String DisplayName
        {
            get { return ResX.Ids_ActionTemplateProperty; }
        }

        public override IATVisualParamObject GetParameter(String a_containerID, string a_objectID)
        {
            try
            {
                IATUserLanguageManager languageManager = null;

                // Without a language manager no dialog object is built, and null is returned.
                if ((languageManager = Base.User.UserLanguageManager) != null)
                {
                    ATLanguageTemplate tmpLanguage = languageManager.GetLanguageTemplate(new ATGuid(a_objectID));

                    CFGTemplateLanguage param = new CFGTemplateLanguage(tmpLanguage.Language, languageManager.GetSupportedLanguages());
                    param.Name = tmpLanguage.Name;
                    param.Description = tmpLanguage.Description;
                    param.GuidTemplateContainer = tmpLanguage.GuidTemplateContainer;                    

                    param.SetParameterInfo(new ATVisualParameterInfo("m_language", ResX.Ids_TemplateLanguageLabel, true));
                    param.SetParameterInfo(new ATVisualParameterInfo("Name", ResX.Ids_LanguageTemplateName, true));
                    param.SetParameterInfo(new ATVisualParameterInfo("Description", ResX.Ids_LanguageTemplateDescription, false));

                    //CHeck for empty template -> set default values
                    Base.Template.InitTemplateBase(a_objectID, "Language", param);

                    // Attached last, after the loaded values and the defaults from
                    // InitTemplateBase are in place.
                    param.AddChangeListener();

                    return param;
                }

                return null;
            }
            catch (ATException ex)
            {
                // Failures are returned as an error parameter object in place of the dialog, not
                // thrown.
                return new ATVisualParamObjectError(ex.Message);
            }
        }

        public override ATVisualActionInfo GetActionInfo(String a_objectID, String a_objectType, Object a_objectInfo)
        {
            ATVisualActionInfo actionInfo = new ATVisualActionInfo(this.ActionID, DisplayName);
            actionInfo.AddProperty("Hidden", true);

            return actionInfo;
        }

        /// <summary>
        /// Save the dialog entries in the template
        /// </summary>
        /// <param name="a_param"></param>
        /// <returns></returns>
        public override IATVisualActionResult Execute(String a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            try
            {
                IATUserLanguageManager languageManager = null;
                CFGTemplateLanguage param = (CFGTemplateLanguage) a_param;

                if ((languageManager = Base.User.UserLanguageManager) != null)
                {
                    // Unlike the other property actions there is no change check, so the template
                    // is rebuilt and saved on every Execute.
                    ATLanguageTemplate tmpLanguage = new ATLanguageTemplate(param.Name, param.Description, param.Language);
                    // The container guid is carried over from the dialog, where GetParameter
                    // stored the loaded template's value.
                    tmpLanguage.GuidTemplateContainer = param.GuidTemplateContainer;

                    languageManager.SaveLanguageTemplate(new ATGuid(a_objectID), tmpLanguage);
                }

                // Runs even when the language manager is missing, so the group is recorded without
                // a template save.
                Base.Template.UpdateConfigGroup(a_objectID, "Language", param);

                return new ATVisualActionResultOk();
            }
            catch (ATSecurityException ex)
            {
                // Security errors return their formatted message unlogged; other ATException
                // errors are logged first.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (ATException ex)
            {
                LogConfig.Generic.LOG_ERROR("ActionTemplatePropertyLanguage.Execute", ex);
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }
        }
    }
}

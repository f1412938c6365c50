/*
 * Hidden container action through which the client views and edits the global stats settings: data
 * protection level, automatic deletion period and time, recording switch, and web portal switch
 * and URL. GetParameter builds a CFGStatsGeneralSettings with localized choice lists and defaults.
 * It replaces those defaults with stored values when a settings manager exists, makes every field
 * editable or read-only by role, and starts change tracking. Execute takes that object back and,
 * only if it reports changes, copies its values onto the stored settings and saves them. Failures
 * become error results for the client instead of propagating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Stats;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Stats
{
    [ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.Properties | ATVisualActionTypes.Group,
                                 ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Normal,
                                 IsContainerAction = true)]
    internal class ActionStatsGeneralSettings : ATVisualAction
    {
        #region Constructors

        internal ActionStatsGeneralSettings()
        {
        }

        #endregion

        #region IATVisualAction
        public override string ActionID
        {
            get
            {
                return "Stats.GeneralSettings.Container.ActionIdSettings";
            }
        }

        public override string DisplayName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns Ok carrying the same param object, or an error result built from the exception
        /// text. If the param is not a CFGStatsGeneralSettings, reports no change, or no settings
        /// manager exists, nothing is saved and Ok still carries the param, which may be null.
        /// </summary>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            CFGStatsGeneralSettings param = a_param as CFGStatsGeneralSettings;

            try
            {
                if (param != null && param.HasChanged())
                {
                    IGeneralSettingsManager gm;
                    if ((gm = CALBEREL.Atlas.Config.Base.Stats.GeneralSettingsManager) != null)
                    {
                        GeneralSettings settings = gm.GetSettings();
                        // The level travels as an int and is mapped to the enum by parsing its
                        // decimal string, so a number with no named member still parses into an
                        // unnamed enum value instead of failing.
                        settings.DataProtectionLevel = (EnumStatsDataProtectionLevel)Enum.Parse(typeof(EnumStatsDataProtectionLevel), param.DataProtectionLevel.ToString());
                        settings.DeleteAfterDays = param.DeleteAfterDays;
                        settings.DeleteTime = param.DeleteTime;
                        settings.RecordingActivated = param.RecordingActivated;
                        settings.WebPortalActivated = param.WebPortalActivated;
                        settings.WebPortalUrl = param.WebPortalUrl;
                        // Settings are fetched, edited and written back as a whole, so any stored
                        // fields this action does not touch keep their values.
                        gm.SetSettings(settings);

                        // The URL is copied back from the settings object after saving, so if
                        // SetSettings alters it, the client receives the altered value.
                        param.WebPortalUrl = settings.WebPortalUrl;
                    }
                }
            }
            catch (ATSecurityException ex)
            {
                // Bei Fehlern, welche bei der Ausführung entstehen, wird eine Fehlermeldung produziert, welche an die
                // Visualisierung gesendet wird. Damit erhält der Operator am Client direkt eine Rückmeldung.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.GetExceptionMessage()));
            }
            catch (Exception ex)
            {
                // Other exceptions are reported with their plain Message rather than through
                // GetExceptionMessage.
                return new ATVisualActionResultError(new ATVisualParamObjectError(ex.Message));
            }

            return new ATVisualActionResultOk(param);
        }

        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo visualActionInfo = new ATVisualActionInfo(this.ActionID, this.DisplayName);

            visualActionInfo.AddProperty("Hidden", true);
            return visualActionInfo;
        }

        /// <summary>
        /// Each choice list pairs every enum value, as an int, with a ResX string found by
        /// reflection (case ignored) under a fixed prefix plus the member name. For example, member
        /// Days1825 takes its label from Ids_ActionStatsGeneralSettings_DeleteAfterDays_Days1825.
        /// Every enum member therefore needs a matching public static ResX property. The deletion
        /// list gets one extra entry, -1, with the manual label. Days1825, 03:00 and the analytics
        /// URL default are what the client sees when no settings manager is available.
        /// </summary>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            //Stats :: Global Settings
            CFGStatsGeneralSettings param = new CFGStatsGeneralSettings(
                        new List<DictionaryEntry>(
                            Enum.GetValues(typeof(EnumStatsDataProtectionLevel))
                                .Cast<Int32>()
                                .Select(i => new DictionaryEntry(i, typeof(ResX).GetProperty("Ids_ActionStatsGeneralSettings_DataProtectionLevel_" + Enum.GetName(typeof(EnumStatsDataProtectionLevel), i), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase).GetValue(null)))
                                .ToArray()),
                        (int)EnumStatsDeleteAfterDays.Days1825,
                        new List<DictionaryEntry>(Enum.GetValues(typeof(EnumStatsDeleteAfterDays))
                                                      .Cast<Int32>()
                                                      .Select(i => new DictionaryEntry(i, typeof(ResX).GetProperty("Ids_ActionStatsGeneralSettings_DeleteAfterDays_" + Enum.GetName(typeof(EnumStatsDeleteAfterDays), i), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.IgnoreCase).GetValue(null)))
                                                      .ToArray()
                                                      .Append(new DictionaryEntry(-1, ResX.Ids_ActionStatsGeneralSettings_DeleteAfterDays_Manual))),
                        "03:00",
                        ATGeneralSettingsManager.UrlAnalyticsDefault);
            // Stored values overwrite the defaults only when the settings manager exists;
            // otherwise the constructor defaults stay.
            IGeneralSettingsManager gm;
            if ((gm = CALBEREL.Atlas.Config.Base.Stats.GeneralSettingsManager) != null)
            {
                GeneralSettings settings = gm.GetSettings();
                param.DataProtectionLevel = (int)settings.DataProtectionLevel;
                param.DeleteAfterDays = settings.DeleteAfterDays;
                param.DeleteTime = settings.DeleteTime;
                param.RecordingActivated = settings.RecordingActivated;
                param.WebPortalActivated = settings.WebPortalActivated;
                param.WebPortalUrl = settings.WebPortalUrl;
            }

            //Prüfen ob dieser Nutzer das erweiterte Recht zu Sichtbarkeiten hat, falls nicht, dann sind die Felder nicht editierbar.
            Boolean hasRoleDataProtectionOfficer = CALBEREL.Atlas.Config.Base.Administrator.HasRoleDataProtectionOfficer;
            // Both role flags are read once, and the same rule, editable for either role and
            // read-only otherwise, is applied to all six fields below.
            Boolean hasRoleSuperadmin = CALBEREL.Atlas.Config.Base.Administrator.HasRoleSuperadmin;
            param.SetParameterInfo(new ATVisualParameterInfo("DataProtectionLevel", ResX.Ids_ActionStatsGeneralSettings_DataProtectionLevel, true, String.Empty)
            {
                VisualInfo = (hasRoleSuperadmin || hasRoleDataProtectionOfficer) ? ATVisualServices.EnVisualInfo.PropertyEditable : ATVisualServices.EnVisualInfo.Read
            });
            param.SetParameterInfo(new ATVisualParameterInfo("DeleteAfterDays", ResX.Ids_ActionStatsGeneralSettings_DeleteAfterDays, true, String.Empty)
            {
                VisualInfo = (hasRoleSuperadmin || hasRoleDataProtectionOfficer) ? ATVisualServices.EnVisualInfo.PropertyEditable : ATVisualServices.EnVisualInfo.Read
            });
            param.SetParameterInfo(new ATVisualParameterInfo("DeleteTime", ResX.Ids_ActionStatsGeneralSettings_DeleteTime, true, String.Empty)
            {
                VisualInfo = (hasRoleSuperadmin || hasRoleDataProtectionOfficer) ? ATVisualServices.EnVisualInfo.PropertyEditable : ATVisualServices.EnVisualInfo.Read
            });
            param.SetParameterInfo(new ATVisualParameterInfo("RecordingActivated", ResX.Ids_ActionStatsGeneralSettings_RecordingActivated, true, String.Empty)
            {
                VisualInfo = (hasRoleSuperadmin || hasRoleDataProtectionOfficer) ? ATVisualServices.EnVisualInfo.PropertyEditable : ATVisualServices.EnVisualInfo.Read
            });
            param.SetParameterInfo(new ATVisualParameterInfo("WebPortalActivated", ResX.Ids_ActionStatsGeneralSettings_WebPortalActivated, true, String.Empty)
            {
                VisualInfo = (hasRoleSuperadmin || hasRoleDataProtectionOfficer) ? ATVisualServices.EnVisualInfo.PropertyEditable : ATVisualServices.EnVisualInfo.Read
            });
            // The URL field passes false as the third argument, while the five other settings
            // fields pass true.
            param.SetParameterInfo(new ATVisualParameterInfo("WebPortalUrl", ResX.Ids_ActionStatsGeneralSettings_WebPortalUrl, false, String.Empty)
            {
                VisualInfo = (hasRoleSuperadmin || hasRoleDataProtectionOfficer) ? ATVisualServices.EnVisualInfo.PropertyEditable : ATVisualServices.EnVisualInfo.Read
            });
            // Listening starts only after values and parameter infos are set, and Execute saves
            // only when HasChanged reports true.
            param.AddChangeListener();
            return param;
        }
        #endregion
    }
}

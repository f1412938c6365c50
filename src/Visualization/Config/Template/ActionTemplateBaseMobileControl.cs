/*
 * Holds the shared logic for template actions that edit mobile-control settings. GetParameter
 * loads an ATTSettingsMXP object, or a blank one for the templates root node. It copies that
 * object into a CFGTemplateMobileControl with InitParamFromMobileControlSettings, which also
 * attaches display metadata, and returns it for editing. Derived actions use
 * InitMobileControlSettingsFromParam to copy edits back, rebuilding the flag enums from the
 * parameter's booleans. ClientLanguages supplies the language choices that are passed to the
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.User.Language;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
   abstract class ActionTemplateBaseMobileControl : ATVisualAction
   {
      internal ActionTemplateBaseMobileControl()
      {
      }

      /// <summary>
      /// Builds the language choices from an entry keyed by the empty string, plus, when the user
      /// language manager returns a non-empty set, only that set's DE and EN keys (compared in
      /// upper case), ordered by display text. Example: a supported set {de, en, fr} yields the
      /// empty key, de and en; with no manager or no languages, the result holds only the empty-key
      /// entry.
      /// </summary>
      private Dictionary<string, string> ClientLanguages
      {
         get
         {
            IATUserLanguageManager ulm = null;
            // The empty-string key is appended to whatever the manager supplies and always passes
            // the filter below.
            KeyValuePair<string, string>[] specific = { new KeyValuePair<string, string>(string.Empty, ResX.Ids_TemplateMobileControlClientLanguage_Auto) };

            // If user language manager available
            if ((ulm = Base.User.UserLanguageManager) != null)
            {
               Dictionary<string, string> supportedLanguages = null;

               // Supported languages from user language manager
               if (((supportedLanguages = ulm.GetSupportedLanguages()) != null) && (supportedLanguages.Count > 0))
               {
                  // ... returned the sorted supported sub-dictionary of available languages ...
                  return supportedLanguages.Concat(specific)
                                           .Where(k => k.Key.ToUpper().Equals(string.Empty) || k.Key.ToUpper().Equals("DE") || k.Key.ToUpper().Equals("EN"))
                                           .OrderBy(k => k.Value)
                                           .ToDictionary(k => k.Key, v => v.Value);
               }
            }

            // ...  returned the specific individual assigned sub-dictionary
            return new Dictionary<string, string>(specific.ToDictionary(k => k.Key, v => v.Value));
         }
      }


      /// <summary>
      /// Any exception raised while building the parameter, for example a null a_objectID failing
      /// at the Equals call, is returned as an ATVisualParamObjectError that carries the message
      /// instead of being thrown.
      /// </summary>
      public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
      {
         try
         {
            // The language list is rebuilt on every call.
            CFGTemplateMobileControl param = new CFGTemplateMobileControl(this.ClientLanguages, Base.Web.UCWebSmartphoneURLExample);
            ATTSettingsMXP settings = null;
            // The root node ID gives default values from a settings object with an empty GUID; any
            // other ID is turned into an ATGuid and queried from the user settings manager.
            if (a_objectID.Equals(CFGDefines.Templates.NodeID))
            {
               settings = new ATTSettingsMXP(ATGuid.EmptyGuid());
            }
            else
            {
               settings = Settings.ATUserSettingsManager.Instance.Query<ATTSettingsMXP>(new ATGuid(a_objectID));
            }

            InitParamFromMobileControlSettings(param, settings);

            // Only real settings objects get a change listener; the root-node defaults get none.
            if(! a_objectID.Equals(CFGDefines.Templates.NodeID))
            {
               param.AddChangeListener();
            }

            return param;
         }
         catch (Exception e)
         {
            return new ATVisualParamObjectError(e.Message);
         }
      }

      /// <summary>
      /// PopupMode and JournalSync are first reset to None and then rebuilt only from the checked
      /// booleans, so any other bits on the target are discarded. Guid is not copied, so the target
      /// keeps its own identity.
      /// </summary>
      protected void InitMobileControlSettingsFromParam(CFGTemplateMobileControl param, ATTSettingsMXP settings)
      {
         settings.ClientLanguage = param.ClientLanguage;
         settings.Description = param.Description;
         settings.GuidTemplateContainer = param.GuidTemplateContainer;
         settings.JournalSync = ATTMXPJournalSync.None;
         settings.KeepAliveUMTS = param.KeepAliveUMTS;
         settings.KeepAliveWLAN = param.KeepAliveWLAN;
         settings.Name = param.Name;
         settings.PopupDelay = param.PopupDelay;
         settings.PopupMode = ATTMXPPopupMode.None;
         settings.UCWebSmartphoneURL = param.UCWebSmartphoneURL;

         // Example: with external and mobile checked, PopupMode ends up as AllExternal | Mobile.
         if (param.PopupModeExternal)
         {
            settings.PopupMode |= ATTMXPPopupMode.AllExternal;
         }
         if (param.PopupModeInternal)
         {
            settings.PopupMode |= ATTMXPPopupMode.AllInternal;
         }
         if (param.PopupModeMobile)
         {
            settings.PopupMode |= ATTMXPPopupMode.Mobile;
         }
         // UpSync is the only journal bit written; when SyncJournal is false the value stays None.
         if (param.SyncJournal)
         {
            settings.JournalSync |= ATTMXPJournalSync.UpSync;
         }
      }

      protected void InitParamFromMobileControlSettings(CFGTemplateMobileControl param, ATTSettingsMXP settings)
      {
         param.ClientLanguage = settings.ClientLanguage;
         param.Description = settings.Description;
         param.Guid = settings.Guid;
         param.GuidTemplateContainer = settings.GuidTemplateContainer;
         param.KeepAliveUMTS = settings.KeepAliveUMTS;
         param.KeepAliveWLAN = settings.KeepAliveWLAN;
         param.Name = settings.Name;
         param.PopupDelay = settings.PopupDelay;
         param.UCWebSmartphoneURL = settings.UCWebSmartphoneURL;
         // A side reads as checked only when both its Allow bit and its Popup bit are set;
         // AllowExternal alone reads as unchecked.
         param.PopupModeExternal = ((settings.PopupMode & ATTMXPPopupMode.AllowExternal) == ATTMXPPopupMode.AllowExternal) && ((settings.PopupMode & ATTMXPPopupMode.PopupExternal) == ATTMXPPopupMode.PopupExternal);
         param.PopupModeInternal = ((settings.PopupMode & ATTMXPPopupMode.AllowInternal) == ATTMXPPopupMode.AllowInternal) && ((settings.PopupMode & ATTMXPPopupMode.PopupInternal) == ATTMXPPopupMode.PopupInternal);
         param.PopupModeMobile = ((settings.PopupMode & ATTMXPPopupMode.Mobile) == ATTMXPPopupMode.Mobile);
         param.SyncJournal = ((settings.JournalSync & ATTMXPJournalSync.UpSync) == ATTMXPJournalSync.UpSync);

         // Fills the common template fields from the settings GUID under the group key
         // "MobileControl", the same helper that the Federation action calls with its own key.
         Base.Template.InitTemplateBase(settings.Guid, "MobileControl", param);

         // Registers a label resource for each field; the third argument is true for every field
         // except Description and UCWebSmartphoneURL.
         param.SetParameterInfo(new ATVisualParameterInfo("ClientLanguage", ResX.Ids_TemplateMobileControlClientLanguage, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("Description", ResX.Ids_Description, false, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("KeepAliveUMTS", ResX.Ids_TemplateMobileControlKeepAliveUMTS, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("KeepAliveWLAN", ResX.Ids_TemplateMobileControlKeepAliveWLAN, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("Name", ResX.Ids_Name, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("PopupDelay", ResX.Ids_TemplateMobileControlPopupDelay, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("PopupModeExternal", ResX.Ids_TemplateMobileControlPopupModeExternal, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("PopupModeInternal", ResX.Ids_TemplateMobileControlPopupModeInternal, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("PopupModeMobile", ResX.Ids_TemplateMobileControlPopupModeMobile, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("SyncJournal", ResX.Ids_TemplateMobileControlSyncJournal, true, ""));
         param.SetParameterInfo(new ATVisualParameterInfo("UCWebSmartphoneURL", ResX.Ids_UCWebSmartphoneURL, false, ""));
      }
   }
}

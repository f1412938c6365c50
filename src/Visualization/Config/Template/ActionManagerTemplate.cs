/*
 * Builds one shared list of the visual actions offered for templates. The private constructor
 * passes the admin flag to the base and then registers three groups of actions: template property
 * actions, UMS actions fetched from the UMS template service by action ID, and the container
 * delete and duplicate actions. Callers reach the list only through Instance.
 */
using CALBEREL.Atlas.Visualization.Config.Template;
using Microsoft.Practices.Unity;
using Base = CALBEREL.Atlas.Config.Base;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
   internal sealed class ActionManagerTemplate : ATVisualActionManager
   {
      /// <summary>
      /// Created once, when the type is initialized; because the constructor is private, every
      /// caller shares this one action list.
      /// </summary>
      public static readonly ActionManagerTemplate Instance = new ActionManagerTemplate();

      //------------------------------------------------------------------------
      private ActionManagerTemplate()
         : base(Base.Administrator.IsAdmin)
      {
         // Registration runs inside the constructor, so the list is already filled by the time
         // Instance can be read.
         CollectClientActions();
      }

      //------------------------------------------------------------------------
      private void CollectClientActions()
      {
         // Called before any AddNewAction call, so registration starts from a cleared action list.
         RemoveAllActions();

         // Property actions
         AddNewAction(new ActionTemplatePropertyClient());
         AddNewAction(new ActionTemplatePropertyContactList());
         AddNewAction(new ActionTemplatePropertyInstantMessaging());
         AddNewAction(new ActionTemplatePropertyLanguage());
         AddNewAction(new ActionTemplatePropertyMobileControl());
         AddNewAction(new ActionTemplatePropertyPasswordComplexity());
         AddNewAction(new ActionTemplatePropertyPresence());
         AddNewAction(new ActionTemplatePropertyTelephony());
         AddNewAction(new ActionTemplatePropertyFederation());

         // UMS Actions
         AddNewAction(Template.UMSTemplateService.GetAction("Template.ActionIdProperty.Announcement"));
         // These actions are not constructed here; each one is looked up by an ID string that
         // follows the same "Template.ActionIdProperty." pattern as the Federation action's
         // ActionID.
         AddNewAction(Template.UMSTemplateService.GetAction("Template.ActionIdProperty.Collaboration"));
         AddNewAction(Template.UMSTemplateService.GetAction("Template.ActionIdProperty.Fax"));
         AddNewAction(Template.UMSTemplateService.GetAction("Template.ActionIdProperty.Sms"));
         AddNewAction(Template.UMSTemplateService.GetAction("Template.ActionIdProperty.VoiceMail"));

         // Container actions
         AddNewAction(new ActionTemplateDelete());
         AddNewAction(new ActionTemplateDuplicate());
      }

      //------------------------------------------------------------------------
      public override string Name
      {
         // Name returns the same string as the static ObjectName, so code without an instance can
         // use the static property to match this manager.
         get { return ObjectName; }
      }

      public override string ModuleId
      {
         get { return "ConfigModule"; }
      }

      public static string ObjectName
      {
         get { return "ActionManager.Template"; }
      }
   }
}

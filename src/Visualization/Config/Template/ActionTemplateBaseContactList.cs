/*
 * Supplies the shared parameter handling for contact list template actions. GetParameter asks the
 * template manager for the allowed relationship types and modes, builds a CFGTemplateContactList
 * from them, and loads a new or an existing template through GetTemplate. It then copies the
 * template into the parameter with InitParamFromSettings, adds parameter info for each field and
 * attaches a change listener only for existing templates. InitSettingsFromParam performs the
 * reverse copy, turning the enum names in the parameter back into ATUserRelationshipType values.
 */
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.ATUtility;
using CALBEREL.Atlas.ContactList;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Template;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    internal abstract class ActionTemplateBaseContactList : ATVisualAction
    {
        /// <summary>
        /// only Visualization class can create the Action objects *
        /// </summary>
        internal ActionTemplateBaseContactList()
            :
            base()
        {
        }

        public override IATVisualParamObject GetParameter(String a_containerID, string a_objectID)
        {
            try
            {
                bool isNewTemplate = false;

                List<ATUserRelationshipType> allowedForExternalRelationshipTypes = null;
                List<ATUserRelationshipType> allowedDefaultUserRelationshipTypes = null;
                List<ATUserRelationshipMode> allowedDefaultUserRelationshipModes = null;

                // Both lists start as null and are filled through ref parameters, so they must be
                // requested before the CFGTemplateContactList constructor uses them.
                Base.ContactList.CLTemplateManager.TemplateGetAllowedRelationships
                    (ref allowedForExternalRelationshipTypes, ref allowedDefaultUserRelationshipTypes);
                Base.ContactList.CLTemplateManager.TemplateGetAllowedRelationshipModes
                    (ref allowedDefaultUserRelationshipModes);

                // The constructor receives converted lists in this order: default user types, the
                // external types twice, then the modes.
                CFGTemplateContactList param = new CFGTemplateContactList
                    (
                    Base.User.GetUserRelationshipTypes(allowedDefaultUserRelationshipTypes),
                    Base.User.GetUserRelationshipTypes(allowedForExternalRelationshipTypes),
                    Base.User.GetUserRelationshipTypes(allowedForExternalRelationshipTypes),
                    Base.User.GetUserRelationsshipModes(allowedDefaultUserRelationshipModes)
                    );

                // A null template leaves the parameter with only the lists from the constructor,
                // and the parameter infos below are still set.
                ATCLContactListTemplateSerial contactListTemplate = GetTemplate(a_objectID, out isNewTemplate);

                if (contactListTemplate != null)
                {
                    InitParamFromSettings(param, contactListTemplate);
                    // This runs after InitParamFromSettings, with the template's Guid and the
                    // literal "ContactList".
                    Base.Template.InitTemplateBase(contactListTemplate.Guid, "ContactList", param);
                }

                // Set parameter info
                param.SetParameterInfo(new ATVisualParameterInfo("AllowDefaultRelationship", ResX.Ids_TemplateContactListAllowDefaultRelationship, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("AllowExternalGlobalAssistant", ResX.Ids_TemplateContactListAllowExternalGlobalAssistant, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("AllowMyGlobalAssistant", ResX.Ids_TemplateContactListAllowMyGlobalAssistant, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("DefaultRelationshipForExternal", ResX.Ids_TemplateContactListDefaultRelationshipForExternal, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("DefaultRelationshipForOtherBranches", ResX.Ids_TemplateContactListDefaultRelationshipForOtherBranches, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("DefaultRelationshipForOwnBranch", ResX.Ids_TemplateContactListDefaultRelationshipForOwnBranch, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("DefaultRelationshipMode", ResX.Ids_TemplateContactListDefaultRelationshipMode, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("Description", ResX.Ids_Description, false, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("MonitorNumbersAfterPickup", ResX.Ids_TemplateContactListMonitorNumbersAfterPickup, true, String.Empty));
                param.SetParameterInfo(new ATVisualParameterInfo("Name", ResX.Ids_Name, true, String.Empty));

                // A new template gets no change listener, so its values are not compared against a
                // loaded baseline.
                if (!isNewTemplate)
                {
                    //We have to wait with AddChangeListener until UserRelationshipType and
                    //UserRelationsshipMode are added to the CFGTemplateContactList 
                    //If not, Changelistener for UserRelationshipType and UserRelationsshipMode will not work
                    param.AddChangeListener();
                }

                return param;
            }
            catch (Exception ex)
            {
                // Any exception, including one from GetTemplate or the template manager, is
                // returned as an error parameter instead of being thrown.
                return new ATVisualParamObjectError(ex.Message);
            }
        }

        protected ATCLContactListTemplateSerial GetTemplate(string objectID, out bool isNewTemplate)
        {
            isNewTemplate = false;

            IATCLTemplateManager tM = Base.ContactList.CLTemplateManager;

            ATCLContactListTemplateSerial contactListTemplate = null ;
            // With no template manager, the method returns null and leaves isNewTemplate false.
            if (tM != null)
            {
                //Check for existing template
                if (objectID.Equals(ATGuid.EmptyGuid().ToString()))
                {
                    // A new template is recognised only when objectID exactly equals the string of
                    // ATGuid.EmptyGuid(), because string.Equals compares ordinally and
                    // case-sensitively. Any other form of an empty GUID takes the query path. A
                    // null objectID throws here.
                    isNewTemplate = true;
                    contactListTemplate = tM.TemplateNew();
                }
                else
                {
                    List<ATCLContactListTemplateSerial> templates = tM.TemplateQuery(ATTemplateQueryParam.TemplateIdent, objectID);

                    if ((templates != null) && (templates.Count > 0))
                    {
                        // With several matches the first one is taken; an empty or null result
                        // leaves contactListTemplate null.
                        contactListTemplate = templates[0];
                    }
                }
            }

            return contactListTemplate;
        }

        protected void InitParamFromSettings(CFGTemplateContactList param, ATCLContactListTemplateSerial settings)
        {
            param.AllowDefaultRelationship = settings.AllowDefaultRelationship;
            // These three flags are always set to false, whatever the template holds, and
            // InitSettingsFromParam does not write them back.
            param.AllowExternalGlobalAssistant = false;
            param.AllowMyGlobalAssistant = false;
            param.MonitorNumbersAfterPickup = false;
            // Enum.GetName turns each stored enum value into its name for the dialog. It returns
            // null for a value the enum does not define.
            param.DefaultRelationshipForExternal = Enum.GetName(typeof(ATUserRelationshipType), settings.DefaultRelationshipForExternal);
            param.DefaultRelationshipForOtherBranches = Enum.GetName(typeof(ATUserRelationshipType), settings.DefaultRelationshipForOtherBranches);
            param.DefaultRelationshipForOwnBranch = Enum.GetName(typeof(ATUserRelationshipType), settings.DefaultRelationshipForOwnBranch);
            param.DefaultRelationshipMode = settings.DefaultRelationshipMode;
            param.Description = settings.Description;
            param.Guid = settings.Guid;
            param.GuidTemplateContainer = settings.GuidTemplateContainer;
            param.Name = settings.Name;
        }

        protected void InitSettingsFromParam(CFGTemplateContactList param, ATCLContactListTemplateSerial settings)
        {
            settings.AllowDefaultRelationship = param.AllowDefaultRelationship;
            // Enum.Parse with ignoreCase true accepts the names that InitParamFromSettings wrote,
            // in any casing. It throws for a null or unknown name, so all three fields must hold
            // valid enum names before this call.
            settings.DefaultRelationshipForExternal = (ATUserRelationshipType)Enum.Parse(typeof(ATUserRelationshipType), param.DefaultRelationshipForExternal, true);
            settings.DefaultRelationshipForOtherBranches = (ATUserRelationshipType)Enum.Parse(typeof(ATUserRelationshipType), param.DefaultRelationshipForOtherBranches, true);
            settings.DefaultRelationshipForOwnBranch = (ATUserRelationshipType)Enum.Parse(typeof(ATUserRelationshipType), param.DefaultRelationshipForOwnBranch, true);
            settings.DefaultRelationshipMode = param.DefaultRelationshipMode;
            settings.Description = param.Description;
            // Guid is not copied back, so the template keeps its own identity; only the container
            // GUID, name, description and relationship settings change.
            settings.GuidTemplateContainer = param.GuidTemplateContainer;
            settings.Name = param.Name;
        }
    }
}

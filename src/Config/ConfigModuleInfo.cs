/*
 * Registers the configuration module with the loader: it reports the module id, a localized name
 * and setup id 4, and maps object names to singleton action managers and services.
 * GetObjectInternal answers only while the module is RUNNING; names it does not list fall through
 * to telephony services and then to the UMS resource service. InitInternal runs a version step
 * when upgrading from an older setup id, StartInternal registers the ResourceExplorer contract and
 * subscribes to ATVisualActionManager's static logging events, and StopInternal removes those
 * subscriptions. The two handlers decide which ConfigModule actions are logged and fill in object
 * names, description and the superadmin flag for each log entry.
 */
using System;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Connector;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;
using CALBEREL.Atlas.Visualization.Config.Log;
using LogConfig = CALBEREL.Atlas.Visualization.Config.Log;

using Configuration = CALBEREL.Atlas.Visualization.Config;
using System.Resources;

using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Visualization.Config.Stats;
using CALBEREL.Atlas.Visualization.Config.Teams;
using CALBEREL.Atlas.Visualization.Config.Template;
using CALBEREL.Atlas.Visualization.Config.User;
using Microsoft.Practices.Unity;
using CALBEREL.Atlas.Telephony.Config;
using System.Runtime.Remoting.Contexts;
using CALBEREL.Atlas.Visualization.Config.Server;
using CALBEREL.Atlas.Visualization.Config.Administrator;
using CALBEREL.Atlas.Visualization.Config.Graph;
using CALBEREL.Atlas.Visualization.Config.License;
using CALBEREL.Atlas.Visualization.Config.Federation;

namespace CALBEREL.Atlas.Config
{
    /// <summary>
    /// ConfigModule's module info is derived from ATModuleInfo.
    /// It provides the module's objects to the loader.
    /// </summary>
    public class ConfigModuleInfo : ATModuleInfo
    {

        #region ATModuleInfo Memebers

        public ConfigModuleInfo() { }

		public override string ModuleId
		{
			// The same id string is tested in both logging handlers, so a change here must be made
			// there too.
			get { return "ConfigModule"; }
		}

        public override string ModuleName
        {
            get { return CALBEREL.Atlas.Config.Base.ResX.Ids_ModuleName; }
        }

        public override int SetupIdCurrent
        {
            // Compared with SetupIdOld in InitInternal and with 3 in
            // UpdateCheckConfigurationAssistent.
            get { return 4; }
        }

        protected override object GetObjectInternal(string a_objectname)
        {
            // In any other state every name, including those handled in the default branch, gets
            // null.
            if (this.State != ATModuleState.RUNNING)
            {
                return null;
            }
            // A switch on a string compares exactly and case-sensitively, so a name must match a
            // case label character for character.
            switch (a_objectname)
            {
                case "CFGDefines.ResourceExplorer":
                    return ResourceExplorer.Instance;
                case "ActionManager.Administrator":
					return ActionManagerAdministrator.Instance;
				case "ActionManager.AdministratorLog":
					return Configuration.Administrator.ActionManagerAdministratorLog.Instance;
				case "ActionManager.Administrator.Container":
                    return ActionManagerAdministratorContainer.Instance;
				case "ActionManager.AtlasServer":
					return ActionManagerAtlasServer.Instance;
                case "ActionManager.ConfigGroup":
                    return Configuration.ConfigGroup.ActionManagerConfigGroup.Instance;
				case "ActionManager.Connector":
					return ActionManagerConnector.Instance;
				case "ActionManager.ConnectorContainer":
					return ActionManagerConnectorContainer.Instance;
			
				case "ActionManager.Container":
					return ActionManagerContainer.Instance;
				
				case "ActionManager.ExtendedSearch":
					return ActionManagerExtendedSearch.Instance;
				case "ActionManager.Generic":
					return ActionManagerGeneralActions.Instance;
				case "ActionManager.GraphApp":
					return ActionManagerGraphApp.Instance;
				case "ActionManager.GraphApp.Container":
					return ActionManagerGraphAppContainer.Instance;
				case "ActionManager.GraphSettings.Container":
					return ActionManagerGraphSettingsContainer.Instance;
				case "ActionManager.License":
					return ActionManagerLicense.Instance;
                case "ActionManager.Log":
                    return ActionManagerLog.Instance;
                case "ActionManager.LogModule":
                    return ActionManagerLogModule.Instance;
                case "ActionManager.PasswordComplexity":
					return ActionManagerPasswordComplexity.Instance;
				case "ActionManager.StatsData":
					return ActionManagerStatsData.Instance;
				case "ActionManager.StatsData.Container":
					return ActionManagerStatsDataContainer.Instance;
				case "ActionManager.StatsGeneralSettings.Container":
					return ActionManagerStatsGeneralSettingsContainer.Instance;
				case "ActionManager.StatsGroup":
					return ActionManagerStatsGroup.Instance;
				case "ActionManager.StatsGroup.Container":
					return ActionManagerStatsGroupContainer.Instance;
				case "ActionManager.StatsLicense":
					return ActionManagerStatsLicense.Instance;
				case "ActionManager.TeamsGroup":
					return ActionManagerTeamsGroup.Instance;
				case "ActionManager.TeamsGroup.Container":
					return ActionManagerTeamsGroupContainer.Instance;
				case "ActionManager.Template":
					return ActionManagerTemplate.Instance;
				case "ActionManager.User":
					return ActionManagerUser.Instance;

                case "ActionManager.RecourceEnumeration":
                    return Configuration.ActionManagerResourceEnumeration.Instance;
                case "ActionManager.Federation":
                    return ActionManagerFederation.Instance;

                // Telephony services are asked first; only when they return null is the UMS
                // resource service asked, so a name known to both resolves to the telephony
                // object.
                default:
					object li_ret = null;
					if ((li_ret = ConfigVisTelephonyServices.GetObject(a_objectname)) != null)
						return li_ret;
                    return UMSResourceService.GetObject(a_objectname);
            }
        }

        protected override ATModuleInitResult InitInternal()
        {
			// Runs only on an upgrade with a nonzero old id: old 3 and current 4 runs the step,
			// old 4 or old 0 skips it.
			if (SetupIdOld.Equals(0) == false && SetupIdOld < SetupIdCurrent)
			{
				UpdateCheckConfigurationAssistent();
			}
            // The base initialisation runs in every case, after any version step.
            return base.InitInternal();
        }

        protected override void StartInternal()
        {
            // The base start runs before the registrations and event subscriptions below.
            base.StartInternal();

			// The same ResourceExplorer singleton is registered for both server and client object
			// configurations under ICFGResourceExplorerContract.
			ATObjectFactory.Instance.ServerObjectConfiguration.RegisterInstance<ICFGResourceExplorerContract>(ResourceExplorer.Instance);
            ATObjectFactory.Instance.ClientObjectConfiguration.RegisterInstance<ICFGResourceExplorerContract>(ResourceExplorer.Instance);


			if (ATInstallation.HasFeature(ATInstallationFeatures.UMS))
			{
				// The local is not read again; the line only accesses
				// EventManagerVoicemail.Instance, and only when the UMS feature is installed.
				EventManagerVoicemail li_evtVoicemail = EventManagerVoicemail.Instance;
			}

			// These are static events, so the subscriptions outlive this instance until
			// StopInternal removes them.
			ATVisualActionManager.LoggingEnabled += new ATVisualActionManager.EventHandlerLoggingEnabled(this.ATVisualActionManager_LoggingEnabled);
            ATVisualActionManager.PrepareLogging += new ATVisualActionManager.EventHandlerPrepareLogging(this.ATVisualActionManager_PrepareLogging);
        }

		protected override void StopInternal()
		{
			// Removing with a new delegate works because delegates compare equal when target and
			// method match.
			ATVisualActionManager.LoggingEnabled -= new ATVisualActionManager.EventHandlerLoggingEnabled(this.ATVisualActionManager_LoggingEnabled);
			ATVisualActionManager.PrepareLogging -= new ATVisualActionManager.EventHandlerPrepareLogging(this.ATVisualActionManager_PrepareLogging);

			base.StopInternal();
		}

        /// <summary> Prüfung der Versionen, ob der Config-Assitant beim Start angestoßen wird oder nicht.</summary>
        private void UpdateCheckConfigurationAssistent()
        {
			// With SetupIdCurrent at 4 this condition always holds.
			if (SetupIdCurrent >= 3)
            {
				// The flag is set to 1 only when it reads 0; any other stored value is left as is.
				if (ATDataServices.GetVersion("ConfigModule.ServerConfigAssistentStarted").Equals(0) == true)
				{
					ATDataServices.SetVersion("ConfigModule.ServerConfigAssistentStarted", 1);
				}
            }            
        }

        private void ATVisualActionManager_LoggingEnabled(string moduleID, string actionManagerName, string actionID, IATVisualParamObject param, ref bool loggingEnabled)
        {
            // For other modules the caller's loggingEnabled value is left unchanged; a null
            // moduleID would throw here.
            if (moduleID.Equals("ConfigModule") == true)
            {
				if (actionID == "User.ActionDelete")
				{
					// User.ActionDelete is logged only when called without a parameter; with one
					// it is not logged.
					loggingEnabled = param == null;
					return;
				}
				// Every other ConfigModule action is logged.
				loggingEnabled = true;
            }
        }

        private void ATVisualActionManager_PrepareLogging(string moduleID, string actionManagerName, string containerID, string objectID, string objectType, string actionID, bool isContainerAction, ATVisualActionPrepareLoggingModes prepareLoggingModes, IATVisualParamObject param, IATVisualActionResult result, ref string changedObject, ref string changedObjectContainer, ref string description, ref bool hasChanged, ref bool roleSuperadmin)
        {
            // Only ConfigModule actions get their log fields filled; for other modules the ref
            // values stay as the caller passed them.
            if (moduleID.Equals("ConfigModule") == true)
            {
                ResourceExplorer li_resExplorer = ResourceExplorer.Instance;
                changedObjectContainer = li_resExplorer.ResolveContainerName(containerID, objectID, objectType, actionID, isContainerAction);
                changedObject = li_resExplorer.ResolveObjectName(containerID, objectID, objectType, actionID, isContainerAction, param, result);
                // hasChanged goes by ref into ResolveDescription, so its final value comes from
                // there.
                description = li_resExplorer.ResolveDescription(actionID, param, ref hasChanged);

                roleSuperadmin = Administrator.HasRoleSuperadmin;
            }
        }
        #endregion
    }
}

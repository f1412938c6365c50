using System;

using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.IM;
using CALBEREL.Atlas.IM.Config;
using CALBEREL.Atlas.Settings;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
	/// <summary>
	/// Base visualization action for the CFGTemplateInstantMessaging parameter object.
	/// Also contains the methods and properties which are shared by all IMAndPresence specific actions.
	/// </summary>
	internal abstract class ActionTemplateBaseInstantMessaging : ATVisualAction
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal ActionTemplateBaseInstantMessaging()
		{
		}
		#endregion

		#region ATVisualAction - Methods
		/// <summary>
		/// Returns the action parameter object, which will be shown for this action to edit in the UI.
		/// </summary>
		/// <param name="a_containerID">Container id, can be empty if this action does not need a container.</param>
		/// <param name="a_objectID">Object id, can be empty if this action does not need an object.</param>
		/// <returns>Action parameter object or null.</returns>
		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			// Any failure is returned as an error parameter object instead of being thrown. This
			// covers resolving the IM server contract, parsing the object ID as a GUID and
			// querying the settings.
			try
			{
				// Init parameter
				CFGTemplateInstantMessaging param = new CFGTemplateInstantMessaging(ATObjectFactory.Instance.Resolve<IIMServerContract>(true).Interface.IsFileTableEnabled());
				
				// Init parameter from settings
				IMSettings settings = null;
				// The template node ID stands for a new template that is not stored yet. It gets
				// blank settings with an empty GUID instead of a settings lookup.
				if (a_objectID.Equals(CFGDefines.Templates.NodeID))
				{
					settings = new IMSettings(ATGuid.EmptyGuid());
				}
				else
				{
					settings = ATUserSettingsManager.Instance.Query<IMSettings>(new ATGuid(a_objectID));
				}
				// Runs for both new and stored settings, so the parameter info below is set in
				// either case.
				InitParamFromSettings(param, settings);
				// Only stored templates get a change listener. The new-template placeholder has
				// nothing to track.
				if (!a_objectID.Equals(CFGDefines.Templates.NodeID))
				{
					param.AddChangeListener();
				}

				return param;
			}
			catch (Exception ex)
			{
				return new ATVisualParamObjectError(ex.Message);
			}
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Method to initialize the parameter object parameter container.
		/// </summary>
		/// <param name="param">Parameter object to use.</param>
		/// <param name="settings">Settings to use.</param>
		protected void InitParamFromSettings(CFGTemplateInstantMessaging param, IMSettings settings)
		{
			// Init parameters from settings
			param.ArchiveAllowUserToModify = settings.Archive.AllowUserToModify;
			param.ArchiveFinishedChats = settings.Archive.ArchiveFinishedChats;
			param.ArchiveGroupChatsOnly = settings.Archive.ArchiveGroupChatsOnly;
			param.AttachmentsAllow = settings.Attachments.Allow;
			param.AttachmentsMaxSize = settings.Attachments.MaxSize;
			param.Description = settings.Description;
			param.Guid = settings.Guid;
			param.GuidTemplateContainer = settings.GuidTemplateContainer;
			param.Name = settings.Name;
			Atlas.Config.Base.Template.InitTemplateBase(settings.Guid, @"InstantMessaging", param);

			// Set parameter information
			param.SetParameterInfo(new ATVisualParameterInfo(@"ArchiveAllowUserToModify", ResX.Ids_TemplateInstantMessagingArchiveAllowUserToModify));
			param.SetParameterInfo(new ATVisualParameterInfo(@"ArchiveFinishedChats", ResX.Ids_TemplateInstantMessagingArchiveFinishedChats));
			param.SetParameterInfo(new ATVisualParameterInfo(@"ArchiveGroupChatsOnly", ResX.Ids_TemplateInstantMessagingArchiveGroupChatsOnly));
			param.SetParameterInfo(new ATVisualParameterInfo(@"AttachmentsAllow", ResX.Ids_TemplateInstantMessagingAttachmentsAllow));
			param.SetParameterInfo(new ATVisualParameterInfo(@"AttachmentsMaxSize", ResX.Ids_TemplateInstantMessagingAttachmentsMaxSize, false));
			param.SetParameterInfo(new ATVisualParameterInfo(@"Description", ResX.Ids_Description, false));
			param.SetParameterInfo(new ATVisualParameterInfo(@"Name", ResX.Ids_Name, true));
		}

		/// <summary>
		/// Method to initialize the settings container.
		/// </summary>
		/// <param name="param">Parameter object to use.</param>
		/// <param name="settings">Settings to use.</param>
		protected void InitSettingsFromParam(CFGTemplateInstantMessaging param, IMSettings settings)
		{
			// Init settings from parameters
			settings.Archive.AllowUserToModify = param.ArchiveAllowUserToModify;
			settings.Archive.ArchiveFinishedChats = param.ArchiveFinishedChats;
			settings.Archive.ArchiveGroupChatsOnly = param.ArchiveGroupChatsOnly;
			settings.Attachments.Allow = param.AttachmentsAllow;
			settings.Attachments.MaxSize = param.AttachmentsMaxSize;
			settings.Description = param.Description;
			// The GUID is never written back. The settings keep their own identity, and only the
			// editable fields are copied into them.
			settings.GuidTemplateContainer = param.GuidTemplateContainer;
			settings.Name = param.Name;
		}
		#endregion
	}
}

/*
 * Defines the action that shows one entry of the administrator log in an OK/Cancel dialog.
 * GetParameter reads the entry by its GUID from the main database into a CFGAdministratorLog.
 * GetActionInfo marks the action as the default for the object. Execute writes nothing back and
 * only reports success.
 */
using System;
using CALBEREL.Atlas.Config;
using Base = CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.EfDataModel;
using CALBEREL.Atlas.Visualization;


namespace CALBEREL.Atlas.Visualization.Config.Administrator
{
	[ATVisualActionTypeAttribute(ActionType = ATVisualActionTypes.AdministratorLogDetails, ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.Inherited)]
	internal class ActionAdministratorLogDetails : ATVisualAction
	{
		#region constructor/destructor

		internal ActionAdministratorLogDetails()
		{
		}
		#endregion constructor/destructor

		#region ATVisualAction

		public override string ActionID
		{
			get
			{
				return "Administrator.Log.ActionIdDetails";
			}
		}

		public override string DisplayName
		{
			get
			{
				return Base.ResX.Ids_ActionAdministratorLogDetails;
			}
		}

		public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
		{
			// Nothing from the dialog is saved, and the Ok result carries no param.
			return new ATVisualActionResultOk(null);
		}

		public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
		{
			ATVisualActionInfo actionInfo;

			actionInfo = new ATVisualActionInfo(ActionID, DisplayName);
			actionInfo.AddProperty(ATVisualActionInfo.SYS_VISUAL_ACTION_PROPERTY_DEFAULT_ACTION, true);
			actionInfo.AddProperty(ATVisualServices.SYS_VISUAL_ACTION_PROPERTY_DISPLAYSTYLE, ATVisualServices.EnDisplayStyle.DialogOkCancel);

			return actionInfo;
		}

		public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
		{
			CFGAdministratorLog param = new CFGAdministratorLog();

			// The context is disposed when the using block ends, so the returned param holds the
			// values read from the entry, not the tracked entity.
			using (EfDataModel.EfDbContext efDbContext = EfDataModel.EfDbContext.Create(Data.ATDataServices.GetDBConnection(Data.ATDataServices.DB_CONNECTION_NAME_MAIN), true))
			{
				EfDataModel.EfAdminLogEntry efAdminLogEntry;

				// new Guid throws a FormatException if a_objectID is not a GUID. An ID that
				// matches no entry leaves param at its defaults: null strings, DateTime.MinValue
				// and false.
				if ((efAdminLogEntry = efDbContext.DsAdminLogEntries.EmFind(new Guid(a_objectID))) != null)
				{
					param.Admin = efAdminLogEntry.Admin;
					param.ChangedObject = efAdminLogEntry.ChangedObject;
					param.ChangedObjectContainer = efAdminLogEntry.ChangedObjectContainer;
					param.Created = efAdminLogEntry.Created;
					param.Description = efAdminLogEntry.Description;
					param.RoleSuperadmin = efAdminLogEntry.RoleSuperadmin;
				}
			}

			return param;
		}

		#endregion ATVisualAction
	}
}

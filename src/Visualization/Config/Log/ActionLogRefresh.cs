/*
 * Defines the header-menu action that refreshes the log configuration view. Execute reloads the
 * shared CFGLogExplorer instance and then its resources, and turns the outcome into an OK or error
 * result for the client. GetActionInfo marks the action as a header menu entry and hides it for
 * every object type except "Log.Modules". The class attributes switch off action logging, require
 * no authorization level and flag it as a container action.
 */
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.PushNotifications.Client.Wcf.Contracts;
using CALBEREL.Atlas.PushNotifications;
using System;
using System.Collections;
using System.Data;
using System.Xml.XPath;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Log
{
	using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
	#region ActionLogRefresh

	/// <summary>
	/// Action class 'refresh log data'
	/// </summary>
	[ATVisualActionLogging( LoggingEnabled = false)]
	[ATVisualActionType ( ActionType                   = ATVisualActionTypes.Custom,
						  ActionAuthorizationLevel     = ATVisualActionAuthorizationLevels.None ,
						  IsContainerAction            = true ) ]
	class ActionLogRefresh : ATVisualAction
	{
		internal ActionLogRefresh()
		{}

		public override string ActionID
		{
			get { return "Log.ActionIdRefresh"; }
		}

		public override string DisplayName
		{
			get { return ResX.Ids_ActionRefresh; }
		}

		public override IATVisualParamObject GetParameter( string a_containerID, string a_objectID )
		{
			// The action takes no input, so no parameter object is built, and Execute never reads
			// a_param.
			return null;
		}

		/// <summary>
		/// Execute the action.
		/// </summary>
		/// <param name="a_objectID">ID of the object.</param>
		/// <param name="a_param">Current object parameter.</param>
		public override IATVisualActionResult Execute( string a_containerID, string a_objectID, IATVisualParamObject a_param )
		{
		    try
		    {
                // Reload runs before LoadResources; if Reload throws, LoadResources is skipped and
                // the caller gets the error result.
                CFGLogExplorer.Instance.Reload();
                CFGLogExplorer.Instance.LoadResources();
            }
		    catch( Exception e )
		    {
		        // The exception is logged and does not propagate: its message goes back to the
		        // client inside an error result.
		        LogConfig.Generic.LOG_ERROR( "ActionLogRefresh.Execute" , e );

		        return new ATVisualActionResultError(
		                                             new ATVisualParamObjectError( e.Message ) );
            }
			return new ATVisualActionResultOk();
		}

		/// <summary>
		/// Get information about the 'refresh log data' action.
		/// </summary>
		/// <param name="a_objectID">ID of the object.</param>
		/// <param name="a_objectType">Type of the object.</param>
		/// <param name="a_objectInfo">Actual CFGUserObject instance.</param>
		public override ATVisualActionInfo GetActionInfo( string a_objectID, string a_objectType, object a_objectInfo )
		{
			ATVisualActionInfo actionInfo = new ATVisualActionInfo( ActionID , DisplayName );

			actionInfo.AddProperty( "HeaderMenuAction" , true );

			// Only "Log.Modules" shows the entry; for example "Log.Category" still gets
			// HeaderMenuAction but is also marked Hidden.
			if (a_objectType != "Log.Modules")
			{
				actionInfo.AddProperty("Hidden", true);
			}

			return actionInfo;
		}
	}


	#endregion
}

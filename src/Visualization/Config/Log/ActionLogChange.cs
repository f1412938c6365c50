/*
 * Changes the log handler, level and parameters of one log category. GetParameter builds a
 * CFGLogParam from the category's current handler info. Execute validates the edited values,
 * builds a new handler info under the same key, and inserts or modifies the matching handler entry
 * below the log handler parent object in the directory. Afterwards it either reloads the log
 * resources itself or, when the parameter's RefreshResources is false, raises the RefreshResources
 * event with the handler key so a caller can batch the reloads, as ActionLogChangeModule does.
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
	#region ActionChangeLogData

	/// <summary>
	/// Action class 'change log data'
	/// </summary>
	[ATVisualActionType( ActionType                 = ATVisualActionTypes.LogDataChange,
						 ActionAuthorizationLevel   = ATVisualActionAuthorizationLevels.None )]
	class ActionLogChange : ATVisualAction
	{
		/// <summary>
		/// Raised by Execute with the saved handler key ("resource/category") only when the
		/// parameter's RefreshResources flag is false; the subscriber then takes over reloading.
		/// </summary>
		internal event EventHandler<string> RefreshResources;

		internal ActionLogChange()
		{}

		public override string ActionID
		{
			get { return "Log.ActionChangeLogData"; }
		}

		public override string DisplayName
		{
			get { return ResX.Ids_ActionChangeLogData; }
		}

		/// <summary>
		/// Returns the category's handler info and writes its description into category; for an
		/// unknown ID it returns null and leaves category unchanged.
		/// </summary>
		private ATLogHandlerInfo GetHandlerInfo( ref string category, string a_categoryID )
		{
			CFGLogExplorer explorer = CFGLogExplorer.Instance;

			ATLogCategoryInfo categoryInfo = explorer.GetLogCategory( a_categoryID );

			if( categoryInfo != null ) {
				category = categoryInfo.Description;

				return categoryInfo.GetLogHandlerInfo();
			}
			return null;
		}

		public override IATVisualParamObject GetParameter( string a_containerID, string a_objectID )
		{
			string category = "";

			ATLogHandlerInfo logHandlerInfo = GetHandlerInfo( ref category , a_objectID );
			Hashtable logLevels = CFGLogExplorer.Instance.LogLevels;

			// With no module found, the module name shown is empty and the handler list is
			// initialized with an empty module ID.
			ATLogModuleInfo logModuleInfo = CFGLogExplorer.Instance.GetLogModuleFromLogCategory( a_objectID );

			CFGLogParam paramObject = new CFGLogParam (
				                                       logModuleInfo == null ? string.Empty : logModuleInfo.DisplayName,
													   category,
													   logHandlerInfo.Description,
													   logHandlerInfo.LogLevel,
													   logHandlerInfo.ClassName,
													   logHandlerInfo.GetParameterCollection(),
													   GetEventHandlerList(logModuleInfo),
													   logLevels );

			paramObject.SetParameterInfo( new ATVisualParameterInfo( "m_description"   , ResX.Ids_LogDescription , false , "" ) );
			paramObject.SetParameterInfo( new ATVisualParameterInfo( "m_logLevel"      , ResX.Ids_LogLevel      , true , "" ) );
			paramObject.SetParameterInfo( new ATVisualParameterInfo( "m_handlerClass"  , ResX.Ids_LogDestination  , true , "" ) );
			paramObject.SetParameterInfo( new ATVisualParameterInfo( "m_logParameter"  , ResX.Ids_LogParameter  , true , "" ) );

			paramObject.AddChangeListener();

			return paramObject;
		}


		/// <summary>
		/// Scans the exported types of the assembly that holds ATLogEventHandlerWinEvent and keeps
		/// only IATLogHandler types whose name, with the namespace removed, is exactly
		/// ATLogEventHandlerWinEvent. Each one is created through the factory and initialized with
		/// the module ID before its parameters are read.
		/// </summary>
		private ArrayList GetEventHandlerList( ATLogModuleInfo a_logModuleInfo )
		{
			string moduleId = string.Empty;
			if( a_logModuleInfo != null )
			{
				moduleId = a_logModuleInfo.Id;
			}

			ArrayList logHandlerList = new ArrayList();
			Assembly assembly = Assembly.GetAssembly( new ATLogEventHandlerWinEvent().GetType() );

			foreach( Type type in assembly.GetExportedTypes() )
			{
				Type iLogHandler = type.GetInterface( "IATLogHandler" );

				if( iLogHandler != null )
				{
					string handlerName = type.FullName.Replace( type.Namespace + ".", "" );

					if( handlerName == "ATLogEventHandlerWinEvent" )
					{
						IATLogHandler handler = ATLogEventHandlerFactory.CreateHandler( "" , "" , handlerName );

						handler.InitParameter( moduleId , string.Empty );

						logHandlerList.Add( new CFGLogHandlerData (
																   handler.GetType().ToString() ,
																   handler.Name ,
																   handler.GetParameters() ) );
					}
				}
			}

			return logHandlerList;
		}

		private ATVisualActionResultError CreateActionResultError( string a_errorText )
		{
			return new ATVisualActionResultError( new ATVisualParamObjectError( a_errorText ) );
		}

		/// <summary>
		/// Matches by the full type name as produced by GetType().ToString(); returns an empty
		/// string when no listed handler has that class name.
		/// </summary>
		private string GetHandlerDescription( ArrayList a_logHandlerList , string a_className )
		{
			foreach( CFGLogHandlerData LogHandlerData in a_logHandlerList )
			{
				if( LogHandlerData.ClassName == a_className )
				{
					return LogHandlerData.DisplayName;
				}
			}

			return "";
		}

		/// <summary>
		/// Looks for the stored handler whose key attribute equals the key of a_handlerData. On a
		/// match it reads that directory object and copies the new values onto it, so the returned
		/// object carries the stored entry's data; without a match the input object comes back as
		/// is.
		/// </summary>
		private ATLogHandlerData ReadHandlerData( ATLogHandlerData a_handlerData )
		{
			string[] attributes	= new string[] { "calberelAtlasLogHandler" };
			string[] filters	= new string[] { "calberelAtlasLogHandler_calberelAtlasKey" };

			ATDirectoryObjectDictionary dict = ATDirectoryServices.GetChildObjects( ATLogServices.LogHandlerParentGUID , filters , attributes , false );

			if( dict != null )
			{
				foreach( ATDirectoryObject dirObject in dict )
				{
					if( dirObject.Properties["calberelAtlasLogHandler_calberelAtlasKey"].Values.ValueArray[0] == a_handlerData.Key )
					{
						ATLogHandlerData temp = new ATLogHandlerData();
						temp.Read( dirObject.ObjectGuid );
						temp.PostRetrieve();
						temp.CopyData( a_handlerData );
						a_handlerData = temp;
					}
				}
			}
			return a_handlerData;
		}



		/// <summary>
		/// Execute the action.
		/// </summary>
		/// <param name="a_objectID">ID of the object.</param>
		/// <param name="a_param">Current object parameter.</param>
		public override IATVisualActionResult Execute( string a_containerID, string a_objectID, IATVisualParamObject a_param )
		{
			CFGLogParam param = (CFGLogParam) a_param;

			// Reduces a full type name to its short name, e.g.
			// "CALBEREL.Atlas.Log.ATLogEventHandlerWinEvent" becomes "ATLogEventHandlerWinEvent".
			// The change is written back into the parameter object, so later calls with the same
			// parameter find no dot and leave it alone.
			if( param.HandlerClass.LastIndexOf( "." ) > 0 )
			{
				param.HandlerClass = param.HandlerClass.Substring( param.HandlerClass.LastIndexOf( "." ) + 1 );
			}

			// Accepts levels 0 through 10 inclusive; anything else is rejected before a handler is
			// created.
			if( param.LogLevel < 0 ||
				param.LogLevel > 10 )
			{
				return CreateActionResultError( ResX.Ids_ErrorLogLevel );
			}

			IATLogHandler handler;

			try
			{
				// Any exception from the factory, like a null handler below, is reported as an
				// unknown handler class.
				handler = ATLogEventHandlerFactory.CreateHandler( "" , "" , param.HandlerClass );
			}
			catch
			{
				return CreateActionResultError( ResX.Ids_ErrorWrongLogHandler1 + param.HandlerClass + ResX.Ids_ErrorWrongLogHandler2 );
			}

			string handlerDisplayName;

			if( handler != null )
			{
				try
				{
					// Validation errors from the handler are returned as the error text, and
					// nothing is saved in that case.
					handler.ValidateParameter( param.LogParameterCollection() );
					
					handlerDisplayName = GetHandlerDescription( param.LogHandlerList , handler.GetType().ToString() );
				}
				catch( Exception e )
				{
					return CreateActionResultError( e.Message );

				}
			}
			else
			{
				return CreateActionResultError( ResX.Ids_ErrorWrongLogHandler1 + param.HandlerClass + ResX.Ids_ErrorWrongLogHandler2 );
			}

			string categoryName = "";

			ATLogHandlerInfo handlerInfo = GetHandlerInfo( ref categoryName , a_objectID );

			if( handlerInfo == null )
			{
				return CreateActionResultError( ResX.Ids_ErrorObjectID );
			}

			// Keeps the category's existing key but takes the handler class, display name and
			// parameters from the edited values.
			ATLogHandlerInfo handlerInfo2 = new ATLogHandlerInfo( handlerInfo.Key ,
																  param.HandlerClass ,
																  handlerDisplayName ,
																  param.LogParameterCollection() );


			// set the param info for displaying after changing the log data
			handlerInfo2.LogLevel = param.LogLevel;


			// For the factory-default event source, the event source is derived from the first key
			// segment, e.g. key "a/b" asks for the source of "a"; an empty result or any exception
			// keeps the fixed fallback name.
			if ( param.DefaultEventSource )
            {
                string defaultEventSource = "XPhone Connect Server";
				try
				{
					string[] keyelements = handlerInfo2.Key.Split('/');
					defaultEventSource = ATLogEventHandlerWinEvent.GetEventSource(keyelements[0]);
					if (String.IsNullOrWhiteSpace(defaultEventSource))
					{
						defaultEventSource = "XPhone Connect Server";
					}
				}
				catch
				{ }
				handlerInfo2.SetParameterValues("EventSource", defaultEventSource);
			}
			

			try
			{
				ATLogHandlerData handlerData = ATLogHelperClass.GetHandlerData( handlerInfo2 );

				handlerData = ReadHandlerData( handlerData );

				// PreUpdate runs before either path. A null RDN leads to an insert below the
				// parent with the RDN "cn=" plus the key with slashes turned into dots, e.g. "a/b"
				// becomes "cn=a.b"; otherwise the existing entry is modified.
				handlerData.PreUpdate();

				if( handlerData.RDN == null )
				{
					handlerData.Insert( "cn=" + handlerInfo2.Key.Replace( "/" , "." ) ,
										ATLogServices.LogHandlerParentGUID );
				}
				else
				{
					handlerData.Modify( false );
				}

				// Reloading needs both parts of a "resource/category" key; keys with any other
				// number of segments are saved without a reload or an event.
				var logResourceId = handlerData.Key.Split('/');

				if (logResourceId.Length == 2)
				{
					// When true, this one category and its resource are reloaded at once, and the
					// push-notification manager, if it resolves, is asked to update log levels;
					// when false, the key goes to RefreshResources subscribers instead.
					if (param.RefreshResources)
					{
						CFGLogExplorer.Instance.Reload(logResourceId[0], logResourceId[1]);
						CFGLogExplorer.Instance.LoadResources(logResourceId[0]);

						var pnContract = ATObjectFactory.Instance.Resolve<IPNManagerServerContract>(false);
						if (pnContract != null)
						{
							pnContract.Interface.UpdateLogLevel();
						}
					}
					else
					{
						if (RefreshResources != null)
						{
							RefreshResources(this, handlerData.Key);
						}
					}
				}
			}
			catch( Exception e )
			{
				return CreateActionResultError( e.Message );
			}
			
			return new ATVisualActionResultOk();
		}


		/// <summary>
		/// Get information about the 'change log data' action.
		/// </summary>
		/// <param name="a_objectID">ID of the object.</param>
		/// <param name="a_objectType">Type of the object.</param>
		/// <param name="a_objectInfo">Actual CFGUserObject instance.</param>
		public override ATVisualActionInfo GetActionInfo( string a_objectID, string a_objectType, object a_objectInfo )
		{
			// Offered only on log categories, where it is the default action; every other object
			// type gets null.
			if( a_objectType == "Log.Category" )
			{
				ATVisualActionInfo actionInfo = new ATVisualActionInfo( ActionID , DisplayName );

				actionInfo.AddProperty( "DefaultAction" , "true" );
				actionInfo.AddProperty( "DisplayStyle" , ATVisualServices.EnDisplayStyle.Standard );


				return actionInfo;
			}
			return null;
		}




    }
	#endregion
}

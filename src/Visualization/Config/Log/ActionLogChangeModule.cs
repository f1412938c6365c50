/*
 * Applies one log setting to every category of a module, or of all modules, by running
 * ActionLogChange once per category with the same CFGLogParam. GetParameter proposes the handler
 * class, level and parameters that are most common among the affected categories. Execute turns
 * off per-category reloading and walks the resource tree through SetModuleLevelDatas, which
 * collects each saved handler key in handlerdataKeys through the RefreshResources event.
 * Afterwards it reloads each key once, loads resources once per service and asks the
 * push-notification manager to update log levels.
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
	#region ActionChangeLogDataModule

	/// <summary>
	/// Action class 'change log data module'
	/// </summary>
	[ATVisualActionType( ActionType                 = ATVisualActionTypes.LogDataChange ,
						 ActionAuthorizationLevel   = ATVisualActionAuthorizationLevels.None ,
						 IsContainerAction          = true ) ]
	class ActionLogChangeModule : ATVisualAction
	{
		/// <summary>
		/// Keys ("resource/category") of the handler entries saved during the current Execute; the
		/// set drops duplicate keys and is cleared at the start of each run.
		/// </summary>
		HashSet<string> handlerdataKeys;

		internal ActionLogChangeModule ()
		{
			handlerdataKeys = new HashSet<string>( );
		}

		public override string ActionID
		{
			get { return "Log.ActionChangeLogDataModule"; }
		}

		public override string DisplayName
		{
			get { return string.Empty; }
		}

		public override IATVisualActionResult Execute (
			string a_containerID ,
			string a_objectID ,
			IATVisualParamObject a_param )
		{
			ATVisualResourceContainer contextList = (ATVisualResourceContainer)CFGLogExplorer.Instance
				.GetContextList (
					          null ,
					          a_objectID ,
					          true ,
					          CFGLogExplorer.LogResourceType.All ) ;
			// Clearing before the walk keeps keys of an earlier run from being reloaded again.
			// Switching RefreshResources off makes each ActionLogChange report its key through the
			// event instead of reloading on its own.
			handlerdataKeys.Clear ();
			((CFGLogParam) a_param).RefreshResources = false;

		    try
		    {
                // The marker "(factory settings)", compared case-insensitively, is the value
                // GetParameter puts into EventSource when all modules are edited; it makes each
                // category derive its own default event source. Any exception here leaves
                // DefaultEventSource unchanged.
                string eventSource = ATLogEventHandlerWinEvent.GetEventSource(((CFGLogParam)a_param).LogParameterCollection());

                if (string.Compare(eventSource, "(factory settings)", true) == 0)
                {
                    ((CFGLogParam) a_param).DefaultEventSource = true;
                }
            }
		    catch
		    {
		    }

		    // Stops at the first category that fails; the keys gathered before that failure are
		    // still reloaded below, and the failing result is returned.
		    IATVisualActionResult result = SetModuleLevelDatas (
				contextList.GetResources () ,
				a_objectID ,
				a_param ) ;

		    HashSet<string> uniqueResources = new HashSet<string>();

			// Key "a/b" reloads category b of resource a; keys "a/b" and "a/c" each reload their
			// category but add resource a only once.
			foreach ( string key in handlerdataKeys )
			{
				CFGLogExplorer.Instance.Reload (
					                      key.Split ('/')[0] ,
					                      key.Split ('/')[1] ) ;

				uniqueResources.Add(key.Split('/')[0]);
			}

			//reload resources only once per service
			foreach (string logResource in uniqueResources)
			{
				CFGLogExplorer.Instance.LoadResources(logResource);	
			}

			// When no push-notification contract resolves, the log level update is skipped.
			var pnContract = ATObjectFactory.Instance.Resolve<IPNManagerServerContract>(false);
			if (pnContract != null)
			{
				pnContract.Interface.UpdateLogLevel();
			}

			return result ;
		}

		public override ATVisualActionInfo GetActionInfo( string a_objectID , string a_objectType , object a_objectInfo )
		{
			ATVisualActionInfo actionInfo = null;

			// A single module and the module root get different labels; other object types get
			// null.
			switch ( a_objectType )
			{
				case "Log.Module":
					actionInfo = new ATVisualActionInfo( ActionID , ResX.Ids_ActionChangeLogDataModule );
					break ;
				case "Log.Modules":
					actionInfo = new ATVisualActionInfo( ActionID , ResX.Ids_ActionChangeLogDataModules );
					break ;

			}
			if (actionInfo != null)
			{
				actionInfo.AddProperty("HeaderMenuAction", true);
			}

			return actionInfo;

		}


		/// <summary>
		/// Same lookup as in ActionLogChange: only ATLogEventHandlerWinEvent types from the log
		/// assembly, created and initialized with the module ID, or with an empty ID when no module
		/// is given.
		/// </summary>
		private ArrayList GetEventHandlerList (
			ATLogModuleInfo a_logModuleInfo )
		{
			string moduleId = string.Empty ;

			if ( a_logModuleInfo != null )
			{
				moduleId = a_logModuleInfo.Id ;
			}

			ArrayList logHandlerList = new ArrayList ();
			Assembly assembly = Assembly.GetAssembly ( new ATLogEventHandlerWinEvent ().GetType () ) ;

			foreach ( Type type in assembly.GetExportedTypes () )
			{
				Type iLogHandler = type.GetInterface ( "IATLogHandler" ) ;

				if ( iLogHandler != null )
				{
					string handlerName =
						type.FullName.Replace ( type.Namespace + "." , string.Empty ) ;

					if ( handlerName == "ATLogEventHandlerWinEvent" )
					{
						IATLogHandler handler =
							ATLogEventHandlerFactory.CreateHandler ( string.Empty , string.Empty , handlerName ) ;

						handler.InitParameter ( moduleId , string.Empty ) ;

						logHandlerList.Add (
						                    new CFGLogHandlerData (
						                                           handler.GetType ().ToString () ,
						                                           handler.Name ,
						                                           handler.GetParameters () ) ) ;
					}
				}
			}

			return logHandlerList ;
		}

		/// <summary>
		/// Returns null and leaves category untouched for an unknown category ID.
		/// </summary>
		private ATLogHandlerInfo GetHandlerInfo ( ref string category , string a_categoryID )
		{
			CFGLogExplorer explorer = CFGLogExplorer.Instance ;

			ATLogCategoryInfo categoryInfo = explorer.GetLogCategory ( a_categoryID ) ;

			if ( categoryInfo != null )
			{
				category = categoryInfo.Description ;

				return categoryInfo.GetLogHandlerInfo () ;
			}
			return null ;
		}

		public override IATVisualParamObject GetParameter (
			string a_containerID ,
			string a_objectID )
		{
			// With no module for a_objectID, the categories of all modules are considered and the
			// event source is shown as the factory-settings marker.
			ATLogModuleInfo logModuleInfo = CFGLogExplorer.Instance.GetLogModule ( a_objectID ) ;
			string handlerClass = string.Empty;
			ArrayList logHandlerList = this.GetEventHandlerList (logModuleInfo) ;
			ATLogHandlerInfo activeHandlerInfo = null ;
			// Information is the level proposed when no category provides handler info.
			int activeLogLevel = ATLogHandlerInfo.enLogLevel.Information ;
			Hashtable logLevels = CFGLogExplorer.Instance.LogLevels ;
			Hashtable logParameters = new Hashtable ();
			bool defaultEventSource = false;

			if ( logModuleInfo == null )
			{
				defaultEventSource = true;
				// Picks the handler info that is most common among the categories. Each one is
				// grouped by a key such as "0003_ClassName" for level 3, the largest group wins,
				// and its first member supplies class, level and parameters. GroupBy keeps
				// first-appearance order and OrderByDescending is stable, so on a tie the
				// combination met first wins; with no categories the result is null.
				activeHandlerInfo = CFGLogExplorer.Instance.GetLogModules ()
				                                  .SelectMany ( m => m.Categories.Cast<ATLogCategoryInfo> () )
				                                  .Select ( c => c.GetLogHandlerInfo () )
				                                  .GroupBy ( l => string.Format ( "{1:0000}_{0}" ,
				                                                                  l.ClassName ,
				                                                                  l.LogLevel ) )
				                                  .OrderByDescending ( g => g.Count () )
				                                  .Select ( g => g.First () )
				                                  .FirstOrDefault () ;
			}
			else
			{
				// Same majority choice, limited to this module's categories.
				activeHandlerInfo = logModuleInfo.Categories
				                                 .Cast<ATLogCategoryInfo> ()
				                                 .Select ( c => c.GetLogHandlerInfo () )
				                                 .GroupBy ( l => string.Format ( "{1:0000}_{0}" ,
				                                                                 l.ClassName ,
				                                                                 l.LogLevel ) )
				                                 .OrderByDescending ( g => g.Count () )
				                                 .Select ( g => g.First () )
				                                 .FirstOrDefault () ;
			}

			if ( activeHandlerInfo == null )
			{
				// Without any category handler, the first listed handler is proposed, with
				// parameters taken from the first two columns of its first table; with an empty
				// list the class stays empty and no parameters are set.
				if ( logHandlerList.Count > 0 )
				{
					handlerClass = ( (CFGLogHandlerData) logHandlerList[0] ).ClassName ;

					foreach ( DataRow dataRow in ( (CFGLogHandlerData) logHandlerList[0] ).Parameters.Tables[0].Rows )
					{
						logParameters.Add (
						                   dataRow[0].ToString () ,
						                   dataRow[1].ToString () ) ;
					}
				}
			}
			else
			{
				handlerClass = activeHandlerInfo.ClassName ;
				activeLogLevel = activeHandlerInfo.LogLevel ;
				IDictionaryEnumerator hashtableEnumerator ;

				if ( ( hashtableEnumerator = activeHandlerInfo.GetParameters () ) != null )
				{
					while ( hashtableEnumerator.MoveNext () )
					{
						string key = (string) hashtableEnumerator.Key ;
						string val = (string) hashtableEnumerator.Value ;

						if ( logModuleInfo == null &&
						     handlerClass.Equals ( typeof ( ATLogEventHandlerWinEvent ).FullName ) &&
						     key.Equals ( "EventSource" ) )
						{
							if ( CFGLogExplorer.Instance.GetLogModules ()
							                   .Select ( m => ATLogEventHandlerWinEvent.GetEventSource ( m.Id ) )
							                   .Contains ( val ) )
							{
								val = val.Split( '/' )[0].Trim();
							}
						}

						// When all modules are edited, the EventSource value is replaced by the
						// "(factory settings)" marker that Execute recognizes.
						if ( defaultEventSource && key.Equals ( "EventSource" ) )
						{
							val = "(factory settings)";
						}

						logParameters.Add (
						                   key ,
						                   val ) ;
					}
				}
			}



			// Category and description are empty because the setting spans several categories.
			CFGLogParam paramObject = new CFGLogParam (
				                                       logModuleInfo == null ? string.Empty : logModuleInfo.DisplayName ,
				                                       string.Empty ,
				                                       string.Empty ,
				                                       activeLogLevel ,
				                                       handlerClass ,
				                                       logParameters ,
				                                       logHandlerList ,
				                                       logLevels ) ;

			paramObject.SetParameterInfo (
			                              new ATVisualParameterInfo (
			                                                         "m_description" ,
			                                                         ResX.Ids_LogDescription ,
			                                                         false ,
			                                                         string.Empty ) ) ;
			paramObject.SetParameterInfo (
			                              new ATVisualParameterInfo (
			                                                         "m_logLevel" ,
			                                                         ResX.Ids_LogLevel ,
			                                                         true ,
			                                                         string.Empty ) ) ;
			paramObject.SetParameterInfo (
			                              new ATVisualParameterInfo (
			                                                         "m_handlerClass" ,
			                                                         ResX.Ids_LogDestination ,
			                                                         true ,
			                                                         string.Empty ) ) ;
			paramObject.SetParameterInfo (
			                              new ATVisualParameterInfo (
			                                                         "m_logParameter" ,
			                                                         ResX.Ids_LogParameter ,
			                                                         true ,
			                                                         string.Empty ) ) ;

			paramObject.AddChangeListener () ;

			return paramObject ;
    	}
		
		/// <summary>
		/// Walks a resource collection recursively. Each "Log.Category" object is changed by a
		/// fresh ActionLogChange whose RefreshResources event captures the saved key, and each
		/// "Log.Module" object is expanded through its own context list. The first KO result ends
		/// the whole walk and is passed up, while categories changed before it stay changed.
		/// </summary>
		private IATVisualActionResult SetModuleLevelDatas (
			IATVisualResourceCollection res ,
			string a_objectID ,
			IATVisualParamObject a_param )
		{
			foreach ( IATVisualObject obj in res )
			{
				if ( obj.ObjectType == "Log.Category" )
				{
					string handlerDataKey = null;

					// A fresh instance per category keeps the event handler bound to this
					// category's own handlerDataKey.
					ActionLogChange actionChange = new ActionLogChange();
					actionChange.RefreshResources += (sender, e) => handlerDataKey = e;
					// a_objectID is passed as the container ID and the category's ID as the object
					// ID. The shared parameter may already have been altered by an earlier
					// category, e.g. with the namespace stripped from HandlerClass.
					IATVisualActionResult result = actionChange.Execute (
						a_objectID ,
						obj.ID ,
						a_param ) ;

					if ( result.Result ==
						ATVisualServices.EnActionResult.KO )
					{
						return result ;
					} 

					// Null when no event was raised, e.g. for a key without exactly two segments.
					if (handlerDataKey != null)
					{
						handlerdataKeys.Add(handlerDataKey);
					}
				}

				if ( obj.ObjectType == "Log.Module" )
				{
					ATVisualResourceContainer contextList = (ATVisualResourceContainer) CFGLogExplorer.Instance
						.GetContextList (
						                 null ,
						                 obj.ID ,
						                 true ,
						                 CFGLogExplorer.LogResourceType.All ) ;

					IATVisualActionResult actionResult = SetModuleLevelDatas (
						contextList.GetResources () ,
						a_objectID ,
						a_param ) ;

					if ( actionResult.Result ==
						ATVisualServices.EnActionResult.KO )
					{
						return actionResult ;
					}
				}
			}
			// Also returns OK for a collection with no categories or modules.
			return new ATVisualActionResultOk () ;
		}
	}

	#endregion
}

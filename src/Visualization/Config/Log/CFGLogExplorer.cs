/*
 * Caches log module descriptions taken from the first loaded module that exposes an ATLogManager
 * object, and turns them into a tree of visual resources: a root container of modules, each
 * holding its categories with their current log level text. The singleton's constructor fills the
 * level-to-text table first and then loads the cache, so LogLevels is ready before GetContextList
 * reads it. GetContextList filters modules and categories by product and server-function flags,
 * then returns the whole tree, one module or one category, depending on the requested object id.
 * Module and category ids are the string form of each cached object's GetHashCode.
 */
using System;
using System.Collections;
using CALBEREL.Atlas.Log;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Directory;
using System.Linq;
using CALBEREL.Atlas.Config.Base;

//****************************************************************************
namespace CALBEREL.Atlas.Visualization.Config.Log
{
	public class CFGLogExplorer
	{
		/// <summary>
		/// Created when the type is initialized, which runs LoadResources and so queries the loaded
		/// modules on first use.
		/// </summary>
		public static readonly CFGLogExplorer Instance = new CFGLogExplorer();
		/// <summary>
		/// GetContextList adds categories only for All or Categorys; any other value yields module
		/// nodes without children.
		/// </summary>
		public enum LogResourceType
		{
			All			= 0,
			Modules		= 1,
			Categorys	= 2,
		}

		// product membership flags
		const int			c_productStandard		= 1;
		/// <summary>
		/// Tested against ProductMembership when IsEssentialsProduct is true; c_productStandard is
		/// tested otherwise.
		/// </summary>
		const int			c_productEssentials		= 4;

		// server function flags relevant for the essentials product
		const int			c_serverFunctionBit0	= 1;
		const int			c_serverFunctionBit1	= 2;
		const int			c_serverFunctionBit2	= 4;
		const int			c_serverFunctionBit4	= 16;

		/// <summary>
		/// Maps each enLogLevel value to its display text; filled once in the constructor.
		/// </summary>
		Hashtable			m_logLevels;
		/// <summary>
		/// Cached ATLogModuleInfo objects keyed by their Id; replaced wholly or per module by
		/// LoadResources.
		/// </summary>
		Hashtable			m_logModules;

		//........................................................
		private CFGLogExplorer()
		{
			m_logLevels = new Hashtable();
			m_logModules = new Hashtable();
			// Hashtable.Add throws on a duplicate key, so each level may appear only once here.
			m_logLevels.Add(ATLogHandlerInfo.enLogLevel.Off,
				ResX.Ids_LogLevelOff);
			m_logLevels.Add(ATLogHandlerInfo.enLogLevel.Error,
				ResX.Ids_LogLevelError);
			m_logLevels.Add(ATLogHandlerInfo.enLogLevel.Information,
				ResX.Ids_LogLevelInformation);
			m_logLevels.Add(ATLogHandlerInfo.enLogLevel.Warning,
				ResX.Ids_LogLevelWarning);
			m_logLevels.Add(ATLogHandlerInfo.enLogLevel.Debug,
				ResX.Ids_LogLevelDebug);
			m_logLevels.Add(ATLogHandlerInfo.enLogLevel.DebugHigh,
				ResX.Ids_LogLevelDebugHigh);

			// hardcoded since log infos only get refreshed on Client I/O level 8/9
			IsEssentialsProduct = false;

			// Must run after both tables exist, since it writes into m_logModules.
			LoadResources();
		}

		//........................................................
		public Hashtable						LogLevels					{ get { return m_logLevels; } }
		/// <summary>
		/// Chooses which membership bit the filters in GetContextList require, and whether server
		/// functions are checked at all.
		/// </summary>
		public bool								IsEssentialsProduct			{ get; set; }

		//........................................................
		private static bool HasFlag(int a_value, int a_flag)
		{
			// True only when every bit of a_flag is set; for example value 5 with flag 4 gives 5 &
			// 4 = 4, so true.
			return (a_value & a_flag) == a_flag;
		}
		//........................................................
		private static bool HasEssentialsServerFunction(int a_serverFunctions)
		{
			// True if any of the four listed bits is set; for example 24 passes through bit value
			// 16, while 8 alone fails.
			return HasFlag(a_serverFunctions, c_serverFunctionBit0) ||
				HasFlag(a_serverFunctions, c_serverFunctionBit4) ||
				HasFlag(a_serverFunctions, c_serverFunctionBit1) ||
				HasFlag(a_serverFunctions, c_serverFunctionBit2);
		}

		//........................................................
		public IATVisualObject GetAVObject(string a_objectID)
		{
			IATVisualResourceContainer	l_avObjects;	
			// Non-recursive and with no caller container, so a match comes back wrapped in a
			// transport container.
			l_avObjects = GetContextList(null, a_objectID, false, LogResourceType.All);

			if (l_avObjects != null  &&  l_avObjects.Count > 0)
			{
				// Only the first resource is returned, which is the single category or module
				// wrapped by GetContextList.
				IEnumerator l_enum = l_avObjects.GetResources().GetEnumerator();
				if (l_enum.MoveNext())
				{
					return ((IATVisualObject)l_enum.Current);
				}
			}

			// Reached when GetContextList returns null or an empty container, for example for an
			// id that matches nothing.
			return null;
		}
		//........................................................
		public IATVisualResourceContainer GetContextList(
			ATVisualResourceContainer	a_logContainer, 
			string						a_objectID, 
			bool						a_recursive,
			LogResourceType				a_type)
		{
			ActionManagerLog			l_actionManagerLog = ActionManagerLog.Instance;
			ActionManagerLogModule		l_actionManagerModule = ActionManagerLogModule.Instance;
			ATVisualResourceContainer	l_modules;

			// The root container and every node below it are rebuilt on each call; nothing visual
			// is kept between calls.
			l_modules = new ATVisualResourceContainer(
				ResX.Ids_LogContainerName,
				ResX.Ids_LogContainerDescription,
				ATDirectoryServices.ContainerLogGuid.ToString(),
				"1564276897", 
				"Log.Modules", 
				l_actionManagerModule,
				string.Empty
			);
			//........................
			if (a_objectID == ATDirectoryServices.ContainerLogGuid.ToString())
			{
				// For the log container id, only the empty root is attached and modules are not
				// enumerated; the caller's container, possibly null, is returned.
				if (a_logContainer != null)
				{
					a_logContainer.AddChildResource(l_modules);
				}
				return a_logContainer;
			}
			//........................
			if (a_objectID.Length.Equals(0) && a_logContainer != null)
			{
				// The root is attached before the loop, so the modules added to it below still
				// appear under the caller's container.
				a_logContainer.AddChildResource(l_modules);
			}	
						
			// Sorting by DisplayName gives a stable tree order, independent of the Hashtable's
			// enumeration order.
			var l_sortedModules =
				from m in m_logModules.Values.Cast<ATLogModuleInfo>()
				orderby m.DisplayName
				select m;

			//........................
			foreach (ATLogModuleInfo l_module in l_sortedModules)
			{
				// Filter modules based on product id
				if (IsEssentialsProduct && 
					HasFlag((int)l_module.ProductMembership, c_productEssentials)
					||
					!IsEssentialsProduct &&
					HasFlag((int)l_module.ProductMembership, c_productStandard)
					)
				{
					// Filter modules based on server function id
					if (!IsEssentialsProduct ||
						HasEssentialsServerFunction((int)l_module.ServerFunctionsMembership))
					{
						// The module node's parent id is the root's id, and its own id is the
						// module's hash code string.
						ATVisualResourceContainer	l_module_av
							= new ATVisualResourceContainer(
							l_module.DisplayName,
							l_module.Description,
							"1564276897", 
							l_module.GetHashCode().ToString(),
							"Log.Module",
							l_actionManagerModule,
							string.Empty
							);
						l_modules.AddChildResource(l_module_av);

						// Categories are built before the module id check below, so a matched
						// module is returned complete.
						if (a_type == LogResourceType.All || a_type == LogResourceType.Categorys)
						{
							//........................
							foreach (ATLogCategoryInfo l_category in l_module.Categories)
							{
								// Filter categories based on product id
								if (
									(IsEssentialsProduct && HasFlag((int)l_category.ProductMembership, c_productEssentials))
									||
									(!IsEssentialsProduct && HasFlag((int)l_category.ProductMembership, c_productStandard))
									)
								{
									// Filter categories based on server function id
									if (
										(!IsEssentialsProduct)
										||
										HasEssentialsServerFunction((int)l_category.ServerFunctionsMembership)
										)
									{

										// The category node's parent id is the module's hash code
										// string, and its own id is the category's hash code
										// string.
										ATVisualResource l_category_av = new ATVisualResource(
										l_category.Description,
										l_category.Description,
										l_module.GetHashCode().ToString(),
										l_category.GetHashCode().ToString(),
										"Log.Category",
										l_actionManagerLog,
										string.Empty
										);
										// Falls back to the Off text when the category's level has
										// no entry; this relies on Off having been added in the
										// constructor.
										string l_logLevel = LogLevels[ATLogHandlerInfo.enLogLevel.Off].ToString();
										if (LogLevels.ContainsKey(l_category.GetLogHandlerInfo().LogLevel))
										{
											l_logLevel = LogLevels[l_category.GetLogHandlerInfo().LogLevel].ToString();
										}

										l_category_av.ObjectData = new CFGLogData(l_logLevel, l_category.GetLogHandlerInfo().Description);

										// Returns only this category; the partly filled module and
										// root nodes are discarded.
										if (a_objectID == l_category.GetHashCode().ToString())
										{
											return new ATVisualTransportContainer(l_category_av);
										}
										//........................
										// add category 
										l_module_av.AddChildResource(l_category_av);
									}
								}
							}
						}

						// With a_recursive, the caller's container receives the module's children
						// and the module node itself is returned; otherwise the module is wrapped.
						if (a_objectID == l_module.GetHashCode().ToString())
						{
							if (a_recursive)
							{
								if (a_logContainer != null)
								{
									a_logContainer.SetResources(l_module_av.GetResources());
								}
								return l_module_av;
							}
							return new ATVisualTransportContainer(l_module_av);
						}
					}
				}
			}
			//........................
			// if no specific module or category is requested, return the resource container
			// containing all modules
			if (a_objectID == "1564276897")
			{
				// The loop has finished here, so l_modules holds every module and category that
				// passed the filters.
				if (a_recursive)
				{
					if (a_logContainer != null)
					{
						a_logContainer.SetResources(l_modules.GetResources());
					}
					return l_modules;
				}
				return new ATVisualTransportContainer(l_modules);
			}
			//........................
			if (a_objectID.Length.Equals(0))
			{
				// Empty id: the caller's container, which now holds the filled root, is returned,
				// or null if none was given.
				return a_logContainer;
			}

			// An id that matches nothing yields an empty transport container rather than null.
			return new ATVisualTransportContainer();
		}

		//........................................................
		public ATLogCategoryInfo GetLogCategory(string a_objectID)
		{
			// Searches all cached categories without the product or server-function filters,
			// returning the first hash code match or null.
			IDictionaryEnumerator l_enum = m_logModules.GetEnumerator();

			while (l_enum.MoveNext())
			{
				ATLogModuleInfo l_module = (ATLogModuleInfo)l_enum.Value;

				foreach (ATLogCategoryInfo l_category in l_module.Categories)
				{
					if (a_objectID == l_category.GetHashCode().ToString())
					{
						return l_category;
					}
				}
			}
			return null;
		}
		//........................................................
		public ATLogModuleInfo GetLogModule(string a_objectID)
		{
			// Unfiltered linear search of the cached modules by hash code string.
			IDictionaryEnumerator l_enum = m_logModules.GetEnumerator();

			while (l_enum.MoveNext())
			{
				ATLogModuleInfo l_module = (ATLogModuleInfo)l_enum.Value;

				if (l_module.GetHashCode().ToString() == a_objectID)
				{
					return l_module;
				}
			}
			return null;
		}
		//........................................................
		public ATLogModuleInfo[] GetLogModules()
		{
			// Returned in Hashtable order, not sorted like the tree.
			return m_logModules.Values.Cast<ATLogModuleInfo>().ToArray();
		}
		//........................................................
		public ATLogModuleInfo GetLogModuleFromLogCategory(string a_objectID)
		{
			// Returns the module owning the first category whose hash code string matches, or
			// null.
			IDictionaryEnumerator l_enum = m_logModules.GetEnumerator();

			while (l_enum.MoveNext())
			{
				ATLogModuleInfo l_module = (ATLogModuleInfo)l_enum.Value;

				foreach (ATLogCategoryInfo l_category in l_module.Categories)
				{
					if (a_objectID == l_category.GetHashCode().ToString())
					{
						return l_module;
					}
				}
			}
			return null;
		}
		//........................................................
		public void LoadResources()
		{
			// A null id makes the overload clear and refill the whole cache.
			LoadResources(null);
		}
		//........................................................
		public void LoadResources(string a_moduleId)
		{
			// Modules are scanned until the first one returns a non-null ATLogManager; later
			// modules are not asked.
			IDictionaryEnumerator l_enumModule = ATLoaderServices.GetModules().GetEnumerator();
			ATLogManager l_logManager = null;

			while (l_enumModule.MoveNext())
			{
				LDAtlasModuleInfo l_moduleInfo = (LDAtlasModuleInfo)l_enumModule.Value;
				l_logManager = (ATLogManager) ATLoaderServices.GetObject(l_moduleInfo.Id, "ATLogManager");
				if (l_logManager != null)
				{
					break;
				}
			}

			// Without a log manager the cache is left as it was.
			if (l_logManager != null)
			{
				// get the logger information
				ArrayList l_logModules = l_logManager.GetLogInformation();

				//........................
				if (string.IsNullOrEmpty(a_moduleId))
				{
					// The indexer overwrites rather than throws, so a duplicate Id keeps the last
					// module reported.
					m_logModules.Clear();

					foreach (ATLogModuleInfo l_module in l_logModules)
					{
						m_logModules[l_module.Id] = l_module;
					}
				}
				else
				{
					// The entry is removed first; if the manager no longer reports this module, it
					// stays removed.
					m_logModules.Remove(a_moduleId);
					foreach (ATLogModuleInfo l_module in l_logModules)
					{
						if (a_moduleId.Equals(l_module.Id))
						{
							m_logModules[l_module.Id] = l_module;
							break;
						}
					}
				}
			}
		}
		//........................................................
		public void Reload()
		{
			// Null ids make the overload call the manager's parameterless Reload.
			Reload(null, null);
		}
		//........................................................
		public void Reload(string a_moduleId, string a_categoryId)
		{
			// send external reload request to all modules
			// Reload() from async received url call
			IDictionaryEnumerator l_enumModule = ATLoaderServices.GetModules().GetEnumerator();
			ATLogManager l_logManager = null;

			// We need only one call back here 
			while (l_enumModule.MoveNext())
			{
				LDAtlasModuleInfo l_moduleInfo = (LDAtlasModuleInfo)l_enumModule.Value;
				l_logManager = (ATLogManager) ATLoaderServices.GetObject(l_moduleInfo.Id, "ATLogManager");
				if (l_logManager != null)
				{
					break;
				}
			}

			if (l_logManager != null)
			{
				// Only when both ids are null or empty is a full reload requested; otherwise both
				// values are passed on as given.
				if (string.IsNullOrEmpty(a_moduleId) && string.IsNullOrEmpty(a_categoryId))
				{
					l_logManager.Reload();
				}
				else
				{
					l_logManager.Reload(a_moduleId, a_categoryId);
				}
			}
		}
	}
}

// Stand-in for the Atlas server: the log manager. It lists the modules' log categories with the
// handler settings in force; stored settings (ATLogHandlerData in the directory) come into force
// when the manager reloads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;
using CALBEREL.Atlas.Loader;

namespace CALBEREL.Atlas.Log
{
    [ATHostObject("ATLogManager")]
    public class ATLogManager
    {
        /// <summary>Settings in force that were read from the directory: key "module/category" -> handler info.</summary>
        private readonly Dictionary<string, ATLogHandlerInfo> m_settings = new Dictionary<string, ATLogHandlerInfo>(StringComparer.OrdinalIgnoreCase);

        public static ATLogManager Instance { get; } = new ATLogManager();

        private ATLogManager()
        {
            Reload();
        }

        /// <summary>The modules (ATLogModuleInfo) with their categories and the settings in force.</summary>
        public ArrayList GetLogInformation()
        {
            Hashtable loaderModules = ATLoaderServices.GetModules();
            Dictionary<string, string[]> registered = ATLogServices.GetCategories();

            // jedes Modul des Loaders loggt mindestens in seine Modul-Kategorie
            var categories = new Dictionary<string, SortedSet<string>>(StringComparer.OrdinalIgnoreCase);
            foreach (LDAtlasModuleInfo module in loaderModules.Values)
            {
                categories[module.Id] = new SortedSet<string>(StringComparer.OrdinalIgnoreCase) { module.Id + ".LogCategory.Module" };
            }

            foreach (KeyValuePair<string, string[]> entry in registered)
            {
                SortedSet<string> set;
                if (!categories.TryGetValue(entry.Key, out set))
                {
                    categories[entry.Key] = set = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
                }

                set.UnionWith(entry.Value);
            }

            var result = new ArrayList();
            foreach (KeyValuePair<string, SortedSet<string>> entry in categories.OrderBy(e => e.Key))
            {
                var loaderModule = loaderModules[entry.Key] as LDAtlasModuleInfo;
                string displayName = loaderModule == null || string.IsNullOrEmpty(loaderModule.Name) ? entry.Key : loaderModule.Name;
                var module = new ATLogModuleInfo(entry.Key, displayName, "Log categories of " + displayName);
                foreach (string category in entry.Value)
                {
                    module.Categories.Add(new ATLogCategoryInfo(entry.Key, category, CategoryDescription(category), GetHandlerInfo(entry.Key, category)));
                }

                result.Add(module);
            }

            return result;
        }

        /// <summary>The settings in force for a category (a copy).</summary>
        public ATLogHandlerInfo GetHandlerInfo(string a_moduleId, string a_categoryId)
        {
            string key = ATLogServices.GetHandlerKey(a_moduleId, a_categoryId);
            lock (m_settings)
            {
                ATLogHandlerInfo info;
                if (m_settings.TryGetValue(key, out info))
                {
                    return info.Clone();
                }
            }

            IATLogHandler handler = new ATLogEventHandlerWinEvent();
            handler.InitParameter(a_moduleId, a_categoryId);
            var parameters = new Hashtable();
            foreach (System.Data.DataRow row in handler.GetParameters().Tables[0].Rows)
            {
                parameters[row[0].ToString()] = row[1].ToString();
            }

            return new ATLogHandlerInfo(key, handler.GetType().FullName, handler.Name, parameters) { LogLevel = ATLogHandlerInfo.enLogLevel.Information };
        }

        /// <summary>Brings the stored settings of all categories into force.</summary>
        public void Reload()
        {
            List<ATLogHandlerInfo> stored = ReadStored(null);
            lock (m_settings)
            {
                m_settings.Clear();
                foreach (ATLogHandlerInfo info in stored)
                {
                    m_settings[info.Key] = info;
                }
            }
        }

        /// <summary>Brings the stored settings of one category into force (the defaults when none are stored).</summary>
        public void Reload(string a_moduleId, string a_categoryId)
        {
            string key = ATLogServices.GetHandlerKey(a_moduleId, a_categoryId);
            ATLogHandlerInfo info = ReadStored(key).FirstOrDefault();
            lock (m_settings)
            {
                if (info == null)
                {
                    m_settings.Remove(key);
                }
                else
                {
                    m_settings[key] = info;
                }
            }
        }

        private static List<ATLogHandlerInfo> ReadStored(string a_key)
        {
            var result = new List<ATLogHandlerInfo>();
            foreach (ATDirectoryObject entry in ATDirectoryServices.GetChildObjects(ATLogServices.LogHandlerParentGUID, new[] { ATLogServices.PropertyKey }, new[] { ATLogServices.ObjectClassLogHandler }, false))
            {
                var data = new ATLogHandlerData();
                data.Read(entry.ObjectGuid);
                data.PostRetrieve();
                if (data.Key == null || a_key != null && !a_key.Equals(data.Key, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                string[] keyParts = data.Key.Split('/');
                string className = data.ClassName;
                string description = className;
                try
                {
                    IATLogHandler handler = ATLogEventHandlerFactory.CreateHandler(keyParts[0], keyParts.Length > 1 ? keyParts[1] : string.Empty, className);
                    className = handler.GetType().FullName;
                    description = handler.Name;
                }
                catch (ArgumentException)
                {
                    // unbekannte Handler-Klasse: so übernehmen, wie gespeichert
                }

                result.Add(new ATLogHandlerInfo(data.Key, className, description, data.Parameters) { LogLevel = data.LogLevel });
            }

            return result;
        }

        private static string CategoryDescription(string a_categoryId)
        {
            const string marker = ".LogCategory.";
            int index = a_categoryId.IndexOf(marker, StringComparison.OrdinalIgnoreCase);
            return index < 0 ? a_categoryId : a_categoryId.Substring(index + marker.Length);
        }
    }
}

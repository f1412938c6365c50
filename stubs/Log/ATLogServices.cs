// Stand-in for the Atlas server: the logging services: the directory container of the stored
// log handler settings and the register of the log categories that the server's modules use.
using System;
using System.Collections.Generic;
using System.Linq;
using CALBEREL.Atlas.Directory;

namespace CALBEREL.Atlas.Log
{
    public static class ATLogServices
    {
        /// <summary>Directory container of the stored log handler settings (ATLogHandlerData).</summary>
        public static readonly ATGuid LogHandlerParentGUID = new ATGuid("00000000-0000-0000-0000-000000000253");

        public const string ObjectClassLogHandler = "calberelAtlasLogHandler";
        public const string PropertyKey = "calberelAtlasLogHandler_calberelAtlasKey";
        public const string PropertyClassName = "calberelAtlasLogHandler_calberelAtlasClassName";
        public const string PropertyLogLevel = "calberelAtlasLogHandler_calberelAtlasLogLevel";
        public const string PropertyParameter = "calberelAtlasLogHandler_calberelAtlasParameter";

        private static readonly Dictionary<string, SortedSet<string>> s_categories = new Dictionary<string, SortedSet<string>>(StringComparer.OrdinalIgnoreCase);

        static ATLogServices()
        {
            if (!ATDirectoryServices.ObjectExists(LogHandlerParentGUID))
            {
                ATDirectoryServices.CreateContainer(LogHandlerParentGUID, ATDirectoryServices.ContainerRootGuid, "LogHandlers");
            }

            // die Kategorien des Servers selbst
            RegisterCategory("Atlas", "Atlas.LogCategory.Loader");
            RegisterCategory("Atlas", "Atlas.LogCategory.Directory");
            RegisterCategory("DirectoryConnector", "DirectoryConnector.LogCategory.Service");
        }

        /// <summary>Notes a category that a module logs in (each logging object of the module calls this).</summary>
        public static void RegisterCategory(string a_moduleId, string a_categoryId)
        {
            if (string.IsNullOrEmpty(a_moduleId) || string.IsNullOrEmpty(a_categoryId))
            {
                return;
            }

            lock (s_categories)
            {
                SortedSet<string> categories;
                if (!s_categories.TryGetValue(a_moduleId, out categories))
                {
                    s_categories[a_moduleId] = categories = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
                }

                categories.Add(a_categoryId);
            }
        }

        /// <summary>The registered categories: module id -> category ids.</summary>
        public static Dictionary<string, string[]> GetCategories()
        {
            lock (s_categories)
            {
                return s_categories.ToDictionary(kv => kv.Key, kv => kv.Value.ToArray(), StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>The key of a category's handler settings: "module/category".</summary>
        public static string GetHandlerKey(string a_moduleId, string a_categoryId)
        {
            return a_moduleId + "/" + a_categoryId;
        }

        /// <summary>A hash of a text that stays the same from run to run (ids of the log tree).</summary>
        internal static int StableHash(string a_text)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in a_text ?? string.Empty)
                {
                    hash = (hash ^ c) * 16777619;
                }

                return (int)(hash & 0x7FFFFFFF);
            }
        }
    }
}

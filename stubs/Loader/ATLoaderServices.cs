// Stand-in for the Atlas server: the loader. It keeps the loaded modules and serves their
// objects by name; the host's own objects (module id "Atlas") are the classes marked with
// ATHostObjectAttribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALBEREL.Atlas.Loader
{
    public static class ATLoaderServices
    {
        public const string ModuleIdAtlas = "Atlas";
        public const string ObjectNameUserManager = "UserManager";
        public const string ObjectNameAdministratorManager = "AdministratorManager";
        public const string ObjectNameTeamDeskLicenseManager = "TeamDeskLicenseManager";

        private static readonly List<ATModuleInfo> s_modules = new List<ATModuleInfo>();
        private static Dictionary<string, Type> s_hostObjects;

        /// <summary>Creates the module, adds it to the loader's list and initialises and starts it.</summary>
        public static T LoadModule<T>() where T : ATModuleInfo, new()
        {
            var module = new T();
            lock (s_modules)
            {
                s_modules.RemoveAll(m => m.ModuleId == module.ModuleId);
                s_modules.Add(module);
            }

            if (module.Init() == ATModuleInitResult.OK)
            {
                module.Start();
            }

            return module;
        }

        public static IEnumerable<ATModuleInfo> GetModules()
        {
            lock (s_modules)
            {
                return s_modules.ToList();
            }
        }

        public static ATModuleState GetModuleState(string a_moduleId)
        {
            ATModuleInfo module = GetModules().FirstOrDefault(m => m.ModuleId == a_moduleId);
            return module == null ? ATModuleState.STOPPED : module.State;
        }

        public static object GetObject(string a_moduleId, string a_objectName)
        {
            if (a_moduleId == ModuleIdAtlas)
            {
                return GetHostObject(a_objectName);
            }

            ATModuleInfo module = GetModules().FirstOrDefault(m => m.ModuleId == a_moduleId);
            return module == null ? null : module.GetObject(a_objectName);
        }

        private static object GetHostObject(string a_objectName)
        {
            if (s_hostObjects == null)
            {
                s_hostObjects = typeof(ATLoaderServices).Assembly.GetTypes()
                    .SelectMany(t => t.GetCustomAttributes<ATHostObjectAttribute>().Select(a => new { a.ObjectName, Type = t }))
                    .ToDictionary(x => x.ObjectName, x => x.Type);
            }

            Type type;
            if (!s_hostObjects.TryGetValue(a_objectName, out type))
            {
                return null;
            }

            return type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                ?? type.GetField("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
        }
    }
}

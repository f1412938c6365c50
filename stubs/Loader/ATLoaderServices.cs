// Stand-in for the Atlas server: the loader. It keeps the loaded modules and serves their
// objects by name; the host's own objects (module id "Atlas") are the classes marked with
// ATHostObjectAttribute. The host's own modules ("Atlas", "DirectoryConnector") are in its
// module list from the start and serve the host's objects. The host's settings give a module's
// installed setup id ("ATLoaderServices.SetupIdOld.<module id>", 0: a new installation) and the
// state of the host's own modules ("ATLoaderServices.ModuleState.<module id>", RUNNING by default).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALBEREL.Atlas.Loader
{
    public static class ATLoaderServices
    {
        public const string ModuleIdAtlas = "Atlas";
        public const string ModuleIdDirectoryConnector = "DirectoryConnector";
        public const string ObjectNameUserManager = "UserManager";
        public const string ObjectNameAdministratorManager = "AdministratorManager";
        public const string ObjectNameTeamDeskLicenseManager = "TeamDeskLicenseManager";

        private static readonly List<ATModuleInfo> s_modules = new List<ATModuleInfo>();
        private static readonly LDAtlasModuleInfo[] s_hostModules =
        {
            new LDAtlasModuleInfo(ModuleIdAtlas, "Atlas Server", HostModuleState(ModuleIdAtlas)),
            new LDAtlasModuleInfo(ModuleIdDirectoryConnector, "Directory Connector", HostModuleState(ModuleIdDirectoryConnector)),
        };
        private static Dictionary<string, Type> s_hostObjects;

        /// <summary>Creates the module, adds it to the loader's list and initialises and starts it.</summary>
        public static T LoadModule<T>() where T : ATModuleInfo, new()
        {
            var module = new T();
            module.SetupIdOld = Config.ATAppSettings.GetInt("ATLoaderServices.SetupIdOld." + module.ModuleId, 0);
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

        /// <summary>The loader's module list: module id -> LDAtlasModuleInfo, the host's own modules included.</summary>
        public static Hashtable GetModules()
        {
            var result = new Hashtable();
            foreach (LDAtlasModuleInfo module in s_hostModules)
            {
                result[module.Id] = module;
            }

            foreach (ATModuleInfo module in LoadedModules())
            {
                result[module.ModuleId] = new LDAtlasModuleInfo(module);
            }

            return result;
        }

        public static ATModuleState GetModuleState(string a_moduleId)
        {
            LDAtlasModuleInfo module = a_moduleId == null ? null : GetModules()[a_moduleId] as LDAtlasModuleInfo;
            return module == null ? ATModuleState.STOPPED : module.State;
        }

        public static object GetObject(string a_moduleId, string a_objectName)
        {
            if (s_hostModules.Any(m => m.Id == a_moduleId))
            {
                return GetHostObject(a_objectName);
            }

            ATModuleInfo module = LoadedModules().FirstOrDefault(m => m.ModuleId == a_moduleId);
            return module == null ? null : module.GetObject(a_objectName);
        }

        private static ATModuleState HostModuleState(string a_moduleId)
        {
            ATModuleState state;
            return Enum.TryParse(Config.ATAppSettings.Get("ATLoaderServices.ModuleState." + a_moduleId, null), true, out state) ? state : ATModuleState.RUNNING;
        }

        private static List<ATModuleInfo> LoadedModules()
        {
            lock (s_modules)
            {
                return s_modules.ToList();
            }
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

            return type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
        }
    }
}

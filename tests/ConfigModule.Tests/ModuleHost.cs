using System;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Visualization;
using Xunit;

// The module and the stand-in keep one server's state per process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigModule.Tests
{
    /// <summary>
    /// Starts the configuration module once, as the example host does, and reaches its managers by
    /// the names the module hands out.
    /// </summary>
    internal static class ModuleHost
    {
        private static readonly Lazy<ConfigModuleInfo> s_module = new Lazy<ConfigModuleInfo>(ATLoaderServices.LoadModule<ConfigModuleInfo>);

        public static ConfigModuleInfo Module => s_module.Value;

        public static IATVisualActionManager Manager(string a_name) => (IATVisualActionManager)Module.GetObject(a_name);

        public static T Parameter<T>(string a_manager, string a_actionId, string a_containerId, string a_objectId) where T : class
        {
            return (T)Manager(a_manager).GetActionParameter(a_containerId, a_objectId, a_actionId);
        }

        public static IATVisualActionResult Run(string a_manager, string a_objectType, string a_actionId, string a_containerId, string a_objectId, IATVisualParamObject a_param)
        {
            return Manager(a_manager).ExecuteAction(a_containerId, a_objectId, a_objectType, a_actionId, a_param);
        }

        /// <summary>The result is OK; else the error's text is the message.</summary>
        public static IATVisualActionResult Ok(IATVisualActionResult a_result)
        {
            Assert.True(a_result.Result == ATVisualServices.EnActionResult.OK, (a_result.Param as ATVisualParamObjectError)?.Message);
            return a_result;
        }

        /// <summary>The result is an error; its text is returned.</summary>
        public static string Error(IATVisualActionResult a_result)
        {
            Assert.Equal(ATVisualServices.EnActionResult.Error, a_result.Result);
            return ((ATVisualParamObjectError)a_result.Param).Message;
        }
    }
}

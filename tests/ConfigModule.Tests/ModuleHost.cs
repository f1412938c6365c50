using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Telephony.Config;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.Branch;
using CALBEREL.Atlas.Visualization.Config.ConfigGroup;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using CALBEREL.Atlas.Visualization.Config.User;
using Xunit;

// The module and the stand-in keep one server's state per process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfigModule.Tests
{
    /// <summary>
    /// Starts the configuration module once, as the example host does, and reaches its managers by
    /// the names the module hands out; makes the objects that the tests of several areas work on.
    /// </summary>
    internal static class ModuleHost
    {
        /// <summary>
        /// Every action of the module's listings and containers goes through this manager unless a
        /// test names another.
        /// </summary>
        public const string Container = "ActionManager.Container";
        /// <summary>
        /// The same id serves as both container and object for the organisation root's actions.
        /// </summary>
        public const string OrgRoot = "00000000-0000-0000-0000-000000000201";

        /// <summary>
        /// The module is loaded once per process on first use. Lazy's default mode lets only one
        /// thread load it. If loading throws, every later access rethrows that same exception.
        /// </summary>
        private static readonly Lazy<ConfigModuleInfo> s_module = new Lazy<ConfigModuleInfo>(ATLoaderServices.LoadModule<ConfigModuleInfo>);

        public static ConfigModuleInfo Module => s_module.Value;

        /// <summary>
        /// The object is fetched by name on every access. The cast throws if the name yields
        /// another kind of object.
        /// </summary>
        public static ICFGResourceExplorer Explorer => (ICFGResourceExplorer)Module.GetObject("CFGDefines.ResourceExplorer");

        public static IATVisualActionManager Manager(string a_name) => (IATVisualActionManager)Module.GetObject(a_name);

        public static T Parameter<T>(string a_manager, string a_actionId, string a_containerId, string a_objectId) where T : class
        {
            // The manager takes container, object, action, but this helper takes the action first.
            // Keep the order when calling either.
            return (T)Manager(a_manager).GetActionParameter(a_containerId, a_objectId, a_actionId);
        }

        public static IATVisualActionResult Run(string a_manager, string a_objectType, string a_actionId, string a_containerId, string a_objectId, IATVisualParamObject a_param)
        {
            // The manager's order is container, object, object type, action, parameter.
            return Manager(a_manager).ExecuteAction(a_containerId, a_objectId, a_objectType, a_actionId, a_param);
        }

        /// <summary>The result is OK; else the error's text is the message.</summary>
        public static IATVisualActionResult Ok(IATVisualActionResult a_result)
        {
            // The message is null when Param is not an error object, so a failure then shows no
            // text.
            Assert.True(a_result.Result == ATVisualServices.EnActionResult.OK, (a_result.Param as ATVisualParamObjectError)?.Message);
            return a_result;
        }

        /// <summary>The result is an error; its text is returned.</summary>
        public static string Error(IATVisualActionResult a_result)
        {
            Assert.Equal(ATVisualServices.EnActionResult.Error, a_result.Result);
            // The cast throws if an error result carries anything but an error object.
            return ((ATVisualParamObjectError)a_result.Param).Message;
        }

        /// <summary>A name no other object has, headed by the name of the calling test file.</summary>
        public static string Unique([CallerFilePath] string a_file = "") => Path.GetFileNameWithoutExtension(a_file) + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>A call number no other line has.</summary>
        public static string Digits() => "7" + Math.Abs(Guid.NewGuid().GetHashCode() % 100000000).ToString("D8");

        /// <summary>What the container's listing shows.</summary>
        public static List<IATVisualObject> Listing(string a_id, string a_type, IATVisualFilter a_filter = null)
        {
            // The resources are enumerated here, once; the list does not follow later changes to
            // the container.
            return Explorer.GetContextList(a_id, a_type, false, ATVisualResourceTypes.Resources, true, a_filter).GetResources().ToList();
        }

        /// <summary>The module's filter of the listing, with the one element set.</summary>
        public static IATVisualFilter Filter(string a_type, string a_element, string a_value)
        {
            IATVisualFilter filter = Explorer.GetFilterObject(a_type);
            filter.GetFilterElement(a_element).FilterValue = a_value;
            return filter;
        }

        /// <summary>Every node of the super administrator's tree below the node (below the root when none).</summary>
        public static IEnumerable<IATVisualObject> Tree(IATVisualObject a_node = null)
        {
            // Without a node, the tree is read from the root.
            a_node = a_node ?? (IATVisualObject)Explorer.GetContextList(true, ATVisualResourceTypes.Container, false);
            // Each node comes before its own descendants. Nodes that are not containers add
            // nothing. SelectMany is deferred, so the tree is read when the result is enumerated,
            // not when Tree is called.
            return a_node is ATVisualResourceContainer container ? container.GetResources().SelectMany(c => new[] { c }.Concat(Tree(c))) : Enumerable.Empty<IATVisualObject>();
        }

        /// <summary>Runs a_run in a server of its own (an application domain) whose host settings are the tests' own with the one
        /// appSetting set to the value; what a_run stores as the domain's data "Result" is returned.</summary>
        public static object InServer(string a_key, string a_value, CrossAppDomainDelegate a_run)
        {
            // The tests' own configuration file must have an appSettings element, or this throws.
            XDocument settings = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // Every entry with the key is removed, duplicates included, so exactly one remains
            // after the next line.
            settings.Root.Element("appSettings").Elements("add").Where(e => (string)e.Attribute("key") == a_key).Remove();
            settings.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", a_key), new XAttribute("value", a_value)));
            // GetTempFileName already creates the file; Save overwrites it.
            string config = Path.GetTempFileName();
            settings.Save(config);
            // The same ApplicationBase loads the same assemblies. The new domain reads the copied
            // configuration when it starts.
            AppDomain server = AppDomain.CreateDomain("Server", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // The delegate is carried into the other domain, so a_run should capture no
                // locals. Its result can only come back through the domain data, and must be
                // serializable to cross.
                server.DoCallBack(a_run);
                // The data is read before the domain is unloaded.
                return server.GetData("Result");
            }
            finally
            {
                // The domain is unloaded and the file deleted even when a_run throws.
                AppDomain.Unload(server);
                File.Delete(config);
            }
        }

        /// <summary>Waits up to ten seconds for a job that runs in the background.</summary>
        public static bool Eventually(Func<bool> a_done)
        {
            // Up to 100 waits of 100 ms give about ten seconds. a_done is called at most 101
            // times, once more after the last wait.
            for (int i = 0; i < 100 && !a_done(); i++)
            {
                Thread.Sleep(100);
            }

            return a_done();
        }

        /// <summary>Runs the job with the given client signed in, then signs the built-in super administrator in again.</summary>
        public static void SignedIn(string a_userGuid, Action a_job)
        {
            // The identity is replaced for the whole process's calls until the finally block runs.
            ATAuthenticationServices.ClientIdentity = new ATClientIdentity(new ATGuid(a_userGuid), "Client " + a_userGuid);
            try
            {
                a_job();
            }
            finally
            {
                // This restores the built-in administrator, not whatever identity was set before
                // the call, even when the job fails.
                ATAuthenticationServices.ClientIdentity = new ATClientIdentity(ATAuthenticationServices.BuiltinAdministratorGuid, "Administrator");
            }
        }

        /// <summary>A new branch (ContainerOrganizationRoot.ActionIdBranchNew); its GUID.</summary>
        public static string NewBranch(string a_name, Action<CFGBranch> a_set = null)
        {
            // The organisation root is both container and object of the new branch.
            var param = Parameter<CFGBranch>(Container, "ContainerOrganizationRoot.ActionIdBranchNew", OrgRoot, OrgRoot);
            param.Name = a_name;
            a_set?.Invoke(param);
            // The action's result carries the created branch, whose Id is the new GUID.
            return ((CFGBranch)Ok(Run(Container, "ContainerOrganizationRoot.ObjectType", "ContainerOrganizationRoot.ActionIdBranchNew", OrgRoot, OrgRoot, param)).Param).Id;
        }

        /// <summary>The config groups of a path "Branch[/Group...]" (ConfigGroup.ActionIdGetFromPath), joined by ','; a branch's path gives its default group.</summary>
        public static string FromPath(string a_path)
        {
            // The path is passed as the object id; the object type is left null.
            return ((ATVisualParamString)Ok(Run(Container, null, "ConfigGroup.ActionIdGetFromPath", OrgRoot, a_path, null)).Param).Value;
        }

        public static IATVisualActionResult RunNewConfigGroup(string a_branch, string a_name)
        {
            // The branch is the object; the organisation root stays the container.
            var param = Parameter<CFGConfigGroup>(Container, "ConfigGroup.ActionNew", OrgRoot, a_branch);
            param.Name = a_name;
            return Run(Container, "Branch.ObjectType", "ConfigGroup.ActionNew", OrgRoot, a_branch, param);
        }

        /// <summary>A new config group of the branch (ConfigGroup.ActionNew); its GUID.</summary>
        public static string NewConfigGroup(string a_branch, string a_name) => ((CFGConfigGroup)Ok(RunNewConfigGroup(a_branch, a_name)).Param).Id;

        /// <summary>Creates a user (User.ActionNew) in the config group, or in the default group of the branch, with the password "Start123".</summary>
        public static IATVisualActionResult CreateUser(string a_group, string a_lastName, Action<CFGUser> a_set = null)
        {
            // The group is passed as both container and object.
            var param = Parameter<CFGUser>(Container, "User.ActionNew", a_group, a_group);
            param.FirstName = "Anna";
            param.LastName = a_lastName;
            // A unique account name lets any number of users be made without clashing.
            param.AccountName = Unique();
            param.Password = param.PasswordConfirm = "Start123";
            // a_set runs last, so it can override any of the defaults above.
            a_set?.Invoke(param);
            return Run(Container, "ConfigGroup.ObjectType", "User.ActionNew", a_group, a_group, param);
        }

        /// <summary>A new user, see CreateUser; its GUID.</summary>
        public static string NewUser(string a_group, string a_lastName, Action<CFGUser> a_set = null)
        {
            return ((ATVisualParamGuid)Ok(CreateUser(a_group, a_lastName, a_set)).Param).Value.ToString();
        }

        /// <summary>The users whose voicemail PIN breaks the PIN policy, by the extended search.</summary>
        public static List<string> PinViolators()
        {
            // The search's own id, passed as both container and object.
            const string search = "00000000-0000-0000-0000-0000000002C0";
            var param = new CFGExtendedSearch { SearchFilterType = "VoicemailPINSecurity", VoicemailPinSecurityCategory = "*" };
            var result = (CFGExtendedSearch)Ok(Run("ActionManager.ExtendedSearch", "ExtendedSearch.ObjectType", "ExtendedSearch.ActionIdSearch", search, search, param)).Param;
            // The first table's ObjectID column holds the user GUIDs.
            return result.SearchResult.Tables[0].Rows.Cast<DataRow>().Select(r => r["ObjectID"].ToString()).ToList();
        }

        /// <summary>A new PBX made by the telephony module's PBX container; its GUID.</summary>
        public static ATGuid NewPBX(string a_name, ATTPBXType a_type, bool a_inactive = false)
        {
            const string manager = "ActionManager.TelConfig.PBXContainerFixnet";
            // The PBX container's actions take empty container and object ids.
            var param = Parameter<CFGPBXParam>(manager, "PBX.ActionIdNew", string.Empty, string.Empty);
            param.Name = a_name;
            param.PbxType = (int)a_type;
            param.Inactive = a_inactive;
            param.HostIPAddress = "127.0.0.1";
            param.HostSIPURI = "sip:pbx@127.0.0.1";
            // The result is only checked, not read. The new PBX's GUID is found by its name
            // afterwards.
            Ok(Run(manager, "PBX.Container", "PBX.ActionIdNew", string.Empty, string.Empty, param));
            // Only exact name matches are kept. Single throws if none or more than one PBX has the
            // name, hence the unique names in the tests.
            return ATTPBXManager.Instance.Query(ATTPBXQueryParam.Name, a_name).Cast<ATTPBXObjectSerial>().Single(p => p.Name == a_name).Guid;
        }

        /// <summary>A line of the PBX as the PBX's line synchronisation leaves it in the server's directory (no action of the module makes one); its GUID.</summary>
        public static ATGuid NewPBXLine(ATGuid a_pbx, string a_address, string a_name = null)
        {
            var line = new ATTPBXLineObjectSerial { Guid = ATGuid.NewGuid(), PBXGuid = a_pbx, Name = a_name ?? "Line " + a_address, LineAddress = a_address };
            ATTPBXLineManager.Instance.Create(line);
            return line.Guid;
        }
    }
}

// The example host: does the Atlas server's part for the configuration module. It loads
// ConfigModuleInfo through the stand-in's loader, signs in as the built-in super administrator and
// runs the commands it reads from standard input, one a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;

namespace ConfigHost
{
    internal static class Program
    {
        private static ConfigModuleInfo s_module;

        private static int Main()
        {
            s_module = ATLoaderServices.LoadModule<ConfigModuleInfo>();
            ATAuthenticationServices.ClientIdentity = new ATClientIdentity(ATAuthenticationServices.BuiltinAdministratorGuid, "Administrator");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                try
                {
                    Run(Regex.Matches(line, "(?:[^\\s\"]+|\"[^\"]*\")+").Cast<Match>().Select(m => m.Value.Replace("\"", string.Empty)).ToArray());
                }
                catch (Exception e)
                {
                    Console.WriteLine("ERROR: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.Message : e.Message));
                }
            }

            s_module.Stop();
            return 0;
        }

        private static void Run(string[] a_args)
        {
            var explorer = (ICFGResourceExplorer)s_module.GetObject("CFGDefines.ResourceExplorer");
            switch (a_args[0])
            {
                case "tree":
                    PrintTree((IATVisualObject)explorer.GetContextList(true, ATVisualResourceTypes.Container, false), 0);
                    break;
                case "list":
                    IATVisualFilter filter = explorer.GetFilterObject(a_args[2]);
                    foreach (KeyValuePair<string, string> setting in Settings(a_args, 3))
                    {
                        filter.GetFilterElement(setting.Key).FilterValue = setting.Value;
                    }

                    foreach (IATVisualObject resource in Children(explorer.GetContextList(a_args[1], a_args[2], false, ATVisualResourceTypes.Resources, false, filter)))
                    {
                        Console.WriteLine("{0} {1} {2}", resource.ID, resource.ObjectType, resource.Name);
                    }

                    break;
                case "get":
                    PrintFields(Manager(a_args[1]).GetActionParameter(a_args[3], a_args[4], a_args[2]));
                    break;
                case "run":
                    IATVisualActionManager manager = Manager(a_args[1]);
                    IATVisualParamObject param = manager.GetActionParameter(a_args[4], a_args[5], a_args[3]);
                    foreach (KeyValuePair<string, string> setting in Settings(a_args, 6))
                    {
                        SetField(param, setting.Key, setting.Value);
                    }

                    IATVisualActionResult result = manager.ExecuteAction(a_args[4], a_args[5], a_args[2], a_args[3], param);
                    Console.WriteLine(result.Result == ATVisualServices.EnActionResult.OK ? "OK" : "ERROR: " + result.Param);
                    if (result.Result == ATVisualServices.EnActionResult.OK)
                    {
                        PrintFields(result.Param);
                    }

                    break;
                case "call":
                    MethodInfo method = typeof(ICFGResourceExplorerContract).GetMethods().First(m => m.Name == a_args[1] && m.GetParameters().Length == a_args.Length - 2);
                    object[] values = method.GetParameters().Select((p, i) => FromText(a_args[i + 2], p.ParameterType)).ToArray();
                    Console.WriteLine(Text(method.Invoke(explorer, values)));
                    break;
                default:
                    throw new ArgumentException("Unknown command: " + a_args[0]);
            }
        }

        private static IATVisualActionManager Manager(string a_name)
        {
            return s_module.GetObject(a_name) as IATVisualActionManager ?? throw new ArgumentException("Unknown manager: " + a_name);
        }

        private static IEnumerable<KeyValuePair<string, string>> Settings(string[] a_args, int a_first)
        {
            return a_args.Skip(a_first).Select(a => a.Split(new[] { '=' }, 2)).Select(p => new KeyValuePair<string, string>(p[0], p.Length > 1 ? p[1] : string.Empty));
        }

        private static IEnumerable<IATVisualObject> Children(object a_container)
        {
            return a_container is ATVisualResourceContainer container ? container.GetResources() : Enumerable.Empty<IATVisualObject>();
        }

        private static void PrintTree(IATVisualObject a_node, int a_depth)
        {
            foreach (IATVisualObject child in Children(a_node))
            {
                Console.WriteLine("{0}{1} {2} {3}", new string(' ', a_depth * 2), child.ID, child.ObjectType, child.Name);
                PrintTree(child, a_depth + 1);
            }
        }

        private static void PrintFields(IATVisualParamObject a_param)
        {
            if (a_param is ATVisualParamGeneric generic)
            {
                foreach (KeyValuePair<string, object> entry in generic.Values)
                {
                    Console.WriteLine("{0} = {1}", entry.Key, Text(entry.Value));
                }

                return;
            }

            foreach (PropertyInfo property in a_param == null ? new PropertyInfo[0] : a_param.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0 && property.DeclaringType != typeof(ATVisualParamObject))
                {
                    Console.WriteLine("{0} = {1}", property.Name, Text(property.GetValue(a_param)));
                }
            }
        }

        private static void SetField(IATVisualParamObject a_param, string a_name, string a_value)
        {
            if (a_param is ATVisualParamGeneric generic)
            {
                generic[a_name] = a_value;
                return;
            }

            PropertyInfo property = a_param.GetType().GetProperty(a_name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                ?? throw new ArgumentException("Unknown field: " + a_name);
            property.SetValue(a_param, FromText(a_value, property.PropertyType));
        }

        private static object FromText(string a_value, Type a_type)
        {
            if (a_type == typeof(ATGuid))
            {
                return new ATGuid(a_value);
            }

            return a_type.IsEnum ? Enum.Parse(a_type, a_value, true) : TypeDescriptor.GetConverter(a_type).ConvertFromString(null, CultureInfo.InvariantCulture, a_value);
        }

        private static string Text(object a_value)
        {
            if (a_value is IDictionary dictionary)
            {
                return string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + ": " + Text(dictionary[k])));
            }

            if (a_value is IEnumerable items && !(a_value is string))
            {
                return string.Join(", ", items.Cast<object>().Select(Text));
            }

            return a_value is ATVisualListItem item ? item.Key + (item.Selected ? "*" : string.Empty) + " " + item.Value : Convert.ToString(a_value, CultureInfo.InvariantCulture);
        }
    }
}

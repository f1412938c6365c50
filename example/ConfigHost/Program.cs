// The example host: does the Atlas server's part for the configuration module. It loads
// ConfigModuleInfo through the stand-in's loader, signs in as the built-in super administrator and
// runs the commands it reads from standard input, one a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CALBEREL.Atlas;
using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.Loader;
using CALBEREL.Atlas.Security;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Wcf.Contracts.Config;

namespace ConfigHost
{
    /// <summary>
    /// Runs the command loop: Main tokenizes each input line and Run dispatches on its first word,
    /// using the reflection helpers below to turn words into typed values and objects back into
    /// text.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Loaded once in Main; every command reaches the resource explorer and the action managers
        /// by name through it.
        /// </summary>
        private static ConfigModuleInfo s_module;

        // the object the last call returned: the argument of a class type of the next call
        private static object s_last;

        private static int Main()
        {
            // Commands run as the built-in administrator until a signin command replaces
            // ClientIdentity.
            s_module = ATLoaderServices.LoadModule<ConfigModuleInfo>();
            ATAuthenticationServices.ClientIdentity = new ATClientIdentity(ATAuthenticationServices.BuiltinAdministratorGuid, "Administrator");

            string line;
            // ReadLine gives null at end of input, which ends the loop; blank lines and lines
            // starting with # are skipped.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                try
                {
                    // A word is a run of non-space characters in which quoted parts may hold
                    // spaces; the quotes are then removed, so Name="New York" becomes the single
                    // word Name=New York, and "" alone gives an empty word, which run uses to
                    // leave word 5 empty.
                    Run(Regex.Matches(line, "(?:[^\\s\"]+|\"[^\"]*\")+").Cast<Match>().Select(m => m.Value.Replace("\"", string.Empty)).ToArray());
                }
                catch (Exception e)
                {
                    // A failing line does not stop the loop; exceptions thrown inside members
                    // called by reflection arrive wrapped in TargetInvocationException, so the
                    // inner message is printed instead.
                    Console.WriteLine("ERROR: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.Message : e.Message));
                }
            }

            // Reached once input ends, since every exception from a line is caught above.
            s_module.Stop();
            return 0;
        }

        /// <summary>
        /// A command with too few words fails on the array index, and Main prints that error.
        /// </summary>
        private static void Run(string[] a_args)
        {
            // The explorer is looked up again for every command.
            var explorer = (ICFGResourceExplorer)s_module.GetObject("CFGDefines.ResourceExplorer");
            switch (a_args[0])
            {
                case "tree":
                    // tree prints the containers from the root, indented by depth.
                    PrintTree((IATVisualObject)explorer.GetContextList(true, ATVisualResourceTypes.Container, false), 0);
                    break;
                case "list":
                    // list PARENT X FIELD=VALUE...: the settings from word 3 on set filter
                    // elements by name before the listing is fetched.
                    IATVisualFilter filter = explorer.GetFilterObject(a_args[2]);
                    foreach (KeyValuePair<string, string> setting in Settings(a_args, 3))
                    {
                        filter.GetFilterElement(setting.Key).FilterValue = setting.Value;
                    }

                    foreach (IATVisualObject resource in Children(explorer.GetContextList(a_args[1], a_args[2], false, ATVisualResourceTypes.Resources, false, filter)))
                    {
                        Console.WriteLine(Text(resource));
                    }

                    break;
                case "get":
                    // Words 3 and 4 go first and word 2 last, the same order run passes them in.
                    PrintFields(Manager(a_args[1]).GetActionParameter(a_args[3], a_args[4], a_args[2]));
                    break;
                case "run":
                    IATVisualActionManager manager = Manager(a_args[1]);
                    IATVisualParamObject param = Parameter(explorer, manager, a_args);
                    // Settings start at word 6; those starting with @ are options read by
                    // Parameter, and the rest set fields of the parameter object.
                    foreach (KeyValuePair<string, string> setting in Settings(a_args, 6).Where(s => !s.Key.StartsWith("@")))
                    {
                        SetField(param, setting.Key, setting.Value);
                    }

                    IATVisualActionResult result = manager.ExecuteAction(a_args[4], a_args[5], a_args[2], a_args[3], param);
                    // On failure the result's Param goes through string concatenation, so its
                    // ToString is printed; on success its fields are listed.
                    Console.WriteLine(result.Result == ATVisualServices.EnActionResult.OK ? "OK" : "ERROR: " + result.Param);
                    if (result.Result == ATVisualServices.EnActionResult.OK)
                    {
                        PrintFields(result.Param);
                    }

                    break;
                case "call":
                    // the words for the parameters given as text, then Field=Value of the class argument (the last call's object)
                    MethodInfo method = typeof(ICFGResourceExplorerContract).GetInterfaces().Concat(new[] { typeof(ICFGResourceExplorerContract) }).SelectMany(t => t.GetMethods())
                        .First(m => m.Name == a_args[1] && (m.GetParameters().All(p => Textual(Plain(p))) ? m.GetParameters().Length == a_args.Length - 2 : m.GetParameters().Count(p => Textual(Plain(p))) <= a_args.Length - 2));
                    int word = 2;
                    // Only textual parameters consume words, parsed by their plain type; every
                    // other parameter receives the same object, s_last.
                    object[] values = method.GetParameters().Select(p => Textual(Plain(p)) ? FromText(a_args[word++], Plain(p)) : s_last).ToArray();
                    // The words after the textual arguments set fields on s_last before the call,
                    // so the class argument carries them; with no earlier object SetField throws.
                    foreach (KeyValuePair<string, string> setting in Settings(a_args, word))
                    {
                        SetField(s_last, setting.Key, setting.Value);
                    }

                    object returned = method.Invoke(explorer, values);
                    // A void method keeps the earlier object, so several calls can act on it in
                    // turn.
                    s_last = method.ReturnType == typeof(void) ? s_last : returned;
                    Console.WriteLine(Text(returned));
                    // Invoke writes ref and out results back into the values array, so they are
                    // printed from there.
                    foreach (ParameterInfo parameter in method.GetParameters().Where(p => p.ParameterType.IsByRef))
                    {
                        Console.WriteLine("{0} = {1}", parameter.Name, Text(values[parameter.Position]));
                    }

                    break;
                case "signin":
                    // Matches the account name ignoring case, or the exact text of the
                    // administrator's GUID.
                    ATAdministrator admin = CALBEREL.Atlas.Config.Base.Administrator.AdministratorManager.AdminQueryAll()
                        .FirstOrDefault(a => string.Equals(a.AccountName, a_args[1], StringComparison.OrdinalIgnoreCase) || a.ObjectGuid.ToString() == a_args[1]);
                    if (admin == null && !ATGuid.IsValidGuid(a_args[1]))
                    {
                        throw new ArgumentException("Unknown administrator: " + a_args[1]);
                    }

                    // A valid GUID that matches no administrator still signs in, using the given
                    // text as the name.
                    ATAuthenticationServices.ClientIdentity = admin == null ? new ATClientIdentity(new ATGuid(a_args[1]), a_args[1]) : new ATClientIdentity(admin.ObjectGuid, admin.AccountName);
                    Console.WriteLine("{0} {1}", ATAuthenticationServices.ClientIdentity.UserGuid, admin == null ? "(no administrator)" : admin.AccountName);
                    break;
                default:
                    throw new ArgumentException("Unknown command: " + a_args[0]);
            }
        }

        private static IATVisualActionManager Manager(string a_name)
        {
            // A null result and an object that is not an action manager both give the same error.
            return s_module.GetObject(a_name) as IATVisualActionManager ?? throw new ArgumentException("Unknown manager: " + a_name);
        }

        /// <summary>The parameter of run: the selection (@select), NAME's (@param: an action ID, MANAGER/ACTIONID or a class) or the action's own.</summary>
        private static IATVisualParamObject Parameter(ICFGResourceExplorer a_explorer, IATVisualActionManager a_manager, string[] a_args)
        {
            // ToDictionary throws on a repeated key, so giving @select or @param twice fails.
            Dictionary<string, string> options = Settings(a_args, 6).Where(s => s.Key.StartsWith("@")).ToDictionary(s => s.Key, s => s.Value);
            string name;
            if (options.TryGetValue("@select", out name))
            {
                // the objects selected in the listing of the object the action runs on
                string parent = a_args[5].Length > 0 ? a_args[5] : a_args[4];
                List<IATVisualObject> listed = Children(a_explorer.GetContextList(parent, a_args[2], false, ATVisualResourceTypes.Resources, false)).ToList();
                // Each ID gets the object type of the listed resource with that ID, or an empty
                // type when none is listed.
                return new ATVisualParamObjectMultiSelect(name.Split(',').Select(id => new ATVisualObjectInfo(id, parent, listed.Where(r => r.ID == id).Select(r => r.ObjectType).FirstOrDefault() ?? string.Empty)));
            }

            // @param is looked up as a type by short or full name in the two assemblies; a name
            // that is no type is used as an action ID below.
            Type type = options.TryGetValue("@param", out name) ? new[] { typeof(ConfigModuleInfo).Assembly, typeof(ATVisualParamObject).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name || t.FullName == name) : null;
            try
            {
                // MANAGER/ACTIONID: that action's parameter from another manager
                string[] action = (name ?? a_args[3]).Split('/');
                return type != null ? (IATVisualParamObject)Create(type, null) : (action.Length > 1 ? Manager(action[0]) : a_manager).GetActionParameter(a_args[4], a_args[5], action.Last());
            }
            catch (Exception) when (name == null)
            {
                return null;
            }
        }

        private static IEnumerable<KeyValuePair<string, string>> Settings(string[] a_args, int a_first)
        {
            // Splits at the first '=' only, so "Name=a=b" sets Name to "a=b", and a word without
            // '=' gives an empty value.
            return a_args.Skip(a_first).Select(a => a.Split(new[] { '=' }, 2)).Select(p => new KeyValuePair<string, string>(p[0], p.Length > 1 ? p[1] : string.Empty));
        }

        private static IEnumerable<IATVisualObject> Children(object a_container)
        {
            // Anything that is not a container has no children, which ends the recursion in
            // PrintTree.
            return a_container is ATVisualResourceContainer container ? container.GetResources() : Enumerable.Empty<IATVisualObject>();
        }

        private static void PrintTree(IATVisualObject a_node, int a_depth)
        {
            foreach (IATVisualObject child in Children(a_node))
            {
                // Two spaces per level of depth.
                Console.WriteLine("{0}{1} {2} {3}", new string(' ', a_depth * 2), child.ID, child.ObjectType, child.Name);
                PrintTree(child, a_depth + 1);
            }
        }

        private static void PrintFields(IATVisualParamObject a_param)
        {
            // A generic parameter prints its Values dictionary; any other prints its public
            // members, and null prints nothing.
            if (a_param is ATVisualParamGeneric generic)
            {
                foreach (KeyValuePair<string, object> entry in generic.Values)
                {
                    Console.WriteLine("{0} = {1}", entry.Key, Text(entry.Value));
                }

                return;
            }

            foreach (KeyValuePair<string, object> member in a_param == null ? Enumerable.Empty<KeyValuePair<string, object>>() : Members(a_param))
            {
                Console.WriteLine("{0} = {1}", member.Key, Text(member.Value));
            }
        }

        /// <summary>The public properties and fields of the object with their values.</summary>
        private static IEnumerable<KeyValuePair<string, object>> Members(object a_value)
        {
            // Indexers are skipped because GetValue would need an index, and so are properties
            // declared by ATVisualParamObject itself.
            return a_value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(ATVisualParamObject)).Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(a_value)))
                .Concat(a_value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => new KeyValuePair<string, object>(f.Name, f.GetValue(a_value))));
        }

        /// <summary>Sets a field or property; a dotted name walks into nested objects, a method's name calls it with the value.</summary>
        private static void SetField(object a_target, string a_name, string a_value)
        {
            if (a_target is ATVisualParamGeneric generic)
            {
                // The whole name, dots included, becomes the key, and the value is stored as text
                // without conversion.
                generic[a_name] = a_value;
                return;
            }

            int dot = a_name.IndexOf('.');
            if (a_target is IList list && dot > 0)
            {
                // a list is walked into by the Id or Key of its item
                object item = list.Cast<object>().FirstOrDefault(i => Members(i).Any(m => (m.Key == "Id" || m.Key == "Key") && Convert.ToString(m.Value) == a_name.Substring(0, dot)));
                SetField(item ?? throw new ArgumentException("Unknown item: " + a_name), a_name.Substring(dot + 1), a_value);
                return;
            }

            // The name's first segment matches a property, field or one-parameter method, ignoring
            // case, so "name" finds Name.
            MemberInfo member = (a_target ?? throw new ArgumentException("No object to set " + a_name + " on (run: give @param=NAME)")).GetType()
                .GetMember(dot < 0 ? a_name : a_name.Substring(0, dot), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                .FirstOrDefault(m => m is PropertyInfo || m is FieldInfo || m is MethodInfo && ((MethodInfo)m).GetParameters().Length == 1) ?? throw new ArgumentException("Unknown field: " + a_name);
            if (member is MethodInfo method)
            {
                // the argument from the value, or built by its constructor from the comma-separated values
                Type argument = method.GetParameters()[0].ParameterType;
                // For "Add=a,b" with a class argument, its two-parameter constructor is given "a"
                // and "b".
                method.Invoke(a_target, new[] { Textual(argument) ? FromText(a_value, argument) : Create(argument, a_value.Split(',')) });
                return;
            }

            var property = member as PropertyInfo;
            var field = member as FieldInfo;
            Type type = property != null ? property.PropertyType : field.FieldType;
            // The current value is read first because FromText reuses it (DataSet rows, list
            // items) and nested names change it in place.
            object value = property != null ? property.GetValue(a_target) : field.GetValue(a_target);
            if (dot < 0)
            {
                value = FromText(a_value, type, value);
            }
            else
            {
                // A null nested object is built with its simplest constructor before descending
                // into it.
                value = value ?? Create(type, null);
                SetField(value, a_name.Substring(dot + 1), a_value);
            }

            // The value is written back even for nested names, so that a struct, changed as a
            // copy, reaches the target.
            if (field != null)
            {
                field.SetValue(a_target, value);
            }
            else if (property.CanWrite)
            {
                property.SetValue(a_target, value);
            }
        }

        /// <summary>A new object by the constructor that takes the values (by the one with the fewest parameters, left empty, when none).</summary>
        private static object Create(Type a_type, string[] a_values)
        {
            // Constructors are ordered by parameter count: with no values the fewest-parameter one
            // is taken, otherwise the first with exactly as many parameters as values, and First
            // throws when none has that count.
            ConstructorInfo constructor = a_type.GetConstructors().OrderBy(c => c.GetParameters().Length).First(c => a_values == null || c.GetParameters().Length == a_values.Length);
            // Without values, value-type parameters get their default instance and the others get
            // null.
            return constructor.Invoke(constructor.GetParameters().Select((p, i) => a_values != null ? FromText(a_values[i], p.ParameterType) : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
        }

        /// <summary>
        /// A ref or out parameter's type, such as ATGuid&amp;, is reduced to the type it refers to.
        /// </summary>
        private static Type Plain(ParameterInfo a_parameter) => a_parameter.ParameterType.IsByRef ? a_parameter.ParameterType.GetElementType() : a_parameter.ParameterType;

        /// <summary>
        /// int[] gives int and List&lt;string&gt; gives string; a non-generic list such as
        /// ArrayList gives null.
        /// </summary>
        private static Type Element(Type a_type) => a_type.IsArray ? a_type.GetElementType() : a_type.IsGenericType && typeof(IList).IsAssignableFrom(a_type) ? a_type.GetGenericArguments()[0] : null;

        /// <summary>A value of the type is given as text.</summary>
        private static bool Textual(Type a_type) => a_type == typeof(ATGuid) || a_type.IsEnum || Element(a_type) != null || typeof(IDictionary).IsAssignableFrom(a_type) || TypeDescriptor.GetConverter(a_type).CanConvertFrom(typeof(string));

        /// <summary>The value from its text: a list or array from a comma-separated list (list items by key, kept from a_old), byte[] from the file the value names.</summary>
        private static object FromText(string a_value, Type a_type, object a_old = null)
        {
            if (a_type == typeof(ATGuid))
            {
                return new ATGuid(a_value);
            }

            if (a_type == typeof(byte[]))
            {
                // Relative paths resolve against the current directory; this test comes before the
                // list case, so a byte array is never read as a comma list.
                return File.ReadAllBytes(a_value);
            }

            if (a_old is DataSet rows)
            {
                // a member list: its rows are those of the given ObjectIDs
                DataTable table = rows.Tables[0];
                // Rows are only marked deleted, so the table records the removals; the snapshot is
                // needed because deleting a newly added row removes it from the collection during
                // the loop.
                foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).ToList())
                {
                    row.Delete();
                }

                // Each ID adds a row with only ObjectID set; an empty value leaves every row
                // deleted.
                foreach (string id in a_value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    DataRow row = table.NewRow();
                    row["ObjectID"] = id;
                    table.Rows.Add(row);
                }

                return rows;
            }

            if (typeof(IDictionary).IsAssignableFrom(a_type))
            {
                // entries KEY:VALUE, the value the key where none is given
                Type[] types = a_type.IsGenericType ? a_type.GetGenericArguments() : new[] { typeof(string), typeof(string) };
                var entries = (IDictionary)Activator.CreateInstance(a_type);
                foreach (string[] pair in a_value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(new[] { ':' }, 2)))
                {
                    // "a:1,b" maps a to "1" and b to "b", because pair.Length - 1 is 0 when there
                    // is no colon; a repeated key keeps the last value.
                    entries[FromText(pair[0], types[0])] = FromText(pair[pair.Length - 1], types[1]);
                }

                return entries;
            }

            Type element = Element(a_type);
            if (element != null)
            {
                // Arrays are gathered in a List of the element type and copied out at the end;
                // other lists are created directly by their parameterless constructor.
                var items = (IList)Activator.CreateInstance(a_type.IsArray ? typeof(List<>).MakeGenericType(element) : a_type);
                foreach (string part in a_value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (element == typeof(ATVisualListItem))
                    {
                        // An existing item with that key is reused, otherwise a new one has the
                        // text as both key and value; every item named is selected, and items not
                        // named are left out.
                        ATVisualListItem item = (a_old as IEnumerable<ATVisualListItem>)?.FirstOrDefault(i => i.Key == part) ?? new ATVisualListItem(part, part, true);
                        item.Selected = true;
                        items.Add(item);
                    }
                    else
                    {
                        items.Add(FromText(part, element));
                    }
                }

                if (!a_type.IsArray)
                {
                    return items;
                }

                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }

            // Enum names are matched ignoring case, and other types convert with the invariant
            // culture, so "1.5" always uses a dot.
            return a_type.IsEnum ? Enum.Parse(a_type, a_value, true) : TypeDescriptor.GetConverter(a_type).ConvertFromString(null, CultureInfo.InvariantCulture, a_value);
        }

        private static string Text(object a_value)
        {
            // Each row goes on its own indented line as Column=value pairs.
            if (a_value is DataSet set)
            {
                // the rows, one a line
                return string.Concat(set.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>())
                    .Select(r => Environment.NewLine + "  " + string.Join(", ", r.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + "=" + Text(r[c])))));
            }

            if (a_value is IATVisualObject resource)
            {
                return resource.ID + " " + resource.ObjectType + " " + resource.Name + (resource.ObjectData == null ? string.Empty : " " + Text(resource.ObjectData));
            }

            if (a_value is DictionaryEntry entry)
            {
                return entry.Key + ": " + Text(entry.Value);
            }

            // Dictionaries are caught before plain enumerables, and strings are excluded because
            // they enumerate as characters.
            if (a_value is IDictionary dictionary)
            {
                return string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + ": " + Text(dictionary[k])));
            }

            if (a_value is IEnumerable items && !(a_value is string))
            {
                return string.Join(", ", items.Cast<object>().Select(Text));
            }

            // A type whose ToString is declared by object or ValueType has no text of its own.
            if (a_value != null && new[] { typeof(object), typeof(ValueType) }.Contains(a_value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType))
            {
                // no text of its own: its public fields
                return "{" + string.Join(", ", Members(a_value).Select(m => m.Key + "=" + Text(m.Value))) + "}";
            }

            // A list item prints as its key, a star when selected, then its value ("ABC* Alpha");
            // null gives an empty string.
            return a_value is ATVisualListItem item ? item.Key + (item.Selected ? "*" : string.Empty) + " " + item.Value : Convert.ToString(a_value, CultureInfo.InvariantCulture);
        }
    }
}

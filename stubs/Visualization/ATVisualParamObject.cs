// Stand-in for the Atlas server: base of the parameter objects, with field infos and change listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public abstract class ATVisualParamObject : IATVisualParamObject
    {
        [NonSerialized]
        private Dictionary<string, ATVisualParameterInfo> m_parameterInfos = new Dictionary<string, ATVisualParameterInfo>();

        [NonSerialized]
        private Dictionary<string, Dictionary<string, string>> m_changeListeners = new Dictionary<string, Dictionary<string, string>>();

        private Dictionary<string, ATVisualParameterInfo> Infos => m_parameterInfos ?? (m_parameterInfos = new Dictionary<string, ATVisualParameterInfo>());

        private Dictionary<string, Dictionary<string, string>> Listeners => m_changeListeners ?? (m_changeListeners = new Dictionary<string, Dictionary<string, string>>());

        public void SetParameterInfo(ATVisualParameterInfo a_info)
        {
            Infos[a_info.Name] = a_info;
        }


        /// <summary>Watches every public property; its name is the class name.</summary>
        public void AddChangeListener()
        {
            AddChangeListener(GetType().Name, WatchedProperties().Select(p => p.Name).ToArray());
        }

        /// <summary>Watches the given properties under the given name.</summary>
        public void AddChangeListener(string a_name, params string[] a_propertyNames)
        {
            Listeners[a_name] = Snapshot(a_propertyNames);
        }

        public bool HasChangeListener(string a_name) => Listeners.ContainsKey(a_name);

        public bool HasChanged() => Listeners.Keys.ToList().Any(HasChanged);

        /// <summary>Whether the properties watched under the name changed; properties no listener watches
        /// (a new object's parameter) count as changed.</summary>
        public bool HasChanged(string a_name)
        {
            Dictionary<string, string> snapshot;
            if (!Listeners.TryGetValue(a_name, out snapshot))
            {
                return true;
            }

            Dictionary<string, string> now = Snapshot(snapshot.Keys.ToArray());
            return snapshot.Any(kv => now[kv.Key] != kv.Value);
        }

        private IEnumerable<PropertyInfo> WatchedProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(ATVisualParamObject));
        }

        private Dictionary<string, string> Snapshot(string[] a_propertyNames)
        {
            var result = new Dictionary<string, string>();
            foreach (string name in a_propertyNames)
            {
                PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                object value = property == null ? null : property.GetValue(this);
                string text;
                try
                {
                    text = JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                }
                catch (Exception)
                {
                    text = value == null ? null : value.ToString();
                }

                result[name] = text;
            }

            return result;
        }
    }
}

// Stand-in for the Atlas server: the properties of a directory object by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CALBEREL.Atlas.Directory
{
    public class ATDirectoryPropertyCollection : IEnumerable<ATDirectoryProperty>
    {
        private readonly Dictionary<string, ATDirectoryProperty> m_properties = new Dictionary<string, ATDirectoryProperty>(StringComparer.OrdinalIgnoreCase);

        public StringCollection Names
        {
            get
            {
                var names = new StringCollection();
                foreach (string name in m_properties.Keys)
                {
                    names.Add(name);
                }

                return names;
            }
        }

        public ATDirectoryProperty this[string a_name]
        {
            get
            {
                ATDirectoryProperty property;
                return m_properties.TryGetValue(a_name, out property) ? property : null;
            }
        }

        /// <summary>Sets the property's values; as in the directory, a property without a value does not exist.</summary>
        public void Set(string a_name, params string[] a_values)
        {
            var values = new ATDirectoryValue(a_values);
            if (values.Count == 0)
            {
                m_properties.Remove(a_name);
            }
            else
            {
                m_properties[a_name] = new ATDirectoryProperty(a_name, values);
            }
        }

        public IEnumerator<ATDirectoryProperty> GetEnumerator() => m_properties.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

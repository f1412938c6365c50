// Stand-in for the Atlas server: the object factory. It hands out the host's service objects by
// interface: the class of the stand-in that implements the interface and holds its object in a
// static Instance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CALBEREL.Atlas
{
    public class ATObjectFactory
    {
        private readonly Dictionary<Type, object> m_resolved = new Dictionary<Type, object>();

        public static ATObjectFactory Instance { get; } = new ATObjectFactory();

        /// <summary>The server's objects, which server-side sessions (e.g. ATTAdmin) are made on; the stand-in has one factory for all.</summary>
        public ATObjectFactory ServerObjects => this;

        private ATObjectFactory()
        {
        }

        /// <summary>The host's object for the interface; Interface is null when the host has none.</summary>
        public ATObjectFactoryResult<T> Resolve<T>(bool checkLeakNotRequired) where T : class
        {
            lock (m_resolved)
            {
                object instance;
                if (!m_resolved.TryGetValue(typeof(T), out instance))
                {
                    instance = FindHostObject(typeof(T));
                    if (instance != null)
                    {
                        m_resolved[typeof(T)] = instance;
                    }
                }

                return new ATObjectFactoryResult<T>(instance as T);
            }
        }

        private static object FindHostObject(Type a_interface)
        {
            foreach (Type type in typeof(ATObjectFactory).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && a_interface.IsAssignableFrom(t)))
            {
                object instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
                    ?? type.GetField("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
                if (instance != null)
                {
                    return instance;
                }
            }

            return null;
        }
    }
}

// Stand-in for the Atlas server: the object factory. It hands out the host's service objects by
// interface: an object that a module registered in the server's object configuration, else the
// class of the stand-in that implements the interface and holds its object in a static Instance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Unity;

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

        /// <summary>The objects that modules register for the server's side (e.g. their WCF contracts).</summary>
        public IUnityContainer ServerObjectConfiguration { get; } = new UnityContainer();

        /// <summary>The objects that modules register for the clients' side.</summary>
        public IUnityContainer ClientObjectConfiguration { get; } = new UnityContainer();

        /// <summary>The host's object for the interface; Interface is null when the host has none.</summary>
        public ATObjectFactoryResult<T> Resolve<T>(bool checkLeakNotRequired) where T : class
        {
            lock (m_resolved)
            {
                if (ServerObjectConfiguration.IsRegistered<T>())
                {
                    return new ATObjectFactoryResult<T>(ServerObjectConfiguration.Resolve<T>());
                }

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
                object instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
                if (instance != null)
                {
                    return instance;
                }
            }

            return null;
        }
    }
}

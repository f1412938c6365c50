// Stand-in for the Atlas server: a Unity container that keeps the registered objects in memory.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Unity
{
    public class UnityContainer : IUnityContainer
    {
        private readonly Dictionary<Tuple<Type, string>, object> m_instances = new Dictionary<Tuple<Type, string>, object>();

        public IUnityContainer RegisterInstance(Type a_type, string a_name, object a_instance)
        {
            if (a_type == null)
            {
                throw new ArgumentNullException("a_type");
            }

            if (a_instance != null && !a_type.IsInstanceOfType(a_instance))
            {
                throw new ArgumentException(string.Format("The object is no {0}.", a_type.FullName), "a_instance");
            }

            lock (m_instances)
            {
                m_instances[Tuple.Create(a_type, a_name)] = a_instance;
            }

            return this;
        }

        public bool IsRegistered(Type a_type, string a_name)
        {
            lock (m_instances)
            {
                return m_instances.ContainsKey(Tuple.Create(a_type, a_name));
            }
        }

        public object Resolve(Type a_type, string a_name)
        {
            lock (m_instances)
            {
                object instance;
                // Here any unregistered type throws, unlike Unity, which builds an unregistered
                // concrete class and throws ResolutionFailedException otherwise.
                if (!m_instances.TryGetValue(Tuple.Create(a_type, a_name), out instance))
                {
                    throw new InvalidOperationException(string.Format("Nothing is registered for {0}.", a_type.FullName));
                }

                return instance;
            }
        }
    }
}

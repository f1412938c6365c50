// Stand-in for the Atlas server: the Unity container (Microsoft.Practices.Unity) in which the
// server's object factory registers the objects that modules hand it.
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer
    {
        /// <summary>Registers the object for the type (under the name; null is the default registration).</summary>
        IUnityContainer RegisterInstance(Type a_type, string a_name, object a_instance);

        bool IsRegistered(Type a_type, string a_name);

        /// <summary>The object registered for the type under the name.</summary>
        object Resolve(Type a_type, string a_name);
    }
}

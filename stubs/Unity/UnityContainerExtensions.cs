// Stand-in for the Atlas server: the generic forms of the Unity container's calls.
namespace Microsoft.Practices.Unity
{
    public static class UnityContainerExtensions
    {
        /// <summary>Registers the object as the default one for T.</summary>
        public static IUnityContainer RegisterInstance<T>(this IUnityContainer a_container, T a_instance)
        {
            return a_container.RegisterInstance(typeof(T), null, a_instance);
        }

        public static bool IsRegistered<T>(this IUnityContainer a_container)
        {
            return a_container.IsRegistered(typeof(T), null);
        }

        /// <summary>
        /// Unlike Unity's Resolve&lt;T&gt;, this takes no resolver overrides.
        /// </summary>
        public static T Resolve<T>(this IUnityContainer a_container)
        {
            return (T)a_container.Resolve(typeof(T), null);
        }
    }
}

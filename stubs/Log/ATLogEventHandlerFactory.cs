// Stand-in for the Atlas server: creates a log handler from its class name.
using System;
using System.Linq;

namespace CALBEREL.Atlas.Log
{
    public static class ATLogEventHandlerFactory
    {
        /// <summary>The handler class named (with or without namespace), initialised for module and category.</summary>
        public static IATLogHandler CreateHandler(string a_moduleId, string a_categoryId, string a_className)
        {
            string name = (a_className ?? string.Empty).Trim();
            name = name.Substring(name.LastIndexOf('.') + 1);

            Type type = typeof(IATLogHandler).Assembly.GetExportedTypes()
                .FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IATLogHandler).IsAssignableFrom(t) && t.Name == name);
            if (type == null)
            {
                throw new ArgumentException("Unknown log handler \"" + a_className + "\".");
            }

            var handler = (IATLogHandler)Activator.CreateInstance(type);
            handler.InitParameter(a_moduleId, a_categoryId);
            return handler;
        }
    }
}

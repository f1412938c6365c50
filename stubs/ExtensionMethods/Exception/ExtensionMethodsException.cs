// Stand-in for the Atlas server: the server library's extension methods for exceptions.
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.ExtensionMethods.Exception
{
    public static class ExtensionMethodsException
    {
        /// <summary>The messages of the exception and of its inner exceptions, one after the other.</summary>
        public static string Resolve(this System.Exception a_exception)
        {
            var messages = new List<string>();
            for (System.Exception e = a_exception; e != null; e = e.InnerException)
            {
                string message = (e.Message ?? string.Empty).Trim();
                if (message.Length > 0 && !messages.Contains(message))
                {
                    messages.Add(message);
                }
            }

            return string.Join(" ", messages.Select(m => m.EndsWith(".") ? m : m + "."));
        }
    }
}

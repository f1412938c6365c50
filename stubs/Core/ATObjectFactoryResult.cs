// Stand-in for the Atlas server: what the object factory hands out for an interface.
using System;

namespace CALBEREL.Atlas
{
    public class ATObjectFactoryResult<T> where T : class
    {
        public ATObjectFactoryResult(T a_interface)
        {
            Interface = a_interface;
        }

        /// <summary>The host's object, null when the host has none for the interface.</summary>
        public T Interface { get; private set; }
    }
}

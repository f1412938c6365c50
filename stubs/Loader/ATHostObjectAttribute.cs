// Stand-in for the Atlas server: marks a host object that the loader serves under the Atlas
// module's id; the class holds it in a static Instance.
using System;

namespace CALBEREL.Atlas.Loader
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ATHostObjectAttribute : Attribute
    {
        public ATHostObjectAttribute(string a_objectName)
        {
            ObjectName = a_objectName;
        }

        public string ObjectName { get; private set; }
    }
}

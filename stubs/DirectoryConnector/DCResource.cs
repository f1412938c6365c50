// Stand-in for the Atlas server: the directory connector's resource kinds and the flags of its
// attribute mappings and object creation.
using System;

namespace CALBEREL.Atlas.DirectoryConnector
{
    public static class DCResource
    {
        /// <summary>Kinds of objects a connector takes from its source.</summary>
        public enum DCResourceType
        {
            User = 0,
            Line = 1,
        }

        /// <summary>How a mapped attribute is written into the server's object.</summary>
        [Flags]
        public enum DCResourceFlags
        {
            None = 0,
            /// <summary>the value overwrites the server's value</summary>
            SetOverwrite = 1,
            /// <summary>the value is only written for new objects</summary>
            SetIgnore = 2,
            /// <summary>the value is generated (e.g. a random password)</summary>
            SetIsSet = 4,
            /// <summary>existing objects are only associated, none is created</summary>
            SetAssociateOnly = 8,
            /// <summary>the object is not assigned (e.g. users stay in their config group)</summary>
            SetDoNotAssign = 16,
        }

        /// <summary>Which objects a run creates.</summary>
        [Flags]
        public enum DCCreationFlags
        {
            None = 0,
            User = 1,
            Phone = 2,
        }
    }
}

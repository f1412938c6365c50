// Stand-in for the Atlas server: a list of GUIDs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas
{
    [Serializable]
    public class ATGuidCollection : List<ATGuid>
    {
        public ATGuidCollection()
        {
        }

        public ATGuidCollection(IEnumerable<ATGuid> a_guids)
            : base(a_guids ?? Enumerable.Empty<ATGuid>())
        {
        }

        /// <summary>The GUIDs written as text; empty entries are left out.</summary>
        public ATGuidCollection(IEnumerable<string> a_guids)
            : base((a_guids ?? Enumerable.Empty<string>()).Where(g => !string.IsNullOrWhiteSpace(g)).Select(g => new ATGuid(g.Trim())))
        {
        }
    }
}

// Stand-in for the Atlas server: the objects a directory query found.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Directory
{
    public class ATDirectoryObjectDictionary : List<ATDirectoryObject>
    {
        /// <summary>An IEnumerator rather than List's enumerator struct, since callers Reset it.</summary>
        public new IEnumerator<ATDirectoryObject> GetEnumerator()
        {
            return ((IEnumerable<ATDirectoryObject>)this).GetEnumerator();
        }
    }
}

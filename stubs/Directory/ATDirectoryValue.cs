// Stand-in for the Atlas server: the values of one directory property.
using System.Collections.Specialized;
using System.Linq;

namespace CALBEREL.Atlas.Directory
{
    public class ATDirectoryValue : StringCollection
    {
        public ATDirectoryValue(params string[] a_values)
        {
            AddRange(a_values.Where(v => v != null).ToArray());
        }

        public string[] ValueArray => this.Cast<string>().ToArray();
    }
}

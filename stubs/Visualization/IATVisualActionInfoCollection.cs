// Stand-in for the Atlas server: the action infos a manager offers for an object.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualActionInfoCollection : IEnumerable<ATVisualActionInfo>
    {
    }
}

// Stand-in for the Atlas server: a list of action infos.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    public class ATVisualActionInfoCollection : List<ATVisualActionInfo>, IATVisualActionInfoCollection
    {
    }
}

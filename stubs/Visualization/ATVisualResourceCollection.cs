// Stand-in for the Atlas server: a list of visual objects.
using System;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    [Serializable]
    public class ATVisualResourceCollection : List<IATVisualObject>, IATVisualResourceCollection
    {
        public ATVisualResourceCollection()
        {
        }

        public ATVisualResourceCollection(IEnumerable<IATVisualObject> a_resources)
            : base(a_resources)
        {
        }
    }
}

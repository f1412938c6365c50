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

        public void MoveTo(IATVisualObject a_resource, int a_index)
        {
            if (a_resource != null && Remove(a_resource))
            {
                Insert(System.Math.Max(0, System.Math.Min(a_index, Count)), a_resource);
            }
        }
    }
}

// Stand-in for the Atlas server: the children of a container.
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization
{
    public interface IATVisualResourceCollection : IEnumerable<IATVisualObject>
    {
        /// <summary>Moves the resource to the position.</summary>
        void MoveTo(IATVisualObject a_resource, int a_index);
    }
}

/*
 * Contract for turning a visual resource collection into a sorted concrete collection.
 */
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Config
{
    internal interface ITreeSortElement
    {
        #region Methods

        ATVisualResourceCollection Sort(IATVisualResourceCollection a_resources);

        #endregion
    }
}

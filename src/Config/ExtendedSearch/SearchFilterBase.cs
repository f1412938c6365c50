/*
 * Abstract base for extended-search filters: subclasses return a fixed filter type, write results
 * into the passed search object in DoSearch, and may override FillWithInitData, which does nothing
 * by default.
 */
namespace CALBEREL.Atlas.Config.ExtendedSearch
{
    using CALBEREL.Atlas.Visualization.Config;

    internal abstract class SearchFilterBase
    {
        public abstract string FilterType
        {
            get;
        }

        public abstract void DoSearch(ref CFGExtendedSearch a_resultparam);

        public virtual void FillWithInitData(ref CFGExtendedSearchInitData a_initData)
        {
        }
    }
}

using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Result of a resource list: the page and the number of pages
    /// </summary>
    [Serializable]
    public class CFGResourceListResult : IATVisualActionResult
    {
        /// <summary>
        /// Without a page count, the list counts as a single page.
        /// </summary>
        public CFGResourceListResult(CFGResourceListResultParm a_resultParm)
            : this(a_resultParm, 1)
        {
        }

        public CFGResourceListResult(CFGResourceListResultParm a_resultParm, int a_availablePages)
        {
            ResultParm = a_resultParm;
            AvailablePages = a_availablePages;
        }

        public ATVisualServices.EnActionResult Result
        {
            // Always OK; this result type carries no failure.
            get { return ATVisualServices.EnActionResult.OK; }
        }

        public IATVisualParamObject Param
        {
            // Param is the same object as ResultParm, typed as the interface.
            get { return ResultParm; }
        }

        /// <summary>
        /// A list carries no timestamp
        /// </summary>
        public DateTime ModifyTimeStamp { get; set; }

        public CFGResourceListResultParm ResultParm { get; private set; }

        /// <summary>
        /// The number of pages of the whole list
        /// </summary>
        public int AvailablePages { get; private set; }
    }
}

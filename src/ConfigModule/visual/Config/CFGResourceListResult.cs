using System;

namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Ergebnis einer Ressourcenliste: die Seite und die Zahl der Seiten
    /// </summary>
    [Serializable]
    public class CFGResourceListResult : IATVisualActionResult
    {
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
            get { return ATVisualServices.EnActionResult.OK; }
        }

        public IATVisualParamObject Param
        {
            get { return ResultParm; }
        }

        /// <summary>
        /// Eine Liste trägt keinen Zeitstempel
        /// </summary>
        public DateTime ModifyTimeStamp { get; set; }

        public CFGResourceListResultParm ResultParm { get; private set; }

        /// <summary>
        /// Die Zahl der Seiten der ganzen Liste
        /// </summary>
        public int AvailablePages { get; private set; }
    }
}

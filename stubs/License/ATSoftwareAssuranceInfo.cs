// Stand-in for the Atlas server: the software assurance that a licence package holds.
using System;

namespace CALBEREL.Atlas.License
{
    [Serializable]
    public class ATSoftwareAssuranceInfo
    {
        /// <summary>The day the assurance ends.</summary>
        public DateTime Date { get; private set; }

        public Up2DateOptions Up2DateValidity
        {
            get { return Date.Date >= DateTime.Today ? Up2DateOptions.Valid : Up2DateOptions.Expired; }
        }
    }
}

// Stand-in for the Atlas server: a fax of the UM module's fax queue, as the admin client lists it.
using System;
using CALBEREL.Atlas.UMS;

namespace CALBEREL.Atlas.Visualization.Config
{
    [Serializable]
    public class CFGUMSFaxQueueJob : ATVisualParamObject
    {
        /// <summary>The number of the fax job in the queue.</summary>
        public string JobId { get; set; }

        public string Sender { get; set; }

        public string Recipient { get; set; }

        public DateTime Created { get; set; }

        public UMSFaxQueueJobStatus Status { get; set; }
    }
}

// Stand-in for the Atlas server: the states of a fax in the UM module's fax queue.
namespace CALBEREL.Atlas.UMS
{
    public enum UMSFaxQueueJobStatus
    {
        /// <summary>The fax waits to be routed to a line.</summary>
        EnRouting = 0,
    }
}

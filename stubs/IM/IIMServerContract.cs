// Stand-in for the Atlas server: the instant-messaging server's contract.
namespace CALBEREL.Atlas.IM
{
    public interface IIMServerContract
    {
        /// <summary>Whether the database keeps chat attachments (its file table is on).</summary>
        bool IsFileTableEnabled();
    }
}

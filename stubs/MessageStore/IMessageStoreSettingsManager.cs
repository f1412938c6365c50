// Stand-in for the Atlas server: the manager of the e-mail gateway's settings.
namespace CALBEREL.Atlas.MessageStore
{
    public interface IMessageStoreSettingsManager
    {
        /// <summary>A copy of the stored settings; setting it stores a copy.</summary>
        MessageStoreSettings MessageStoreSettings { get; set; }

        /// <summary>The sender address of the integrated mail server when none is set.</summary>
        string InternalMailserverSenderEmailDefault { get; }

        /// <summary>Throws when another program of this machine holds a port the integrated mail server is set to.</summary>
        void CheckConfiguredPortsUsedByMailServer();
    }
}

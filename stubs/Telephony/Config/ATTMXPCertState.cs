// Stand-in for the Atlas server: the states of a Mobile Control (MXP) certificate. The names of
// both server generations are kept, each older name with the value of the newer state it names: the
// extended search offers the older names as its filter states and shows them by the newer ones.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTMXPCertState
    {
        /// <summary>A TAN is issued, the certificate is not yet made.</summary>
        requested = 0,
        None = 0,

        /// <summary>The certificate is made and waits for the device to fetch it.</summary>
        available = 1,
        NotFetched = 1,

        /// <summary>The device fetched and installed the certificate.</summary>
        installed = 2,
        Fetched = 2,

        /// <summary>The certificate was refused or revoked.</summary>
        invalid = 3,
        Error = 3,

        /// <summary>The TAN or the certificate is past its expiry date.</summary>
        expired = 4,
        Unknown = 4,
    }
}

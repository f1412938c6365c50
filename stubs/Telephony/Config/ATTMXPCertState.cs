// Stand-in for the Atlas server: the states of a Mobile Control (MXP) certificate. The names of
// both server generations are kept; the older ones name the same states.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTMXPCertState
    {
        /// <summary>No certificate.</summary>
        None = 0,

        /// <summary>A TAN is issued, the certificate is not yet made.</summary>
        requested = 1,

        /// <summary>The certificate is made and waits for the device to fetch it.</summary>
        available = 2,
        NotFetched = available,

        /// <summary>The device fetched and installed the certificate.</summary>
        installed = 3,
        Fetched = installed,

        /// <summary>The TAN or the certificate is past its expiry date.</summary>
        expired = 4,

        /// <summary>The certificate was refused or revoked.</summary>
        invalid = 5,
        Error = invalid,

        Unknown = 6,
    }
}

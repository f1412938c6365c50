// Stand-in for the Atlas server: what a query of the PBX manager selects.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTPBXQueryParam
    {
        /// <summary>Every PBX.</summary>
        All = 0,
        PBX_ALL = All,

        /// <summary>Every PBX that is enabled.</summary>
        EnableAll,

        /// <summary>The PBXs whose name holds the query text.</summary>
        Name,

        /// <summary>The PBXs whose configuration object code (ATTConfigObjectCode, as a number) is the query text.</summary>
        Code,

        /// <summary>The enabled FreeSWITCH gateways, when the installation has the feature (its number is the query text).</summary>
        PBXGatewaysSyncEnabled,

        /// <summary>The PBXs of the type (its number is the query text).</summary>
        PBX_BY_TYPE,
    }
}

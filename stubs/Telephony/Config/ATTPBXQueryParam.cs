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
    }
}

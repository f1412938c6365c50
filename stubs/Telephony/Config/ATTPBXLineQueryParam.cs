// Stand-in for the Atlas server: what a query of the PBX line manager selects.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTPBXLineQueryParam
    {
        /// <summary>Every line (of the PBX).</summary>
        LINES_ALL = 0,

        /// <summary>The lines whose name holds the query text.</summary>
        LINE_BY_NAME,

        /// <summary>The lines whose line address starts with the query text.</summary>
        LINE_BY_ADDRESS,

        /// <summary>The lines whose name or line address holds the query text.</summary>
        LINE_BY_FULLTEXT,

        /// <summary>The line with the GUID, or the lines of the PBX with the GUID (the GUID is the query text).</summary>
        GetLinesFromPBX,

        /// <summary>The lines whose name or line address is the query text or begins with it ('*' stands for any text).</summary>
        ExactOrAny,
    }
}

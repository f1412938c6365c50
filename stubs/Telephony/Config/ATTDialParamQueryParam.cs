// Stand-in for the Atlas server: what a dial parameter query selects.
namespace CALBEREL.Atlas.Telephony.Config
{
    public enum ATTDialParamQueryParam
    {
        /// <summary>every dial parameter set (the query text is not used)</summary>
        All = 0,
        /// <summary>the default set (the query text is not used)</summary>
        GetDefaultDial = 2,
        /// <summary>the sets whose area code begins with the query text (an empty text selects every set)</summary>
        DIAL_PARAM_AREACODE = 3,
    }
}

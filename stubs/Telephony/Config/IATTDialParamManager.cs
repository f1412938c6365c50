// Stand-in for the Atlas server: the telephony configuration's dial parameter sets.
using System.Collections;

namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTDialParamManager
    {
        /// <summary>The dial parameter sets (ATTDialParamObjectSerial) the query selects.</summary>
        ArrayList Query(ATTDialParamQueryParam a_queryParam, string a_query);
    }
}

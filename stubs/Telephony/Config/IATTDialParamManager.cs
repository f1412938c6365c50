// Stand-in for the Atlas server: the telephony configuration's dial parameter sets.
using System.Collections;

namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTDialParamManager
    {
        /// <summary>The dial parameter sets (ATTDialParamObjectSerial) the query selects.</summary>
        ArrayList Query(ATTDialParamQueryParam a_queryParam, string a_query);

        /// <summary>A new dial parameter set, not yet stored.</summary>
        ATTDialParamObjectSerial GetNew();

        /// <summary>Stores the new set (it gets a GUID when it has none).</summary>
        void Create(ref ATTDialParamObjectSerial a_dialParam);

        /// <summary>Stores the changed set.</summary>
        void Modify(ref ATTDialParamObjectSerial a_dialParam);

        void Delete(ATGuid a_dialParamGuid);
    }
}

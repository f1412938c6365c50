// Stand-in for the Atlas server: the telephony configuration's PBX lines.
using System.Collections;

namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTPBXLineManager
    {
        /// <summary>The lines (ATTPBXLineObjectSerial) of the PBX (all PBXs for the empty GUID) the query selects, by name.</summary>
        ArrayList QueryPBX(ATGuid a_pbxGuid, ATTPBXLineQueryParam a_queryParam, string a_query);

        /// <summary>The lines (ATTPBXLineObjectSerial) of all PBXs the query selects, by name.</summary>
        ArrayList Query(ATTPBXLineQueryParam a_queryParam, string a_query);
    }
}

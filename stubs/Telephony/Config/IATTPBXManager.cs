// Stand-in for the Atlas server: the telephony configuration's PBXs.
using System.Collections;

namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTPBXManager
    {
        /// <summary>The PBXs (ATTPBXObjectSerial) the query selects, by name.</summary>
        ArrayList Query(ATTPBXQueryParam a_queryParam, string a_query);
    }
}

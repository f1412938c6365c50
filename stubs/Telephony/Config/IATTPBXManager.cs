// Stand-in for the Atlas server: the telephony configuration's PBXs.
using System.Collections;

namespace CALBEREL.Atlas.Telephony.Config
{
    public interface IATTPBXManager
    {
        /// <summary>The PBXs (ATTPBXObjectSerial) the query selects, by name.</summary>
        ArrayList Query(ATTPBXQueryParam a_queryParam, string a_query);

        /// <summary>The PBX types the server knows (type -> name); a_pbxFileList gets the names of their definitions.</summary>
        Hashtable PBXTypeList(ref ArrayList a_pbxFileList);

        /// <summary>How a PBX of the type is configured.</summary>
        ATTPBXConfig PBXTypeToPBXConfig(ATTPBXType a_pbxType);

        /// <summary>A new PBX object, not yet stored.</summary>
        ATTPBXObjectSerial GetNew();

        /// <summary>Stores the new PBX (it gets a GUID when it has none).</summary>
        void Create(ref ATTPBXObjectSerial a_pbx);

        void Delete(ATGuid a_pbxGuid);
    }
}

// Stand-in for the Atlas server: the list data of a dial parameter set, as the dial parameter
// listings of the telephony configuration carry it.
using System;
using CALBEREL.Atlas.Telephony.Config;

namespace CALBEREL.Atlas.Visualization.Config.Telephony
{
    [Serializable]
    public class CFGDialParamData
    {
        public CFGDialParamData(ATTDialParamObjectSerial a_dialParam)
        {
            CountryPreDialNumber = a_dialParam.CountryCode ?? string.Empty;
            CityPreDialNumber = a_dialParam.AreaCode ?? string.Empty;
            MainNumber = a_dialParam.HomeNumber ?? string.Empty;
        }

        public string CountryPreDialNumber { get; private set; }

        public string CityPreDialNumber { get; private set; }

        public string MainNumber { get; private set; }
    }
}

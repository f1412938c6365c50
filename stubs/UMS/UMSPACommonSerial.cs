// Stand-in for the Atlas server: the common settings of the UMS phone access.
using System;

namespace CALBEREL.Atlas.UMS
{
    [Serializable]
    public class UMSPACommonSerial
    {
        public int PINMinLength { get; set; }
    }
}

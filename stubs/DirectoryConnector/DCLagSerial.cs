// Stand-in for the Atlas server: one interval a connector can run in.
using System;

namespace CALBEREL.Atlas.DirectoryConnector
{
    [Serializable]
    public class DCLagSerial
    {
        public DCLagSerial(int a_minutes, string a_nameOfLag, bool a_active)
        {
            Minutes = a_minutes;
            NameOfLag = a_nameOfLag;
            Active = a_active;
        }

        public int Minutes { get; private set; }

        public string NameOfLag { get; private set; }

        public bool Active { get; set; }
    }
}

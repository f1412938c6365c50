// Stand-in for the Atlas server: a row of the end points table, a federation peer that the
// federation module reaches by a static route.
using System;

namespace CALBEREL.Atlas.EfDataModel
{
    public class EfEndPoints
    {
        public Guid ID { get; set; }

        public string HostName { get; set; }

        public string IP { get; set; }

        public int Port { get; set; }

        public string Protocol { get; set; }
    }
}

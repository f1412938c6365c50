// Stand-in for the Atlas server: the row of the EF data model's table of general Microsoft Graph settings.
using System;

namespace CALBEREL.Atlas.EfDataModel
{
    public class EfGraphSettings
    {
        public Guid Id { get; set; }

        public bool NotificationsActivated { get; set; }

        public string NotificationsUrl { get; set; }

        public string NotificationsListenerHost { get; set; }

        public int NotificationsListenerPort { get; set; }

        public string Domain { get; set; }
    }
}

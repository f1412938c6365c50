// Stand-in for the Atlas server: a row of the administrator log.
using System;

namespace CALBEREL.Atlas.EfDataModel
{
    public class EfAdminLogEntry
    {
        public Guid Id { get; set; }

        public string Admin { get; set; }

        public string ChangedObject { get; set; }

        public string ChangedObjectContainer { get; set; }

        public DateTime Created { get; set; }

        public string Description { get; set; }

        public bool RoleSuperadmin { get; set; }
    }
}

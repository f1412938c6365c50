// Stand-in for the Atlas server: writes an entry of the administrator log outside an action run
// (e.g. the begin and end of a job that runs in the background).
using System;
using CALBEREL.Atlas.Data;
using CALBEREL.Atlas.EfDataModel;

namespace CALBEREL.Atlas.Visualization
{
    public static class ATVisualActionLogging
    {
        public static void Log(string a_actionID, string a_admin, string a_description, string a_changedObjectContainer, string a_changedObject, bool a_roleSuperadmin)
        {
            using (EfDbContext context = EfDbContext.Create(ATDataServices.GetDBConnection(ATDataServices.DB_CONNECTION_NAME_MAIN), true))
            {
                context.DsAdminLogEntries.Add(new EfAdminLogEntry
                {
                    Id = Guid.NewGuid(),
                    Admin = a_admin,
                    ChangedObject = a_changedObject ?? a_actionID,
                    ChangedObjectContainer = a_changedObjectContainer,
                    Created = DateTime.Now,
                    Description = a_description,
                    RoleSuperadmin = a_roleSuperadmin,
                });
                context.SaveChanges();
            }
        }
    }
}

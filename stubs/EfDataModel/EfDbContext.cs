// Stand-in for the Atlas server: the EF data model's context. The tables live in memory,
// one process one server.
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.Data;

namespace CALBEREL.Atlas.EfDataModel
{
    public class EfDbContext : IDisposable
    {
        private static readonly List<EfAdminLogEntry> s_adminLogEntries = new List<EfAdminLogEntry>();
        private static readonly List<EfGraphApp> s_graphApps = new List<EfGraphApp>();
        private static readonly List<EfGraphSettings> s_graphSettings = new List<EfGraphSettings>();
        private static readonly List<EfEndPoints> s_endPoints = new List<EfEndPoints>();

        private EfDbContext()
        {
            DsAdminLogEntries = new EfDbSet<EfAdminLogEntry>(s_adminLogEntries);
            DsGraphApps = new EfDbSet<EfGraphApp>(s_graphApps);
            DsGraphSettings = new EfDbSet<EfGraphSettings>(s_graphSettings);
            DsEndPoints = new EfDbSet<EfEndPoints>(s_endPoints);
        }

        public static EfDbContext Create(ATDBConnection a_connection, bool isIsolated)
        {
            return new EfDbContext();
        }

        public EfDbSet<EfAdminLogEntry> DsAdminLogEntries { get; private set; }

        public EfDbSet<EfGraphApp> DsGraphApps { get; private set; }

        public EfDbSet<EfGraphSettings> DsGraphSettings { get; private set; }

        public EfDbSet<EfEndPoints> DsEndPoints { get; private set; }

        public int SaveChanges()
        {
            return DsAdminLogEntries.Commit()
                + DsGraphApps.Commit()
                + DsGraphSettings.Commit()
                + DsEndPoints.Commit();
        }

        public void Dispose()
        {
        }
    }
}

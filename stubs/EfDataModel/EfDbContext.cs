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

        private EfDbContext()
        {
            DsAdminLogEntries = new EfDbSet<EfAdminLogEntry>(s_adminLogEntries);
        }

        public static EfDbContext Create(ATDBConnection a_connection, bool isIsolated)
        {
            return new EfDbContext();
        }

        public EfDbSet<EfAdminLogEntry> DsAdminLogEntries { get; private set; }

        public int SaveChanges()
        {
            return DsAdminLogEntries.Commit();
        }

        public void Dispose()
        {
        }
    }
}

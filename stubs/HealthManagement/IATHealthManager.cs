// Stand-in for the Atlas server: the health manager, which tells what the server lacks.
using System.Collections.Generic;

namespace CALBEREL.Atlas.HealthManagement
{
    public interface IATHealthManager
    {
        /// <summary>The server's current warnings, one text each.</summary>
        List<string> GetWarnings();
    }
}

// Stand-in for the Atlas server: whether a manager's or action's executions go to the administrator log.
using System;

namespace CALBEREL.Atlas.Visualization
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ATVisualActionLoggingAttribute : Attribute
    {
        public bool LoggingEnabled { get; set; } = true;
    }
}

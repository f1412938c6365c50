// Stand-in for the Atlas server: what a test of a Graph app found.
using System;

namespace CALBEREL.Atlas.GraphAppPool
{
    [Serializable]
    public class GraphAppEvalutationResult
    {
        /// <summary>The app cannot be used at all (it did not sign in).</summary>
        public bool ContainsFatalErrors { get; set; }

        /// <summary>What went wrong, null when nothing did.</summary>
        public string Error { get; set; }

        public bool IsCorrectlyConfiguredForCalendarSync { get; set; }

        public bool IsCorrectlyConfiguredForVDir { get; set; }
    }
}

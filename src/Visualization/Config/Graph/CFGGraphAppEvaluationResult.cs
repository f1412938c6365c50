using System;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Result of testing a Graph app (login and usability)
    /// </summary>
    [Serializable]
    public class CFGGraphAppEvaluationResult : ATVisualParamObject
    {
        #region Public properties
        /// <summary>
        /// The app is not usable (login failed)
        /// </summary>
        public bool ContainsFatalErrors { get; set; }

        /// <summary>
        /// Error message, null if no error occurred
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Per-feature results stored apart from ContainsFatalErrors, so each combination of flags
        /// can be reported.
        /// </summary>
        public bool IsCorrectlyConfiguredForCalendarSync { get; set; }

        public bool IsCorrectlyConfiguredForVDir { get; set; }
        #endregion Public properties
    }
}

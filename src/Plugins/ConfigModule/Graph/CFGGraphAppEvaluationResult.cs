using System;
using CALBEREL.Atlas.Visualization;

namespace CALBEREL.Atlas.Visualization.Config.Graph
{
    /// <summary>
    /// Ergebnis des Tests einer Graph-App (Anmeldung und Verwendbarkeit)
    /// </summary>
    [Serializable]
    public class CFGGraphAppEvaluationResult : ATVisualParamObject
    {
        #region Public properties
        /// <summary>
        /// Die App ist nicht verwendbar (Anmeldung fehlgeschlagen)
        /// </summary>
        public bool ContainsFatalErrors { get; set; }

        /// <summary>
        /// Fehlermeldung, null wenn kein Fehler aufgetreten ist
        /// </summary>
        public string Error { get; set; }

        public bool IsCorrectlyConfiguredForCalendarSync { get; set; }

        public bool IsCorrectlyConfiguredForVDir { get; set; }
        #endregion Public properties
    }
}

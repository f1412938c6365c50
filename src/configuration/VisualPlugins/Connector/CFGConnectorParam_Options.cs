using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector-Parameter: Optionen für Benutzer und Leitungen
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_Options : ATVisualParamObject
    {
        #region ***   enums   ***

        /// <summary>
        /// Wie Leitungen zu den Benutzern kommen
        /// </summary>
        public enum CreateLinesModes
        {
            /// <summary>neue Leitungen anlegen</summary>
            CreationOfNewLines = 0,
            /// <summary>vorhandene Leitungen über die Rufnummer zuordnen</summary>
            AssociationByNumber = 1,
            /// <summary>Leitungen der TK-Anlage über die Nebenstelle zuordnen</summary>
            AssociationByExtension = 2,
        }

        #endregion

        #region ***   public attributes   ***

        public CreateLinesModes CreateLinesMode { get; set; } = CreateLinesModes.CreationOfNewLines;

        /// <summary>
        /// Benutzer anlegen
        /// </summary>
        public bool CreateLines { get; set; }

        /// <summary>
        /// Leitungen den Benutzern zuordnen
        /// </summary>
        public bool AssignLines { get; set; }

        public bool AssignLinesForNewUsersOnly { get; set; }

        public bool AssignMultipleLines { get; set; }

        /// <summary>
        /// Leitungen löschen, die in der Quelle nicht mehr vorkommen
        /// </summary>
        public bool DeleteLines { get; set; }

        /// <summary>
        /// Benutzer in die gewählte Konfigurationsgruppe verschieben
        /// </summary>
        public bool MoveUsers { get; set; }

        /// <summary>
        /// Nur vorhandene Attribute ändern (Textdatei-Connector)
        /// </summary>
        public bool OnlyChangeExistingAttributes { get; set; }

        #endregion
    }
}

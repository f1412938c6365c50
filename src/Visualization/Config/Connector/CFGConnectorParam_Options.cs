using System;

namespace CALBEREL.Atlas.Visualization.Config.Connector
{
    /// <summary>
    /// Connector parameters: options for users and lines
    /// </summary>
    [Serializable]
    public class CFGConnectorParam_Options : ATVisualParamObject
    {
        #region ***   enums   ***

        /// <summary>
        /// How lines get to the users
        /// </summary>
        public enum CreateLinesModes
        {
            /// <summary>create new lines</summary>
            CreationOfNewLines = 0,
            /// <summary>assign existing lines by the phone number</summary>
            AssociationByNumber = 1,
            /// <summary>assign the PBX's lines by the extension</summary>
            AssociationByExtension = 2,
        }

        #endregion

        #region ***   public attributes   ***

        /// <summary>
        /// AssociationByExtension is stored in the ConfigureLineAssociation slot. The other two
        /// modes differ only by the SetAssociateOnly flag of the PhoneNumber mapping.
        /// </summary>
        public CreateLinesModes CreateLinesMode { get; set; } = CreateLinesModes.CreationOfNewLines;

        /// <summary>
        /// Create users
        /// </summary>
        public bool CreateLines { get; set; }

        /// <summary>
        /// Assign lines to the users
        /// </summary>
        public bool AssignLines { get; set; }

        /// <summary>
        /// Stored as the SetIgnore flag of both the TelephoneNumber and the DynamicLineType
        /// mappings.
        /// </summary>
        public bool AssignLinesForNewUsersOnly { get; set; }

        public bool AssignMultipleLines { get; set; }

        /// <summary>
        /// Delete lines that no longer occur in the source
        /// </summary>
        public bool DeleteLines { get; set; }

        /// <summary>
        /// Move users into the chosen config group
        /// </summary>
        public bool MoveUsers { get; set; }

        /// <summary>
        /// Change existing attributes only (text file connector)
        /// </summary>
        public bool OnlyChangeExistingAttributes { get; set; }

        #endregion
    }
}

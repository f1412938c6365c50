/*
 * Holds the contact list part of a template: the relationships offered within the own branch, to
 * other branches and to external contacts, the relationship modes, and the defaults and switches
 * chosen from these. The four option lists come in through the constructor and cannot be replaced
 * afterwards. The defaults are plain settable values.
 */
using System;
using System.Collections.Generic;
using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.Template
{
    /// <summary>
    /// Parameters of the template part contact list (default relationships)
    /// </summary>
    [Serializable]
    public class CFGTemplateContactList : CFGTemplateBase
    {
        #region constructors

        /// <param name="a_relationshipTypesOwnBranch">Allowed relationships within the own branch</param>
        /// <param name="a_relationshipTypesOtherBranches">Allowed relationships to other branches</param>
        /// <param name="a_relationshipTypesExternal">Allowed relationships to external contacts</param>
        /// <param name="a_relationshipModes">Allowed relationship modes</param>
        public CFGTemplateContactList(List<ATVisualListItem> a_relationshipTypesOwnBranch, List<ATVisualListItem> a_relationshipTypesOtherBranches,
            List<ATVisualListItem> a_relationshipTypesExternal, List<ATVisualListItem> a_relationshipModes)
        {
            // Each null argument becomes an empty list, so all four lists are non-null after
            // construction. The lists themselves stay mutable.
            RelationshipTypesOwnBranch = a_relationshipTypesOwnBranch ?? new List<ATVisualListItem>();
            RelationshipTypesOtherBranches = a_relationshipTypesOtherBranches ?? new List<ATVisualListItem>();
            RelationshipTypesExternal = a_relationshipTypesExternal ?? new List<ATVisualListItem>();
            RelationshipModes = a_relationshipModes ?? new List<ATVisualListItem>();
        }

        #endregion constructors

        #region public attributes

        /// <summary>
        /// The default for the own branch is stored separately as a relationship name in
        /// DefaultRelationshipForOwnBranch and is not checked against this list here.
        /// </summary>
        public List<ATVisualListItem> RelationshipTypesOwnBranch { get; private set; }

        public List<ATVisualListItem> RelationshipTypesOtherBranches { get; private set; }

        public List<ATVisualListItem> RelationshipTypesExternal { get; private set; }

        public List<ATVisualListItem> RelationshipModes { get; private set; }

        public bool AllowDefaultRelationship { get; set; }

        public bool AllowExternalGlobalAssistant { get; set; }

        public bool AllowMyGlobalAssistant { get; set; }

        public bool MonitorNumbersAfterPickup { get; set; }

        /// <summary>
        /// Name of the relationship (ATUserRelationshipType)
        /// </summary>
        public string DefaultRelationshipForExternal { get; set; }

        /// <summary>
        /// Like DefaultRelationshipForExternal, these hold a relationship name. Nothing here checks
        /// the name against the matching RelationshipTypes list.
        /// </summary>
        public string DefaultRelationshipForOtherBranches { get; set; }

        public string DefaultRelationshipForOwnBranch { get; set; }

        /// <summary>
        /// Typed as the enum itself, unlike the three relationship defaults, which are strings.
        /// </summary>
        public ATUserRelationshipMode DefaultRelationshipMode { get; set; }

        #endregion public attributes
    }
}

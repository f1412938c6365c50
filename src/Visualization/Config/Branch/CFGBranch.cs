using System;
using CALBEREL.Atlas.Template;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    /// <summary>
    /// Parameter eines Standorts (Neu, Eigenschaften, Duplizieren): Name, Beschreibung und je Funktion,
    /// ob der Standort sie für seine Konfigurationsgruppen sperrt (Blocked) oder freigibt (Unblocked)
    /// </summary>
    [Serializable]
    public class CFGBranch : ATVisualParamObject
    {
        #region public attributes

        /// <summary>
        /// Die GUID des Standorts; die leere GUID bei einem neuen Standort
        /// </summary>
        public string Id { get; set; } = ATGuid.EmptyGuid().ToString();

        /// <summary>
        /// On create, this name goes to BranchGetNew.
        /// </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Every function starts Unblocked. These defaults stay in place when no branch manager
        /// fills the object.
        /// </summary>
        public ATTemplateFunctionTypes FunctionCollaboration { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionContactList { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionFax { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionFederation { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionInstantMessaging { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionMobileControl { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionPresence { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionSms { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionTelephony { get; set; } = ATTemplateFunctionTypes.Unblocked;

        public ATTemplateFunctionTypes FunctionVoicemail { get; set; } = ATTemplateFunctionTypes.Unblocked;

        #endregion public attributes
    }
}

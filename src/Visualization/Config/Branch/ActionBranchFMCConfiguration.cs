using CALBEREL.Atlas.Config;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config.Telephony;
using static CALBEREL.Atlas.Config.Base.ResX;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    /// <summary>
    /// Die Klasse enthält die Funktionalität FMC Konfiguration eines Benutzers von VUser aus bearbeiten zu können.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.EditObject,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    class ActionBranchFMCConfiguration : ActionBaseFMCConfiguration
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionBranchFMCConfiguration" />-Klasse.
        /// </summary>
        public ActionBranchFMCConfiguration()
            : base()
        {
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID
        {
            // Other code refers to the action by this ID, so renaming it breaks every reference to
            // the action.
            get { return "Branch.ActionFMCConfiguration"; }
        }

        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName
        {
            // The resource text takes the soft phone's display name as its argument.
            get { return Ids_MenuActionBranchFMCConfiguration(Ids_Config_AnyDeviceSoftphone); }
        }

        /// <summary> 
        /// Liefert die Aktionseigenschaften für das angesprochene Objekt zurück.
        /// </summary> 
        /// <param name="a_objectID">Die ID des Objektes.</param>
        /// <param name="a_objectType">Der Typ des Objektes.</param> 
        /// <param name="a_objectInfo">Die Informationen zu diesem Objekt.</param>
        /// <returns>Gibt die <see cref="ATVisualActionInfo"/> für diese Aktion zurück.</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            ATVisualActionInfo result = new ATVisualActionInfo(ActionID, DisplayName);
            // The action always goes into the header menu, even when it is hidden.
            result.AddProperty("HeaderMenuAction", true);
            // The action is shown only for a branch, and only when the ATTendant product is
            // installed. When it is shown, it also gets a separator.
            if (!ATInstallation.HasFeature(ATInstallationFeatures.ProductATTendant) ||
                a_objectType != "Branch.ObjectType")
            { //Aktuell unterstützte Typen
                result.AddProperty("Hidden", true);
            }
            else
            {
                result.AddProperty("Separator", true);
            }
            return result;
        }
    }
}

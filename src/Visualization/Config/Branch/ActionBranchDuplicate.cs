using System;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.Security;
using static CALBEREL.Atlas.Config.Base.ResX;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    using Administrator = CALBEREL.Atlas.Config.Base.Administrator;
    /// <summary>
    /// Das Aktionsobjekt welches für die Aktion Niederlassung duplizieren verwendet wird.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Copy,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    class ActionBranchDuplicate : ActionBranchBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionBranchDuplicate" />-Klasse.
        /// </summary>
        public ActionBranchDuplicate()
            : base()
        {
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID { get { return "Branch.ActionDuplicate"; } }


        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName { get { return Ids_MenuActionBranchDuplicate; } }

        /// <summary> 
        /// Führt die Standardaktion aus
        /// </summary> 
        /// <param name="a_containerID">Verweist auf den aktuellen Container.</param>
        /// <param name="a_objectID">Verweist auf das Objekt.</param>
        /// <param name="a_param">Der Parameter für die Aktion.</param> 
        /// <returns>Returns das <see cref="IATVisualActionResult"/>.</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // a_param must be a CFGBranch carrying the new name and description. Otherwise nothing
            // is duplicated and OK is returned with a null result object.
            CFGBranch branch = a_param as CFGBranch;

            try
            {
                // Branch anhand der uebergebenen ID (a_objectID) duplizieren
                if (branch != null)
                {
                    IATBranchManager branchMgr = null;
                    if ((branchMgr = Atlas.Config.Base.Branch.BranchManager) != null)
                    {
                        //Duplizierte Branch erstellen
                        ATGuid guidDupBranch = branchMgr.BranchDuplicate(new ATGuid(a_objectID), branch.Name, branch.Description);
                        // The ID of the new branch is written into the same param object that is
                        // returned to the client.
                        branch.Id = guidDupBranch.ToString();
                    }
                }
            }
            catch (Security.ATSecurityException secExcpt)
            {
                // Security errors are returned without logging; every other exception is logged
                // first.
                return new ATVisualActionResultError(new ATVisualParamObjectError(secExcpt.GetExceptionMessage()));
            }
            catch (Exception e)
            {
                Atlas.Config.LogConfig.Generic.LOG_ERROR("ActionBranchDuplicate.Execute", e);
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
            return new ATVisualActionResultOk(branch);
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
            // ActionAuthorizationLevel is None, so visibility is controlled only here: the action
            // is hidden for anyone without the superadmin role.
            ATVisualActionInfo result = BuildVisualActionInfo(a_objectType, new[] { "Branch.ObjectType" });
            if ( !Administrator.HasRoleSuperadmin)
            {
                result.AddProperty("Hidden",true);
            }
            result.AddProperty("HeaderMenuAction", true);

            return result;
        }

        /// <summary> 
        /// Liefert den Wert des Parameters zurück. 
        /// </summary>
        /// <param name="a_containerID">Die ID des Behälters.</param>
        /// <param name="a_objectID">Die ID des Objektes.</param> 
        /// <returns> Der Parameter der für die Aktion benötigt wird, beispielsweise ein CFGBranch Objekt.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // Without a branch manager the dialog gets an empty CFGBranch.
            CFGBranch result = new CFGBranch();
            
            IATBranchManager branchMgr = null;
            if (( branchMgr =Atlas.Config.Base.Branch.BranchManager) != null)
            {
                // The dialog is prefilled from the source branch. Execute duplicates the branch
                // given by a_objectID, not any ID held in the param.
                ATBranch branch = branchMgr.BranchQuery(new ATGuid(a_objectID), false);
                InitParamFromBranch(branch, result, true);
            }
            return result;
        }
    }
}

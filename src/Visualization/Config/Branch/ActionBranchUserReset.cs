using System;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Container;
using CALBEREL.Atlas.User;
using CALBEREL.Atlas.Visualization;
using CALBEREL.Atlas.Visualization.Config;
using CALBEREL.Atlas.Visualization.Config.User;
using CALBEREL.Atlas.Config;
using System.Linq;

namespace CALBEREL.Atlas.Visualization.Config.Branch
{
    /// <summary>
    /// Runs of this action are not written to the action log.
    /// </summary>
    [ATVisualActionLogging(LoggingEnabled=false)]
    [ATVisualActionType(ActionType = ATVisualActionTypes.Reset,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None)]
    class ActionBranchUserReset : ActionUserResetBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionBranchUserReset" />-Klasse.
        /// </summary>
        internal ActionBranchUserReset()
            : base()
        {
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID { get { return "Branch.ActionUserReset"; } }

        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_MenuActionBranchUserReset; } }

        /// <summary>
        /// Führt die Standardaktion aus
        /// </summary>
        /// <param name="a_containerID">Die ID des Behälters.</param>
        /// <param name="a_objectID">Die ID des Objektes.</param>
        /// <param name="a_param">Der Parameter für die Aktion.</param>
        /// <returns>Gibt das <see cref="IATVisualActionResult"/> mit dem Wert der Ausführung zurück!</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            // Ok is also returned when a_param is not a CFGUserReset or there is no user manager.
            // In that case nothing is reset.
            try
            {
                CFGUserReset resetConfigObj = null;
                if ((resetConfigObj = a_param as CFGUserReset) != null)
                {
                    IATUserManager userMgr = null;
                    if ((userMgr = Atlas.Config.Base.User.UserManager) != null)
                    {
                        //Alle benutzer holen
                        resetConfigObj.Users = userMgr.UserGetByBranch(new ATGuid(a_objectID)).Select(
                            g => new CFGBaseDirectoryObject(a_objectID, g.ToString())).ToList();

                        //dann ausführen!
                        ExecuteAction(ActionID, resetConfigObj);
                    }
                }
                return new ATVisualActionResultOk();
            }
            catch (Security.ATSecurityException secExp)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError( secExp.GetExceptionMessage()));
            }
            catch (Exception exp)
            {
                return new ATVisualActionResultError(new ATVisualParamObjectError(exp.Message));
            }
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
            result.AddProperty("HeaderMenuAction", true);

            // Hiding the action does not stop the separator check below; the two are set
            // independently.
            if (a_objectType != "Branch.ObjectType")
            { //Aktuell unterstützte Typen
                result.AddProperty("Hidden", true);
            }
            // The FMC configuration action adds a separator exactly when ATTendant is installed.
            // This one adds it exactly when ATTendant is not installed.
            if (!ATInstallation.HasFeature(ATInstallationFeatures.ProductATTendant))
            {
                result.AddProperty("Separator", true);
            }
            return result;
        }

        /// <summary> 
        /// Liefert den Wert des Parameters zurück. 
        /// </summary>
        /// <param name="a_containerID">Die ID des Behälters</param>
        /// <param name="a_objectID">Die ID des Objektes</param> 
        /// <returns>Gibt den Parameter zurück, der für die Aktion benötigt wird.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            // The branch GUID is passed to ConfigGroupQuery, so the branch is read as a config
            // group.
            ATConfigGroup currentGroup = Atlas.Config.Base.User.UserManager.ConfigGroupQuery(new ATGuid(a_objectID),true,true,false);
            CFGUserReset resetObject = new CFGUserReset()
            {
                UsersExist = Atlas.Config.Base.User.UserManager.UserAnyByBranch(new ATGuid(a_objectID))
            };

            // The base class fills the rest of the reset form from this group.
            SetParameterInfos(resetObject,currentGroup);

            return resetObject;
        }
    }
}

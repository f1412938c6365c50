using System;
using System.Linq;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Federation;
using static CALBEREL.Atlas.Config.LogConfig;

namespace CALBEREL.Atlas.Visualization.Config.Federation
{
    /// <summary>
    /// Definiert die Aktionen fuer den containerlosen Zugriff auf die Federation-Einstellungen 
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Update,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None,
                        IsContainerAction = true)]
    public class ActionFederationSettings : ATVisualAction
    {

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionFederationSettings" />-Klasse.
        /// </summary>
        public ActionFederationSettings()
            : base()
        {
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID { get { return "Action.ActionFederationSettings"; } }


        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_FederationContainer_DisplayName; } }


        /// <summary>
        /// Enthält den Manager.
        /// </summary>
        public IFederationSettingsManager Manager
        {
            // The manager is read from the shared Federation setting on every access, the same way
            // as in ActionFederationCertificate.
            get { return Atlas.Config.Base.Federation.FederationSettingsManager; }
        }

        /// <summary>
        /// Führt die Standardaktion aus
        /// </summary>
        /// <param name="a_containerID">Verweist auf den aktuellen Container.</param>
        /// <param name="a_objectID">Verweist auf das Objekt.</param>
        /// <param name="a_param">Der Parameter für die Aktion.</param>
        /// <returns>Returns das <see cref="IATVisualActionResult"/>.</returns>
        public override IATVisualActionResult Execute(string a_containerID, string a_objectID, IATVisualParamObject a_param)
        {
            IATVisualActionResult result = null;
            try
            {
                CFGFederationSettings federationSettings = (CFGFederationSettings)a_param;
                // This Ok result is set before the branches. Any ActionType other than 4 or 1
                // returns Ok with the settings echoed back and nothing done.
                result = new ATVisualActionResultOk(federationSettings);

                // ActionType 4 only validates the certificate and never saves.
                if (federationSettings.ActionType == 4)
                {
                    // Item1 is false on failure. Item2 becomes the error message through ToString.
                    var error = Manager.ValidateCertificate(federationSettings);

                    if (error.Item1 == false)
                        result = new ATVisualActionResultError(new ATVisualParamObjectError(error.Item2.ToString()));
                    else
                        result = new ATVisualActionResultOk(federationSettings);

                }
                else if (federationSettings.ActionType == 1)
                {
                    // Save runs only if the settings or at least one remote address report a
                    // change. A null RemoteAddressList makes the ?. expression null, and "== true"
                    // treats that as unchanged.
                    if (federationSettings.HasChanged() || (federationSettings.RemoteAddressList?.Any(x => x.HasChanged()) == true))
                        Manager.Save(federationSettings);
                }

            }
            catch (Exception e)
            {
                Generic.LOG_ERROR("ActionFederationSettings.Execute", e);
                // Every exception, including a failed cast or Save, is logged and returned as an
                // error result that carries only the message. Nothing is thrown to the caller.
                return new ATVisualActionResultError(new ATVisualParamObjectError(e.Message));
            }
            return result;
        }

        //*************************************************************************************************************************
        /// <summary>
        /// Liefert die ActionInfo, die die GUI benötigt um Name und Aktionseigenschaften für das Objekt ändern zu können.
        /// </summary>
        /// <param name="a_objectID">Verweist auf das gerade zu ändernde Objekt.</param>
        /// <param name="a_objectType">Verweist auf den Objekttyp.</param>
        /// <param name="a_objectInfo">Der Infoparameter.</param>
        /// <returns>Returns Die <see cref="ATVisualActionInfo"/>"/>.</returns>
        public override ATVisualActionInfo GetActionInfo(string a_objectID, string a_objectType, object a_objectInfo)
        {
            return new ATVisualActionInfo(ActionID, DisplayName);
        }

        //*************************************************************************************************************************

        /// <summary> 
        /// Liefert die gespeicherten Federation-Einstellungen für den GUI-Client.
        /// </summary>
        /// <param name="a_containerID">Valid ID of container</param>
        /// <param name="a_objectID">Valid ID of object</param>
        /// <returns>Returns the <see cref="IATVisualParamObject"/> which is needed for this action.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            try
            {
                CFGFederationSettings databaseSettings = Manager.Load();
                // The first argument is a property name written as a literal, not nameof, so
                // renaming a property does not update these entries. "IP", "Protocol" and
                // "Thumbprint" are fixed texts, not resources, so they are not localized.
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("LocalhostAddressList", ResX.Ids_Hostname, false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("LocalhostAddress", "IP", false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("LocalhostPort", ResX.Ids_Port, false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("LocalFQDN", ResX.Ids_LocalFQDN, false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("LocalhostProtocol", "Protocol", false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("CertificateThumbprint", "Thumbprint", false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("FederationActivation", ResX.Ids_ConnectFederationActivation, false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("OpenFederationActivation", ResX.Ids_OpenFederationActivation, false));
                databaseSettings.SetParameterInfo(new ATVisualParameterInfo("StaticRouteActivation", ResX.Ids_StaticRouteActivation, false));

                // This is called after all labels are set, right before the object goes to the
                // client.
                databaseSettings.AddChangeListener();
                return databaseSettings;
            }
            catch (Exception e)
            {
                Generic.LOG_ERROR("ActionFederationSettings.GetParameter", e);
                // Errors are logged and returned as an error object instead of being thrown.
                return new ATVisualParamObjectError(e.Message);
            }
        }

    }
}

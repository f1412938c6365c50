using System;
using System.Text;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Federation;
using CALBEREL.Atlas.Resource;

namespace CALBEREL.Atlas.Visualization.Config.Federation
{
    /// <summary>
    /// Bietet eine Aktion zum holen des Status des Federation-Moduls.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Federation,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None,
                        IsContainerAction = true)]
    public class ActionFederationModuleState : ATVisualAction
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionFederationModuleState" />-Klasse.
        /// </summary>
        public ActionFederationModuleState()
            : base()
        {
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID { get { return "Action.ActionFederationModuleState"; } }

        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_FederationContainer_DisplayName; } }


        /// <summary>
        /// Enthält den Manager.
        /// </summary>
        public IFederationSettingsManager Manager
        {
            // This is resolved on every access, so a replaced settings manager is picked up
            // without re-creating the action.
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
            // Callers must pass a CFGFederationSettings with a SelectedRemoteHost set. Any other
            // type throws InvalidCastException here, and a null host throws NullReferenceException
            // on the next lines.
            CFGEndPoint endPoint = ((CFGFederationSettings)a_param).SelectedRemoteHost;

            EfDataModel.EfEndPoints efEndPoint = new EfDataModel.EfEndPoints();
            efEndPoint.HostName = endPoint.RemoteHostName;
            efEndPoint.IP = endPoint.RemoteHostAddress;
            efEndPoint.Port = endPoint.RemoteHostPort;
            efEndPoint.Protocol = endPoint.RemoteHostProtocol;
            efEndPoint.ID = endPoint.ID;

            // The result carries the selected endpoint object itself, not the EfEndPoints copy.
            return new ATVisualActionResultOk(endPoint);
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
        /// Liefert den Status des Federation-Moduls für den GUI-Client.
        /// </summary>
        /// <param name="a_containerID">Valid ID of container</param>
        /// <param name="a_objectID">Valid ID of object</param>
        /// <returns>Returns the <see cref="IATVisualParamObject"/> which is needed for this action.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
    
            try
            {
                // A fresh settings object is built per call, and only State is set here.
                CFGFederationSettings federationSettings = new CFGFederationSettings();

                // State is read once, so Item1, Item2 and Item3 all come from the same read of the
                // property.
                var state = Manager.State;

                StringBuilder content = new StringBuilder();
                // Item3 is flattened into one string with one line per entry. An empty sequence
                // yields an empty string.
                foreach (var x in state.Item3)
                {
                    content.AppendLine(x.ToString());
                }

                federationSettings.State = new Tuple<int, string, string>(state.Item1, state.Item2, content.ToString());
                return federationSettings;
            }
            catch (Exception e)
            {
                // Any failure, such as a null Manager, a null State or a null Item3, is rethrown
                // with context, and the cause is kept as the inner exception.
                throw new Exception("ActionFederationModuleState-> Error occured while reading state information", e);
            }
        }
    }
}

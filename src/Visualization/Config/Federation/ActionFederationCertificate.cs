using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using CALBEREL.Atlas.Config.Base;
using CALBEREL.Atlas.Federation;

namespace CALBEREL.Atlas.Visualization.Config.Federation
{
    /// <summary>
    /// Bietet eine Aktion zum holen der Zertifikate für die Federation.
    /// </summary>
    [ATVisualActionType(ActionType = ATVisualActionTypes.Federation,
                        ActionAuthorizationLevel = ATVisualActionAuthorizationLevels.None,
                        IsContainerAction = true)]
    public class ActionFederationCertificate : ATVisualAction
    {

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ActionFederationCertificate" />-Klasse.
        /// </summary>
        public ActionFederationCertificate()
            : base()
        {
        }

        /// <summary>
        /// Liefert den Aktionsbezeichner der Klasse.
        /// </summary>
        public override string ActionID { get { return "Action.ActionFederationCertificate"; } }

        /// <summary>
        /// Liefert den Anzeigename der Aktion.
        /// </summary>
        public override string DisplayName { get { return ResX.Ids_FederationContainer_DisplayName; } }


        /// <summary>
        /// Enthält den Manager.
        /// </summary>
        public IFederationSettingsManager Manager
        {
            // The manager is read from the shared Federation setting on every access, so a
            // replaced manager takes effect without a new action instance.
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
            // The settings come back to the client unchanged and nothing is saved here. A
            // parameter of another type throws InvalidCastException; null passes the cast.
            CFGFederationSettings federationSettings = (CFGFederationSettings)a_param;

            return new ATVisualActionResultOk(federationSettings);
        }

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

        /// <summary> 
        /// Liefert die verfügbaren Zertifikate und das gewählte Zertifikat für den GUI-Client.
        /// </summary>
        /// <param name="a_containerID">Valid ID of container</param>
        /// <param name="a_objectID">Valid ID of object</param>
        /// <returns>Returns the <see cref="IATVisualParamObject"/> which is needed for this action.</returns>
        public override IATVisualParamObject GetParameter(string a_containerID, string a_objectID)
        {
            try
            {
                // Only the thumbprint is taken from the stored settings. Every other field of the
                // returned object keeps the defaults of a new CFGFederationSettings.
                CFGFederationSettings dbFederationSettings = Manager.Load();

                CFGFederationSettings guiCFGFederationSettings = new CFGFederationSettings();
                // The list is read from the machine's certificate store on every call, not from
                // stored settings.
                guiCFGFederationSettings.CertificateList = GetMyCertificates();
                guiCFGFederationSettings.CertificateThumbprint = dbFederationSettings.CertificateThumbprint;

                return guiCFGFederationSettings;
            }
            catch (System.Exception e)
            {
                // Any failure, including Manager.Load or opening the store, is rethrown with the
                // original as inner exception. This does not return an error object the way
                // ActionFederationSettings.GetParameter does.
                throw new System.Exception("Fehler beim zertifikat zu laden", e);
            }
        }

        //-----------------------------------------------------------------

        /// <summary>
        /// Liefert die Zertifikate aus dem persönlichen Speicher des lokalen Computers.
        /// </summary>
        /// <returns>Gibt die Liste mit Zertifikaten zurück.</returns>
        private List<ATCertificate> GetMyCertificates()
        {
            //List< (ExpirationDate, FriendlyName, Issuer, Subject, Thumbprint, X509Extension Extensions) >
            List<ATCertificate> returnValue = new List<ATCertificate>();

            // Uses the Personal store of the local computer, not the store of the current user.
            X509Store certStore = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            certStore.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection foundCerts = certStore.Certificates;

            // Every certificate is listed, with no filter on expiry or private key. An empty store
            // gives an empty list.
            foreach (X509Certificate2 element in foundCerts)
            {
                // GetExpirationDateString gives local time formatted in the current culture, so
                // the client receives text rather than a date.
                returnValue.Add(new ATCertificate(element.GetExpirationDateString(), element.FriendlyName, element.Issuer, element.Subject, element.Thumbprint, element.Extensions));
            }

            certStore.Close();

            return returnValue;
        }
    }
}

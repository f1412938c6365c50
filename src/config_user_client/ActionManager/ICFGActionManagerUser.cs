using CALBEREL.Atlas.User;

namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Der Action-Manager der Benutzer, wie ihn andere Teile der Konfiguration nutzen
    /// </summary>
    public interface ICFGActionManagerUser
    {
        /// <summary>
        /// Erzeugt aus dem Parameterobjekt eines Benutzers das Serialobjekt der Benutzerverwaltung
        /// </summary>
        ATUserSerial CreateUserSerialObject(string a_actionID, string a_containerID, string a_objectID, CFGUser a_visObj);
    }
}

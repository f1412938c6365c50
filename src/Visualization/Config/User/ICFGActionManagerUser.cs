namespace CALBEREL.Atlas.Visualization.Config.User
{
    /// <summary>
    /// Der Action-Manager der Benutzer, wie ihn andere Teile der Konfiguration nutzen
    /// </summary>
    public interface ICFGActionManagerUser
    {
    }
}

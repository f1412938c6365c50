namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// Die Arten der Operationen, die im Hintergrund auf einem Objekt (Standort, Konfigurationsgruppe, Benutzer) laufen
    /// </summary>
    internal enum RunningAsyncOperationTypes
    {
        /// <summary>Löschen eines Standorts</summary>
        Delete,
        /// <summary>Löschen einer Konfigurationsgruppe (als Teil des Mehrfach-Löschens)</summary>
        DeleteConfigGroup,
        /// <summary>Löschen einer Konfigurationsgruppe</summary>
        ConfigGroup,
        ContactList_Reload,
        ContactList_Repair,
        Security_Password,
        Security_Relationships,
        Security_VoicemailPin,
        Settings_ConnectClient,
        Settings_Presence,
    }
}

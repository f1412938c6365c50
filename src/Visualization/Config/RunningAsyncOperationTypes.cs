namespace CALBEREL.Atlas.Visualization.Config
{
    /// <summary>
    /// The kinds of operations that run in the background on an object (branch, config group, user)
    /// </summary>
    internal enum RunningAsyncOperationTypes
    {
        /// <summary>Deleting a branch</summary>
        Delete,
        /// <summary>Deleting a config group (as part of deleting several)</summary>
        DeleteConfigGroup,
        /// <summary>Deleting a config group</summary>
        ConfigGroup,
        /// <summary>
        /// Each kind is tracked separately from the others in RunningAsyncOperations, because the
        /// kind is part of the key together with the object GUID.
        /// </summary>
        ContactList_Reload,
        ContactList_Repair,
        Security_Password,
        Security_Relationships,
        Security_VoicemailPin,
        Settings_ConnectClient,
        Settings_Presence,
    }
}

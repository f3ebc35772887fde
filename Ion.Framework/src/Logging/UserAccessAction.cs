namespace Ion.Framework.Logging
{
    /// <summary>
    /// What a user did, as written at the start of a user access log entry.
    /// </summary>
    public enum UserAccessAction
    {
        Login,
        LoginFailed,
        ReleaseSession,
        View,
        ChangeProperty,
        heSet,
        TimeSettingsChanged,
        ApplicationActivity,
        RebootInitiated,
        FirmwareUpgradeStarted,
        FirmwareUpgradeCompleted,
        AddCertificate,
        RemoveCertificate,
        AssignCertificate,
        DELETE,
        DELETEATTEMPT,
        FileDeleted,
        FileDeleteFailed,
        ResourceDeleted,
        WEARER_CHANGED,
        ACCESS_ACTION_ERASE_CREDENTIALS,
    }
}

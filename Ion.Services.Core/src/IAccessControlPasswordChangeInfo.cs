namespace Ion.Services.Core
{
    public interface IAccessControlPasswordChangeInfo
    {
        string UserName { get; }
        string NewPassword { get; }
        string OldPassword { get; }
        /// <summary>
        /// Reports whether OldPassword matched; this is separate from the new password's validity.
        /// </summary>
        bool ValidOldPassword { get; }

        /// <summary>
        /// This flag is used to change the Password of the admin user of the underlying Operating System.
        /// </summary>
        bool ChangeOsAdmin { get; }
    }
}

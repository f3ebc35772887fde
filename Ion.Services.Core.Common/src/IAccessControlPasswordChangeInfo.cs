namespace Ion.Services.Core.Common
{
    /// <summary>
    /// This interface defines the needed aspects for a 
    /// user changing his password.
    /// </summary>
    public interface IAccessControlPasswordChangeInfo
    {
        /// <summary>
        /// This property holds the username.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// This property holds the new password.
        /// </summary>
        string NewPassword { get; }
    }
}

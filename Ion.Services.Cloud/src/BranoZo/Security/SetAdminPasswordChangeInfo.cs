/*
 * Carries a user name and a new password as an access-control password change.
 */
using Ion.Services.Core.Common;

namespace Ion.Services.Cloud.BranoZo.Security
{
    internal class SetAdminPasswordChangeInfo : IAccessControlPasswordChangeInfo
    {
        public string UserName { get; set; }
        public string NewPassword { get; set; }
    }
}

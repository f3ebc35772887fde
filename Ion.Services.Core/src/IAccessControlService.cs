/*
 * Contract for managing users, passwords and roles. Most mutators take a list and report the
 * outcome as a single bool, so a caller cannot tell from the result which list entry failed.
 */
using System.Collections;
using System.Collections.Generic;

namespace Ion.Services.Core
{
    public interface IAccessControlService
    {
        string AuthenticationMethod { get; set; }

        /// <summary>
        /// This flags is used to indicate if Wearer ID and other security features are enabled.
        /// </summary>
        bool SecurityInitialized { get; set; }

        /// <summary>
        /// GetUsers and GetRoles return the non-generic IList, so callers must cast each element.
        /// </summary>
        IList GetUsers();

        bool AddUsers(List<IAccessControlUser> usersToAdd);

        bool RemoveUser(List<string> username);

        bool ChangePassword(List<IAccessControlPasswordChangeInfo> updateInfo);

        bool ResetPassword(List<string> username);

        bool ChangeRoles(string username, string[] roles);

        string[] GetUserRoles(string username);

        IList GetRoles();

        /// <summary>
        /// Returns password and roles through out parameters next to a bool result, unlike
        /// GetUserRoles, which returns roles directly.
        /// </summary>
        bool GetUserByName(string username, out string password, out string[] roles);

        bool ChangeSystemPassphrase(string newPassphrase, string oldPassphrase);

        bool Exist(string username);

        byte[] GetAccessControlHash();

        void UpdateAccessControl(List<IAccessControlUser> updateUserInformation);
    }
}

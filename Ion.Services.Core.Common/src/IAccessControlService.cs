using System.Collections;
using System.Collections.Generic;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// This interface allows other services and components to query for access control information, as well as
    /// add users, revoke users, update user password and roles.
    /// </summary>
    public interface IAccessControlService
    {
        /// <summary>
        /// The accepted values of this string are not defined by this interface.
        /// </summary>
        string AuthenticationMethod { get; set; }

        /// <summary>
        /// This method returns all users in the existing AAA database.
        /// This method returns all users in the password and role store.
        /// </summary>
        /// <returns>List of user names.</returns>
        IList GetUsers();

        /// <summary>
        /// This method adds the specified users.
        /// </summary>
        /// <param name="usersToAdd">An array of users to add.</param>
        bool AddUsers(List<IAccessControlUser> usersToAdd);

        /// <summary>
        /// This method removes the specified users.
        /// </summary>
        /// <param name="username">An array of users to remove.</param>
        bool RemoveUser(List<string> username);

        /// <summary>
        /// This method changes the password for the specified users.
        /// </summary>
        /// <param name="updateInfo">The users password changes information.</param>
        /// <returns>True if every password was changed.</returns>
        bool ChangePassword(List<IAccessControlPasswordChangeInfo> updateInfo);

        /// <summary>
        /// This method resets the password of the specified users.
        /// </summary>
        /// <param name="username">The users whose password is reset.</param>
        /// <returns>True if the reset was successful.</returns>
        bool ResetPassword(List<string> username);

        /// <summary>
        /// This method changes the roles for the specified user.
        /// </summary>
        /// <param name="username">The user to change roles for.</param>
        /// <param name="roles">The array of roles to change to.</param>
        bool ChangeRoles(string username, string[] roles);
        
        /// <summary>
        /// This method gets the roles for the specified user.
        /// </summary>
        /// <param name="username">The user to get roles for.</param>
        /// <returns>An array of roles.</returns>
        string[] GetUserRoles(string username);

        /// <summary>
        /// This property determines if the access control service has been previously  
        /// initialized with any principal's information.
        /// </summary>
        bool SecurityInitialized { get; set; }

        /// <summary>
        /// This method gets a copy of all the roles in the specified project scope.
        /// </summary>
        /// <returns>A copy of the existing roles.</returns>
        IList GetRoles();

        /// <summary>
        /// This method gets the user's password and roles based on the user name
        /// </summary>
        /// <param name="username">The users name.</param>
        /// <param name="password">The passord.</param>
        /// <param name="roles">The users roles.</param>
        /// <returns>True if user exist false otherwise.</returns>
        bool GetUserByName(string username, out string password, out string[] roles);

        /// <summary>
        /// Changes the system passphrase (used to encrypt password store and session database.
        /// </summary>
        /// <param name="newPassphrase">The new passphrase.</param>
        /// <param name="oldPassphrase">The old passphrase.</param>
        /// <returns>True if change was successful.</returns>
        bool ChangeSystemPassphrase(string newPassphrase, string oldPassphrase);

        /// <summary>
        /// Checks if credential already exists for given user name and password
        /// </summary>
        /// <param name="username">The username to check.</param>
        /// <returns>True is credential already exists, otherwise False</returns>
        bool Exist(string username);

        /// <summary>
        /// Obtains the hash of the file used to store the access control definitions
        /// </summary>
        /// <returns>The hash.</returns>
        byte[] GetAccessControlHash();
        
        /// <summary>
        /// This method updates the credential information contained in the access control service.
        /// </summary>
        /// <param name="updateUserInformation">The users name for the user that should get updated</param>
        void UpdateAccessControl(List<IAccessControlUser> updateUserInformation);
    }
}

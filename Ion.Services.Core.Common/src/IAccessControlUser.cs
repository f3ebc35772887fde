using System.Collections.Generic;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Interface for an access control user.
    /// </summary>
    public interface IAccessControlUser
    {
        /// <summary>
        /// The name of the user (login name)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The password for the user.
        /// </summary>
        string Password { get; }
        
        /// <summary>
        /// The roles that the user is mapped against.
        /// </summary>
        List<string> Roles { get; }
    }
}

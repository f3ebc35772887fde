/*
 * Read-only user record, passed in lists to AddUsers and UpdateAccessControl.
 */
using System.Collections.Generic;

namespace Ion.Services.Core
{
    public interface IAccessControlUser
    {
        string Name { get; }
        string Password { get; }
        List<string> Roles { get; }
    }
}

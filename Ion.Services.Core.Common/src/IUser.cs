/*
 * User view exposing integer Id, Username and Roles as a non-generic IList.
 */
namespace Ion.Services.Core.Common
{
    using System.Collections;
    using System.Collections.Generic;

    public interface IUser
    {
        int Id { get; }

        string Username { get; }

        IList Roles { get; }
    }
}

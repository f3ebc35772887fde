/*
 * User contract; Roles is a non-generic IList, so its elements are untyped.
 */
using System.Collections;

namespace Ion.Services.Core;

public interface IUser
{
    int Id { get; }
    string Username { get; }

    IList Roles { get; }
}

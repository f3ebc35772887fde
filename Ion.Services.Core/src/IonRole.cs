/*
 * Bitwise role flags; User through Administrator each use a distinct single bit.
 */
using System;

namespace Ion.Services.Core;

[Flags]
public enum IonRole
{
    User = 0x0001,
    Poweruser = 0x0004,
    Superuser = 0x0008,
    Administrator = 0x0010,
    System = 1000
}

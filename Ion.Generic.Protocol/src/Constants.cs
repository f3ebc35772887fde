/*
 * Declares an empty Constants class in the generic protocol namespace.
 */
using Ion.Framework.Core;

namespace Ion.Generic.Protocol
{
    class Constants
    {
    }
}

/*
 * Declares a public class in the protocol namespace that has no members yet.
 */
using Ion.Framework;

namespace Ion.BranoZo.Protocol
{
    public class Constants
    {
    }
}

/*
 * Declares an empty internal class named Constants in this namespace.
 */
namespace Ion.Integration
{
    class Constants
    {
    }
}

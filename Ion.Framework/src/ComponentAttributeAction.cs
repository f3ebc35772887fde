/*
 * Whether a component attribute was added or removed; added is zero.
 */
namespace Ion.Framework
{
    public enum ComponentAttributeAction
    {
        added,
        removed
    }
}

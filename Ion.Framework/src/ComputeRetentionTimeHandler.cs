/*
 * Callback that returns an unsigned retention time worked out for a given archive entry.
 */
namespace Ion.Framework
{
    public delegate uint ComputeRetentionTimeHandler(IArchiveEntry entry);
}

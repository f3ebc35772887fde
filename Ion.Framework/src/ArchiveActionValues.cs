/*
 * Four lowercase string constants naming archive actions; as const fields, their values are
 * compiled into each caller.
 */
namespace Ion.Framework
{
    public static class ArchiveActionValues
    {
        public const string Created = "created";
        public const string Updated = "updated";
        public const string Archived = "archived";
        public const string Removed = "removed";
    }
}

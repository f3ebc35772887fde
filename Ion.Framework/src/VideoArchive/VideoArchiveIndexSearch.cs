namespace Ion.Framework.VideoArchive
{
    /// <summary>
    /// Names used to query the searchable archive indexes.
    /// </summary>
    public static class VideoArchiveIndexSearch
    {
        /// <summary>
        /// The input part of a query for every video input; with ":*" for every unit it reads
        /// "videoinput_*:*", the form the indexes expand.
        /// </summary>
        public const string ArchiveQueryKey = "videoinput_*";
    }
}

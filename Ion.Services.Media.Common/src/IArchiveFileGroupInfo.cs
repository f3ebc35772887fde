namespace Ion.Services.Media.Common
{
    /// <summary>
    /// Describes a group of files by type, total size and count
    /// </summary>
    public interface IArchiveFileGroupInfo
    {
        /// <summary>
        /// The type of file this record represents
        /// </summary>
        MediaType FileType { get; }

        /// <summary>
        /// How many files of this type are present on the current storage
        /// </summary>
        int FileCount { get; }

        /// <summary>
        /// The total number of bytes in all the files of this type
        /// </summary>
        long TotalSize { get; }
    }
}

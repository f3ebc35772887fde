/*
 * Indexes media files on storages, reports full or changed storage through events, and groups
 * files by MediaType.
 */
using Ion.Framework;
using System.Collections;
using System.Collections.Generic;

namespace Ion.Services.Media.Common
{
    public delegate void SimpleMediaIndex_StorageFullDelegate(string Drive);
    public delegate void SimpleMediaIndex_StorageChangedDelegate();

    public enum MediaType
    {
        Video,
        Audio,
        Other,

        // Other spellings callers use for the members above.
        MEDIA_TYPE_VIDEO = Video,
        /// <summary>
        /// Each alias shares its member's value, so a switch cannot list both, and ToString may
        /// return either name.
        /// </summary>
        eRecordings = Video,
        MEDIA_TYPE_AUDIO = Audio,
        eMusic = Audio,
        MEDIA_TYPE_UNKOWN = Other,
        eOther = Other,
    }

    public interface ISimpleMediaIndex
    {
        event SimpleMediaIndex_StorageFullDelegate OnStorageFull;
        event SimpleMediaIndex_StorageChangedDelegate OnStorageChanged;
        /// <summary>
        /// The bool result and the out IsFull flag are two separate outputs.
        /// </summary>
        bool IsStorageFull(string StoragePath, out bool IsFull);

        IList<string> GetIndexedStorages();
        IList<string> GetFilesForMedia(MediaType Type);
		Dictionary<MediaType, IArchiveFileGroupInfo> GetFileGroupsInfo(string Storage);
	}
}

using Ion.Framework.Archiving;

namespace Ion.Framework.VideoArchive
{
    /// <summary>
    /// The recorder hands its storage to the index: the index follows the base paths of the
    /// storage's archive profiles, as the snapshot and metadata indexes do.
    /// </summary>
    public partial class VideoArchiveIndex : IRecordingStorageHandler
    {
        private IRecordingStorage m_RecordingStorage;

        /// <summary>
        /// Indexes the archive of each profile of the storage (the first storage registered is
        /// kept), and the archives of later profiles as they are configured or become active.
        /// </summary>
        public void RegisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (m_IndexLock)
            {
                if (m_RecordingStorage == null)
                {
                    m_RecordingStorage = recordingStorage;
                    m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged += AddArchiveProfiles;
                    m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged += AddArchiveProfiles;
                }
            }
            AddArchiveProfiles(recordingStorage.RecorderType);
        }

        public void UnregisterRecordingStorage(IRecordingStorage recordingStorage)
        {
            lock (m_IndexLock)
            {
                if (m_RecordingStorage == recordingStorage)
                {
                    m_RecordingStorage.ArchiveConfiguration.OnArchiveConfigurationChanged -= AddArchiveProfiles;
                    m_RecordingStorage.ArchiveConfiguration.OnActiveArchiveChanged -= AddArchiveProfiles;
                    m_RecordingStorage = null;
                }
            }
        }

        private void AddArchiveProfiles(RecorderType recorderType)
        {
            IRecordingStorage storage = m_RecordingStorage;
            if (storage != null)
            {
                foreach (ArchiveProfile profile in storage.ArchiveConfiguration.ArchiveProfiles)
                {
                    if (!ArchiveBasePathList.Contains(profile.ArchiveBasePath))
                    {
                        AddArchiveBasePath(profile.ArchiveBasePath, true);
                    }
                }
            }
        }
    }
}

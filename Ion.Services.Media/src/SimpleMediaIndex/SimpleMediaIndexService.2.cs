namespace Ion.Services.Media.SimpleMediaIndex
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;

    using Ion.Framework;
    using Ion.Framework.Service;
    using Ion.Framework.TestableObjects.File;
    using Ion.Framework.Helpers;
    using Ion.Framework.TestableObjects.Directory;

    using Ion.Services.Media.Common;

    [ServiceConfiguration("Ion.Services.Media.Data.SimpleMediaIndexServiceConfiguration, Ion.Services.Media")]
    [ServiceIdentifier("SimpleMediaIndexService")]
    [ServiceCategory("A9727246-98DF-4d03-84E7-2E3C916D7D42")]
    [ServiceVersion("1.0")]
    [DisplayName("Simple Media Index Service")]
    [Description("Simple Media Index service")]
    [HealthCheck("SimpleMediaIndexService", "SimpleMediaIndex", "internalservice", "Internal Services")]
    public partial class SimpleMediaIndexService : BaseService, ISimpleMediaIndex, IEventSubscribers
    {
        #region Internal Classes

        /// <summary>
        /// Info on existing archives
        /// </summary>
        class ArchiveFileInfo
        {
        }

        /// <summary>
        /// Information on a group of files from a file type
        /// </summary>
        class ArchiveFileGroupInfo : IArchiveFileGroupInfo
        {
            // Doc in interface
            public void GetGroupInfo(out int FileCount, out long TotalSize)
            {
                // Both outputs are always zero, whatever the group holds.
                FileCount = 0;
                TotalSize = 0;
            }

            #region IArchiveFileGroupInfo Members

            //
            // Doc in interface
            //
            public MediaType FileType
            {
                // Always yields a null MediaType, so callers must handle a group with no type.
                get
                {
                    return (MediaType)null;
                }
            }

            //
            // Doc in interface
            //
            public int FileCount
            {
                // Always reports zero files, matching what GetGroupInfo returns.
                get
                {
                    return 0;
                }
            }

            //
            // Doc in interface
            //
            public long TotalSize
            {
                // Always reports zero bytes, matching what GetGroupInfo returns.
                get
                {
                    return 0;
                }
            }

            #endregion
        }

        /// <summary>
        /// Holds per-drive state. CheckStorageFullness and GetFileGroup both take it as their drive
        /// argument.
        /// </summary>
        class ArchiveDriveInfo
        {
        }

        /// <summary>
        /// Storage update information
        /// </summary>
        class StorageUpdateInfo
        {
        }

        #endregion

        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.SystemException"></exception>
        /// <exception cref="System.FormatException"></exception>
        static SimpleMediaIndexService()
        {
            // Runs once per process, before any instance or static member is used. The identifier
            // is fixed, so the value is the same on every start.
            m_PrivateStore = new Guid("2118B9CF-A977-4ae6-8DE4-5DE73A144EB5");
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="Ion.Framework.ConnectionLostException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.MembershipException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IndexOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="System.InvalidTimeZoneException"></exception>
        /// <exception cref="System.IO.DriveNotFoundException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.IsolatedStorage.IsolatedStorageException"></exception>
        /// <exception cref="System.SystemException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimpleMediaIndexService()
        {
        }

        /// <summary>
        /// Called when initializing a service. This method initializes the DAL.
        /// </summary>
        /// <param name="resetConfiguration">Reset the service configuration</param>
        /// <param name="toDefault">To the default service configuration</param>
        /// <returns>On if any input parameter was changed</returns>
        /// <exception cref="DataAccessException, DataNotFoundException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            // Always reports a change, whatever the reset flags are.
            return true;
        }

        /// <summary>
        /// Initialize the service. 
        /// This method is called AFTER InitializeDatabase. It is used to perform tasks BEFORE 
        /// the service is registered with the engine. 
        /// </summary>
        /// <returns>Success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Initialize()
        {
            // Always succeeds, so the service goes on to Validate and registration.
            return true;
        }

        /// <summary>
        /// Called before service is disposed. This method ends and shutdowns the service.
        /// Allows for final clean up, work, and saving volatile data to configuration before shutdown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown() 
        {
        }

        /// <summary>
        /// Validates the service. Called AFTER Initialize(). Used to validate any 
        /// internal state with external services BEFORE service is registered. 
        /// </summary>
        /// <returns>Success</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            // Always succeeds, so nothing here ever blocks registration.
            return true;
        }

        /// <exception cref="Ion.Framework.ConnectionLostException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.MembershipException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IndexOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="System.InvalidTimeZoneException"></exception>
        /// <exception cref="System.IO.DriveNotFoundException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.IsolatedStorage.IsolatedStorageException"></exception>
        /// <exception cref="System.SystemException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsStorageFull(string StoragePath, out bool IsFull)
        {
            // IsFull is always false, so OnStorageFull has no trigger from this path.
            IsFull = false;
            // The return value is the call's own success, which is separate from fullness. It is
            // always true here.
            return true;
        }

        /// <summary>
        /// Returns null rather than an empty list, so callers must check for null before
        /// enumerating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<string> GetIndexedStorages()
        {
            return null;
        }

        /// <summary>
        /// Returns null for every media type, including one that has no files.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IList<string> GetFilesForMedia(MediaType Type)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any storage name, including one that is unknown or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<MediaType, IArchiveFileGroupInfo> GetFileGroupsInfo(string Storage)
        {
            return null;
        }

        #region InternalMembers
        /// <exception cref="Ion.Framework.ConnectionLostException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.MembershipException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IndexOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="System.InvalidTimeZoneException"></exception>
        /// <exception cref="System.IO.DriveNotFoundException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.IsolatedStorage.IsolatedStorageException"></exception>
        /// <exception cref="System.SystemException"></exception>
        /// <summary>
        /// This event is triggered when a media file archive has gone from 'available'
        /// to 'storage full', which implies that you should stop recording.
        /// </summary>
        public event SimpleMediaIndex_StorageFullDelegate OnStorageFull;

        /// <exception cref="Ion.Framework.ConnectionLostException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.MembershipException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IndexOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="System.InvalidTimeZoneException"></exception>
        /// <exception cref="System.IO.DriveNotFoundException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.IsolatedStorage.IsolatedStorageException"></exception>
        /// <exception cref="System.SystemException"></exception>
        public event SimpleMediaIndex_StorageChangedDelegate OnStorageChanged;

        /// <exception cref="Ion.Framework.ConnectionLostException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.MembershipException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IndexOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="System.InvalidTimeZoneException"></exception>
        /// <exception cref="System.IO.DriveNotFoundException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.IsolatedStorage.IsolatedStorageException"></exception>
        /// <exception cref="System.SystemException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/DriveListChanged")]
        public void OnStorageUpdate(Object sender, String topicName, EventArgs e)
        {
        }

        /// <exception cref="System.ApplicationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/RecorderClipUpdated")]
        public void OnRecorderClipUpdated(Object sender, String topicName, EventArgs e)
        {
        }

        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartDiskWatch() 
        {
        }

        /// <exception cref="System.ApplicationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopDiskWatch() 
        {
        }

        /// <summary>
        /// Called when the disk watch thread stops. Check the exception that may have
        /// caused the thread to die. Check if the thread should be stopped and restarted
        /// or not.
        /// </summary>
        /// <param name="threadId">Thread</param>
        /// <param name="e">Exception</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DiskWatchThreadStop(int threadId, Exception e)
        {
            // Returning true is the answer the thread-stop hook gives for every thread id and
            // exception, including a null exception.
            return true;
        }

        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <summary>
        /// The disk watch thread
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DiskWatch() 
        {
        }

        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckStorageFullness(ArchiveDriveInfo DriveInfo)
        {
            // Always returns true for any drive, including a null one. No fullness check is made
            // here.
            return true;
        }

        /// <summary>
        /// Treats every pair of files as equal, so a sort using this comparer keeps no defined
        /// alphabetical order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SortFilesAlpha(FileInfo x, FileInfo y)
        {
            return 0;
        }

        /// <summary>
        /// Index an attached drive
        /// </summary>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IndexDrive(string DrivePath) 
        {
        }

        /// <summary>
        /// Returns the media type for a given file extension. Returns null
        /// if the file is not a valid media type. The games we play here... GetType already taken...
        /// </summary>
        /// <param name="Extension">File extension</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MediaType GetFileMediaType(string Extension)
        {
            // Returns null for every extension, so no file is classed as media.
            return (MediaType)null;
        }

        /// <summary>
        /// Retrieves a file group info. Create the group if not existing and requested. 
        /// If not existing and not created, return null.
        /// </summary>
        /// <param name="Drive">Drive info</param>
        /// <param name="Extension">File extension of the group to find</param>
        /// <param name="Create">Create the group if not existing</param>
        /// <returns>The file group info associated to this extension</returns>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArchiveFileGroupInfo GetFileGroup(ArchiveDriveInfo Drive, string Extension, bool Create)
        {
            // Always returns null, even when Create is true, so callers cannot rely on a group
            // being created.
            return null;
        }

        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFileDrive(FileInfo File)
        {
            // Returns null for any file, so callers cannot map a file to its drive.
            return null;
        }

        /// <exception cref="Ion.Framework.ConnectionLostException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataAccessException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.MembershipException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IndexOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException"></exception>
        /// <exception cref="System.InvalidOperationException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="System.InvalidTimeZoneException"></exception>
        /// <exception cref="System.IO.DriveNotFoundException"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        /// <exception cref="System.IO.IsolatedStorage.IsolatedStorageException"></exception>
        /// <exception cref="System.SystemException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Returns null instead of an enumerator. Callers must check for null before calling
            // MoveNext.
            return null;
        }

        #endregion
    }
}

namespace Ion.Services.Media.SimpleAudioPlayback
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.ComponentModel;
    using System.IO;

    using Ion.Framework;
    using Ion.Framework.Service;

    using Ion.Services.Media.Common;
    using System.Runtime.CompilerServices;

    [ServiceConfiguration("Ion.Services.Media.Data.SimpleMediaIndexServiceConfiguration, Ion.Services.Media")]
    [ServiceIdentifier("SimpleMAudioPlaybackService")]
    [ServiceCategory("1733D522-70C8-4222-84A6-9A50653D8F20")]
    [ServiceVersion("1.0")]
    [DisplayName("Simple Audio Playback Service")]
    [Description("Simple Audio Playback service")]
    [HealthCheck("SimpleMediaIndexService", "SimpleMAudioPlaybackService", "internalservice", "Internal Services")]
    public partial class SimpleAudioPlaybackService : BaseService, ISimpleAudioPlayback, IEventSubscribers
    {
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.SystemException"></exception>
        /// <exception cref="System.FormatException"></exception>
        static SimpleAudioPlaybackService()
        {
            // Runs once per process, before any instance or static member is used.
            m_PrivateStore = new Guid("1CB13F96-1341-4ba7-9F9C-B85AE415F90C");
            // The table has 14 rows and 5 columns, and each row is labelled by a four-bit binary
            // index. Any index above the last row falls outside the table.
            MP3_BITRATE_INDEX = new[,] {
                                        {	32000,	32000,	32000,  32000,	8000 	}, // 0000
					                    {	64000,	48000, 40000,	48000,	16000 	}, // 0001
					                    {	96000,	56000,	48000,	56000,	24000	}, // 0010
					                    {	128000,	64000,	56000,	64000,	32000	}, // 0011
					                    {	160000,	80000,	64000,	80000,	40000	}, // 0100
					                    {	192000,	96000,	80000,	96000,	48000	}, // 0101
					                    {	224000,	112000,	96000,	112000,	56000	}, // 0110
					                    {	256000,	128000,	112000,	128000,	64000	}, // 0111
					                    {	288000,	160000,	128000,	144000,	80000	}, // 1000
					                    {	320000,	192000,	160000,	160000,	96000	}, // 1001
					                    {	352000,	224000,	192000,	176000,	112000	}, // 1010
					                    {	384000,	256000,	224000,	192000,	128000	}, // 1011
					                    {	416000,	320000,	256000,	224000,	144000	}, // 1100
					                    {	448000,	384000,	320000,	256000,	160000	}  // 1101
            };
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
        public SimpleAudioPlaybackService()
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
        public event SimpleAudioPlayback_PlaylistChanged OnPlaylistChanged;

        /// <summary>
        /// Neither ref argument is changed, so callers keep whatever values they passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPlaylistInfo(ref bool PlaylistValid, ref int FileCount)
        {
        }

        /// <summary>
        /// Reports success without changing any state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Play() 
        {
            return true;
        }

        /// <summary>
        /// Reports success without changing any state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Pause()
        {
            return true;
        }

        /// <summary>
        /// Reports success without changing any state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Next()
        {
            return true;
        }

        /// <summary>
        /// Reports success without changing any state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Prev()
        {
            return true;
        }

        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetRepeat(bool On)
        {
            // Reports success for both true and false. Repeat still reads true afterwards.
            return true;
        }

        /// <summary>
        /// Reports success for both true and false. InAlarm still reads true afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Alarm(bool On)
        {
            return true;
        }

        /// <summary>
        /// All four ref arguments are left as the caller passed them, and the call always reports
        /// success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPlayInformation(ref int Elapse, ref int Total, ref string TrackName, ref bool Playing)
        {
            return true;
        }

        /// <summary>
        /// The setter discards the value, so Repeat always reads true.
        /// </summary>
        public bool Repeat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Always true, whatever Play or Pause was called last.
        /// </summary>
        public bool Playing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        /// <summary>
        /// The setter discards the value, so InAlarm always reads true.
        /// </summary>
        public bool InAlarm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(Object sender, String topicName, EventArgs e)
        {
        }

        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(Object sender, String topicName, EventArgs e)
        {
        }

        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("InputPin/StateChange")]
        public void OnInputStateChanged(Object sender, String topicName, EventArgs e)
        {
        }

        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MediaIndex_OnStorageChanged()
        {
        }

        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GeneratePlaylistFromIndex()
        {
        }

        /// <exception cref="Ion.Framework.ActivityAlreadyRunningException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InternalPlay()
        {
            // Always reports success, with no playlist required.
            return true;
        }

        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InternalPause()
        {
            // Always reports success, even when nothing is playing.
            return true;
        }

        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InternalStop()
        {
            // Always reports success, even when nothing is playing.
            return true;
        }

        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InternalNextPrev(bool Next)
        {
            // Both directions give the same result.
            return true;
        }

        /// <summary>
        /// Takes no input and has no effect on Repeat.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePlaybackRepeat() 
        {
        }

        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCurrentFile(string CurrentFile)
        {
        }

        /// <summary>
        /// Goto the next file in the list
        /// </summary>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="System.Exception"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GotoNextFile()
        {
        }

        /// <summary>
        /// Goto the prev file in the list
        /// </summary>
        /// <exception cref="Ion.Framework.OperationFailedException"></exception>
        /// <exception cref="Ion.Framework.DataNotFoundException"></exception>
        /// <exception cref="System.Exception"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GotoPrevFile()
        {
        }

        /// <summary>
        /// Start the file buffering thread to pre-buffer the next file
        /// </summary>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.OutOfMemoryException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartFileBuffering() 
        {
        }

        /// <summary>
        /// Stop the file buffering thread
        /// </summary>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.OutOfMemoryException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopFileBuffering() 
        {
        }

        /// <summary>
        /// Called when the file buffering thread stops. Check the exception that may have
        /// caused the thread to die. Check if the thread should be stopped and restarted
        /// or not.
        /// </summary>
        /// <param name="threadId">Thread</param>
        /// <param name="e">Exception</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FileBufferingThreadStop(int threadId, Exception e)
        {
            return true;
        }

        /// <summary>
        /// The file buffering thread
        /// </summary>
        /// <exception cref="System.SystemException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        /// <exception cref="System.Exception"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FileBuffering() 
        {
        }

        /// <exception cref="System.SystemException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        /// <exception cref="System.Exception"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetAudioWavFileInfo(string Filename, out TimeSpan Duration, out uint Sampling)
        {
            // Outputs are zero for any file name, whether it is missing or null. A zero Sampling
            // value must not be used as a divisor.
            Duration = TimeSpan.Zero;
            Sampling = 0;
            return true;
        }

        /// <exception cref="System.SystemException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.DivideByZeroException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        /// <exception cref="System.Exception"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetAudioMp3FileInfo(string Filename, out TimeSpan Duration, out uint Sampling)
        {
            // Outputs are zero for any file name, whether it is missing or null. A zero Sampling
            // value must not be used as a divisor.
            Duration = TimeSpan.Zero;
            Sampling = 0;
            return true;
        }

        /// <exception cref="System.ApplicationException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ParseMp3FrameHeader(uint Header, out uint Sampling, out uint Bitrate)
        {
            // Both outputs are zero for every header value, so a bitrate read from here cannot be
            // used as a divisor.
            Sampling = 0;
            Bitrate = 0;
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
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Returns null instead of an enumerator. Callers must check for null before calling
            // MoveNext.
            return null;
        }

        #endregion

        /// <summary>
        /// Holds a playlist entry and has no members of its own.
        /// </summary>
        class PlaylistEntry
        {
        }
    }
}

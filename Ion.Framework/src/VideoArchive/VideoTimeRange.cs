using System;
using System.IO;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Interfaces;
using Ion.Framework.Watchdog;

namespace Ion.Framework.VideoArchive
{
	/// <summary>
	/// Helper class to hold metadata
	/// </summary>
	public class VideoTimeRange : IArchiveEntry
	{
        /// <summary>
        /// Input source of this clip
        /// </summary>
        public string Input;
		/// <summary>
		/// Start time of this time range
		/// </summary>
		public DateTime Start;
		/// <summary>
		/// End time of this time range
		/// </summary>
		public DateTime End;
		/// <summary>
		/// File from which this time range was gathered
		/// </summary>
		public string File;
		/// <summary>
		/// Parent directory of this file
		/// </summary>
		public string DirectoryPath;
		/// <summary>
		/// Size of this file
		/// </summary>
		public long FileSize;
        /// <summary>
        /// State of video clip
        /// </summary>
        public VideoClipState State;
        /// <summary>
        /// State of locking file
        /// </summary>
        public LockState LockState;
        /// <summary>
        /// Source (track) of the recording
        /// </summary>
        public string Source;
        /// <summary>
        /// Wearer recorded in the clip header
        /// </summary>
        public string WearerId;
        /// <summary>
        /// End time of the video itself, which can end before the clip's time range
        /// </summary>
        public DateTime VideoEnd;
        /// <summary>
        /// Stream and event information read from the clip
        /// </summary>
        public VideoArchiveMediaInfo MediaInfo;
        public bool HasAudio;
        public Guid RecordingSessionId;
        /// <summary>
        /// Whether the clip opens with the current archive password (VideoArchiveIndex.RefreshEncryptionStatusOnAllArchive).
        /// </summary>
        public bool IsDecryptable = true;
        /// <summary>
        /// Alarm transitions recorded in the clip, or null when none are known
        /// </summary>
        public VideoArchiveEventsInfo Alarms;

		/// <summary>
		/// Calculated property
		/// </summary>
		public string FullPath
		{
			get
			{
				// Path.Combine throws if either part is null, and returns File alone when File is
				// a rooted path.
				return Path.Combine( DirectoryPath, File );
			}
		}

		/// <summary>
		/// Copy properties of this object to another instance
		/// </summary>
		/// <returns>Clone object</returns>
		// The archive entry view of the clip's fields.
		DateTime ITimeEvent.Start { get { return Start; } }
		DateTime ITimeEvent.End { get { return End; } }
		DateTime ITimeEvent.VideoEnd { get { return VideoEnd; } }
		string IArchiveEntry.Source { get { return Source; } }
		string IArchiveEntry.DirectoryPath { get { return DirectoryPath; } }
		long IArchiveEntry.FileSize { get { return FileSize; } }

		public VideoTimeRange Clone()
		{
            // Copies every field one by one, so a field added to this class must be added here
            // too. Strings are shared by reference but cannot be changed, and the rest are value
            // types.
            return new VideoTimeRange()
            {                    
                End = this.End,
                File = this.File,
                DirectoryPath = this.DirectoryPath,
                FileSize = this.FileSize,
                Input = this.Input,
                LockState = this.LockState,
                Start = this.Start,
                State = this.State,
                Source = this.Source,
                WearerId = this.WearerId,
                VideoEnd = this.VideoEnd,
                MediaInfo = this.MediaInfo,
                HasAudio = this.HasAudio,
                RecordingSessionId = this.RecordingSessionId,
                IsDecryptable = this.IsDecryptable,
                Alarms = this.Alarms
            };
		}

	}
}

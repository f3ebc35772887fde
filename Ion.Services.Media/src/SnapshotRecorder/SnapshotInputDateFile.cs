/*
 * Represents one snapshot file as an archive entry and a time event, with its input, file name,
 * size, state, lock state and time span. Source and VideoEnd expose Input and End under the names
 * those interfaces use.
 */
using System;
using System.IO;
using System.Diagnostics;
using Ion.Framework.Core;
using Ion.Framework;
using Ion.Framework.VideoArchive;

namespace Ion.Services.Media.SnapshotRecorder
{
    [DebuggerDisplay("{File}, {Start}, {FileSize}")]
    public class SnapshotInputDateFile : IArchiveEntry, ITimeEvent
    {
        /// <summary>
        /// When read by the index cache this holds "name:channel" with the channel in lower case.
        /// </summary>
        public string Input;
        public string File;
        public SnapshotState State;
        public LockState LockState;

        public string Source
        {
            get { return this.Input;  }
        }  

        public DateTime Start { get; set; }
        /// <summary>
        /// The index cache sets End equal to Start on load and does not save it.
        /// </summary>
        public DateTime End { get; set; }
        public DateTime VideoEnd { get { return this.End; } }

        public string DirectoryPath { get; set; }
        public long FileSize { get; set; }

        /// <summary>
        /// Joins DirectoryPath and File; after a cache load, DirectoryPath is the folder of the
        /// index file.
        /// </summary>
        public string FullPath
        {
            get { return Path.Combine(DirectoryPath, File); }
        }

        public VideoArchiveMediaInfo MediaInfo
        {
            get;
        }

        /// <summary>
        /// Copies every settable member into a new instance; MediaInfo is not copied because it has
        /// no setter.
        /// </summary>
        public SnapshotInputDateFile Clone()
        {
            return new SnapshotInputDateFile
                    {
                        Input = this.Input,
                        Start = this.Start, 
                        End = this.End,
                        DirectoryPath = this.DirectoryPath,
                        File = this.File,
                        FileSize = this.FileSize,
                        State = this.State,
                        LockState = this.LockState
                    };
                    
        }
    }
}

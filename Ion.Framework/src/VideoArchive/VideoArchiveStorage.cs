using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
#if MONO_ION_COMMON
using ICSharpCode.SharpZipLib.Zip;
#else
using System.IO.Compression;
#endif
using Ion.Framework;

namespace Ion.Framework.VideoArchive {
    internal class VideoArchiveStorage {
        private string m_BasePath;
        private SortedList<string, VideoArchiveInput> m_VideoInputList;

        public VideoArchiveStorage(string basePath) {
            if (String.IsNullOrEmpty(basePath))
                throw new NullReferenceException("Missing base path.");

            this.m_BasePath = basePath;
            this.m_VideoInputList = new SortedList<string, VideoArchiveInput>();
       }

        public string StoragePath {
            get { return this.m_BasePath; }
        }

        public SortedList<string, VideoArchiveInput> VideoInputList {
            get { return this.m_VideoInputList; }
        }
    }

    internal class VideoArchiveInput {
        private string m_UnitName;
        private string m_InputName;
        private string m_FullInputName;
        private string m_InputPath;
        private SortedList<DateTime, VideoArchiveInputDate> m_VideoDateline;

        public VideoArchiveInput(string storagePath, string unit, string input) {
            if (String.IsNullOrEmpty(unit) || String.IsNullOrEmpty(input) || String.IsNullOrEmpty(storagePath))
                throw new NullReferenceException("Missing input name or storage path.");

            this.m_UnitName = unit;
            this.m_InputName = input;
            if (this.m_InputName.IndexOf(':') == -1)
                this.m_InputName += ":0";
            this.m_FullInputName = String.Format("{0}:{1}", this.m_InputName, unit);
            this.m_InputPath = Path.Combine(storagePath, unit);
            this.m_InputPath = Path.Combine(this.m_InputPath, input.Replace(':', '-'));
            this.m_VideoDateline = new SortedList<DateTime, VideoArchiveInputDate>();
        }

        public string UnitName {
            get { return this.m_UnitName; }
        }

        public string InputName {
            get { return this.m_InputName; }
        }

        public string FullInputName {
            get { return this.m_FullInputName; }
        }

        public string StoragePath {
            get { return this.m_InputPath; }
        }

        public SortedList<DateTime, VideoArchiveInputDate> VideoDateline {
            get { return this.m_VideoDateline; }
        }
    }

    internal class VideoArchiveInputDate {
        private DateTime m_Date;
        private string m_DatePath;
        private SortedList<DateTime, VideoTimeRange> m_VideoTimeline;
        private bool m_Persisted = true;

        public VideoArchiveInputDate(string inputPath, DateTime date) {
            if (String.IsNullOrEmpty(inputPath))
                throw new NullReferenceException("Missing input path.");

            this.m_Date = date;
            this.m_DatePath = Path.Combine(inputPath, date.ToUniversalTime().ToString("yyyy-MM-dd"));
            this.m_VideoTimeline = new SortedList<DateTime, VideoTimeRange>();
        }

        public DateTime Date {
            get { return this.m_Date; }
        }

        public string StoragePath {
            get { return this.m_DatePath; }
        }

        public SortedList<DateTime, VideoTimeRange> VideoTimeline {
            get{ return this.m_VideoTimeline; }
            set{ this.m_VideoTimeline = value; }
        }

        public bool Persisted {
            get { return this.m_Persisted; }
            set { this.m_Persisted = value; }
        }
    }

    internal class VideoArchiveIndexCache {

        private const string INDEXCACHE_MAGIC = "IONX";
        private const int INDEXCACHE_VERSON = 1;

        private SortedList<DateTime, VideoTimeRange> m_VideoTimeLine;
        private Mutex m_VideoTimeLineLock = new Mutex();

        private enum CacheField : int {
            MAGIC       = 0,
            VERSION     = 1,
            FILENAME    = 100,
            FILESTART   = 101,
            FILEEND     = 102,
            FILESIZE    = 103,
            FILEINPUT   = 104,
            FILESTATE   = 105,
            FILELOCKSTATE = 106,
            ENDOFFILE   = 255
        };

        public VideoArchiveIndexCache () {
            this.m_VideoTimeLine = new SortedList<DateTime, VideoTimeRange>();
        }

        public uint Version {
            get { return INDEXCACHE_VERSON; }
        }

        public SortedList<DateTime, VideoTimeRange> TimeLine {
            get { return this.m_VideoTimeLine; }
            set {
                if (value == null)
                    throw new ArgumentNullException("The index timeline cached cannot be null.");
                this.m_VideoTimeLine = value;
            }
        }

        public SortedList<DateTime, VideoTimeRange> Load(string filePath, DateTime day) {

            lock (this.m_VideoTimeLineLock) {
                using (FileStream stream = new FileStream(filePath, FileMode.Open)) {
                    using (BinaryReader reader = new BinaryReader(stream)) {
                        CacheField field = (CacheField) reader.ReadByte();
                        string magic = reader.ReadString();
                        if (field != CacheField.MAGIC || magic != INDEXCACHE_MAGIC)
                            throw new Exception("File is not a valid index cache.");

                        field = (CacheField) reader.ReadByte();
                        int version = reader.ReadInt32();
                        if (field != CacheField.VERSION || version != INDEXCACHE_VERSON)
                            throw new Exception("Unsupported index cache format.");

                        VideoTimeRange vtr = new VideoTimeRange();
                        vtr.File = String.Empty;
                        while (stream.Position < stream.Length) {
                            field = (CacheField) reader.ReadByte();
                            switch (field) {
                                case CacheField.FILENAME:
                                    //Store the video record in memory.
                                    if (!String.IsNullOrEmpty(vtr.File) && vtr.FileSize > 0 &&
                                        vtr.Start != DateTime.MinValue && (vtr.End != DateTime.MinValue
                                        || vtr.State == VideoClipState.Partial) &&
                                        vtr.Start.Date == day) {
                                        m_VideoTimeLine.Add(vtr.Start, vtr);
                                        vtr = new VideoTimeRange();
                                    }
                                    vtr.File = reader.ReadString();
                                    vtr.FileSize = 0;
                                    vtr.Start = DateTime.MinValue;
                                    vtr.End = DateTime.MinValue;
                                    vtr.Input = String.Empty;
                                    vtr.State = VideoClipState.Missing;
                                    vtr.LockState = LockState.Unlocked;
                                    break;
                                case CacheField.FILESIZE:
                                    vtr.FileSize = reader.ReadInt64();
                                    break;
                                case CacheField.FILESTART:
                                    vtr.Start = new DateTime(reader.ReadInt64());
                                    break;
                                case CacheField.FILEEND:
                                    vtr.End = new DateTime(reader.ReadInt64());
                                    break;
                                case CacheField.FILESTATE:
                                    vtr.State = (VideoClipState) reader.ReadInt32();
                                    break;
                                case CacheField.FILEINPUT:
                                    vtr.Input = reader.ReadString();

                                    // Two-field entries are converted on the fly to the
                                    // three-field format, using channel 0.

                                    var parts = vtr.Input.Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries);
                                    if (parts.Length == 2) {
                                        vtr.Input = string.Format("{0}:0:{1}", parts[0], parts[1].ToUpper());
                                    }
                                    else {
                                        vtr.Input = string.Format("{0}:{1}:{2}", parts[0], parts[1], parts[2].ToUpper());
                                    }
                                    break;
                                case CacheField.FILELOCKSTATE:
                                    vtr.LockState = (LockState)reader.ReadInt32();
									break;
                                case CacheField.ENDOFFILE:
                                    //Store the video record in memory.
                                    if (!String.IsNullOrEmpty(vtr.File) && vtr.FileSize > 0 &&
                                        vtr.Start != DateTime.MinValue && (vtr.End != DateTime.MinValue
                                        || vtr.State == VideoClipState.Partial) &&
                                        vtr.Start.Date == day)
                                        m_VideoTimeLine.Add(vtr.Start, vtr);

                                    magic = reader.ReadString();
                                    if (magic != INDEXCACHE_MAGIC)
                                        throw new Exception("Damaged index cache.");
                                    break;
								default:
                                    throw new Exception("Damaged index cache.");
                            }
                        }
                    }
                }
            }

            return this.m_VideoTimeLine;
        }

        public void Save(string filePath) {

            lock (this.m_VideoTimeLineLock) {
                using (FileStream stream = new FileStream(filePath, FileMode.Create)) {
                    using (BinaryWriter writer = new BinaryWriter(stream)) {
                        writer.Write((byte) CacheField.MAGIC);
                        writer.Write(INDEXCACHE_MAGIC);

                        writer.Write((byte) CacheField.VERSION);
                        writer.Write(INDEXCACHE_VERSON);

                        foreach (VideoTimeRange videoInfo in this.m_VideoTimeLine.Values) {
                            writer.Write((byte) CacheField.FILENAME);
                            writer.Write(videoInfo.File);

                            writer.Write((byte) CacheField.FILESIZE);
                            writer.Write(videoInfo.FileSize);

                            writer.Write((byte) CacheField.FILESTART);
                            writer.Write(videoInfo.Start.Ticks);

                            writer.Write((byte) CacheField.FILEEND);
                            writer.Write(videoInfo.End.Ticks);

                            writer.Write((byte) CacheField.FILEINPUT);
                            writer.Write(videoInfo.Input);

                            writer.Write((byte) CacheField.FILESTATE);
                            writer.Write((int) videoInfo.State);

                            writer.Write((byte) CacheField.FILELOCKSTATE);
							writer.Write((int)videoInfo.LockState & 1); //write only lock bit.
                        }

                        writer.Write((byte) CacheField.ENDOFFILE);
                        writer.Write(INDEXCACHE_MAGIC);

                        writer.Flush();
                    }
                }
            }

        }
    }

}

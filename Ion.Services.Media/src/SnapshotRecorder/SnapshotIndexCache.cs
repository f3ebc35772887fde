/*
 * Persists one day's snapshot file entries, keyed by start time, to a tagged binary index file and
 * reads them back. Save writes a MAGIC and VERSION header, then for each entry a run of one-byte
 * field tags, each followed by its value, and closes with an ENDOFFILE tag and the magic string
 * again. Load checks the header, then walks the tags and fills one entry at a time. It adds that
 * entry to the shared sorted list when the next FILENAME or the ENDOFFILE tag arrives, keeping
 * only entries whose start falls on the requested date. Both methods take the same lock, so a load
 * and a save on one instance do not interleave.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework.Core;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.SnapshotRecorder
{
    class SnapshotIndexCache
	{
		/// <summary>
		/// Written after the MAGIC tag and again after ENDOFFILE; Load rejects the file if either
		/// copy differs.
		/// </summary>
		const string INDEXCACHE_MAGIC = "SNAP";
		const int INDEXCACHE_VERSION = 1;

		/// <summary>
		/// One-byte tags that come before each value in the file. FILESTART carries UTC ticks as an
		/// Int64, FILESIZE an Int64, and FILESTATE and FILELOCKSTATE an Int32; strings are
		/// length-prefixed by BinaryWriter and BinaryReader, and no tag stores an end time.
		/// </summary>
		enum CacheField
		{
			MAGIC = 0,
			VERSION = 1,
			FILENAME = 100,
			FILESTART = 101,
			FILESIZE = 102,
			FILEINPUT = 103,
			FILESTATE = 104,
			FILELOCKSTATE = 105,
			ENDOFFILE = 255,
		}

		/// <summary>
		/// Load appends into this same list, so loading into a list that already holds an entry
		/// with the same start time makes SortedList.Add throw ArgumentException.
		/// </summary>
		SortedList<System.DateTime, SnapshotInputDateFile> m_SnapshotDateFiles;
		Mutex m_SnapshotDateLineLock = new Mutex();

		public SnapshotIndexCache()
		{
			m_SnapshotDateFiles = new SortedList<DateTime, SnapshotInputDateFile>();
		}

		public uint Version
		{
			get { return INDEXCACHE_VERSION; }
		}

		public SortedList<System.DateTime, SnapshotInputDateFile> DateLine
		{
			get
			{
				return m_SnapshotDateFiles;
			}
			set
			{
				if (null == value)
				{
					throw new System.ArgumentNullException("The index dateline cached cannot be null.");
				}

				m_SnapshotDateFiles = value;
			}
        }

		/// <summary>
		/// Returns the cache's own list instance rather than a new list.
		/// </summary>
		public SortedList<System.DateTime, SnapshotInputDateFile> Load(string filePath, DateTime day)
		{
			FileInfo snapshotFileName = new FileInfo(filePath);

			lock (m_SnapshotDateLineLock)
			{
				using (var fs = new FileStream(filePath, FileMode.Open))
				{
					using (var reader = new BinaryReader(fs))
					{
						var chkField = (CacheField)reader.ReadByte();
						var magic = reader.ReadString();

						if ((chkField != CacheField.MAGIC) ||
							(magic != INDEXCACHE_MAGIC))
						{
							throw new System.Exception("File is not a valid index cache.");
						}

						chkField = (CacheField) reader.ReadByte();
						var version = reader.ReadInt32();

						// Older versions pass this check; only a version above 1 is refused.
						if ((chkField != CacheField.VERSION) ||
							(version > INDEXCACHE_VERSION))
						{
							throw new System.Exception("Unsupported index cache format.");
						}						

						// One entry object is reused while its fields arrive, and a fresh one is
						// made only after the current one was added, so an entry that is skipped
						// is overwritten in place.
						var snapFile = new SnapshotInputDateFile();
						snapFile.File = string.Empty;

						while (fs.Position < fs.Length)
						{
							chkField = (CacheField) reader.ReadByte();
							switch (chkField)
							{
								// The previous entry counts as complete only with a name, a
								// positive size and a start time; FILESTART sets End equal to
								// Start.
								case CacheField.FILENAME:
									// Store previous snapshot entry					
									if ((!string.IsNullOrEmpty(snapFile.File)) &&
										(snapFile.FileSize > 0) &&
										(snapFile.Start != DateTime.MinValue) &&
										(snapFile.End != DateTime.MinValue))
									{
										if (snapFile.Start.Date == day)
										{
											m_SnapshotDateFiles.Add(snapFile.Start, snapFile);
											snapFile = new SnapshotInputDateFile();
										}
									}
									// Every field is reset so values from a skipped entry do not
									// carry into this one; DirectoryPath is the folder that holds
									// the index file.
									snapFile.File = reader.ReadString();
									snapFile.FileSize = 0;
									snapFile.Start = DateTime.MinValue;
									snapFile.End = DateTime.MinValue;
									snapFile.Input = string.Empty;
									snapFile.State = SnapshotState.Missing;
									snapFile.LockState = LockState.Unlocked;
									snapFile.DirectoryPath = snapshotFileName.DirectoryName;
									break;
								case CacheField.FILESIZE:
									snapFile.FileSize = reader.ReadInt64();
									break;
								case CacheField.FILESTART:
									snapFile.Start = new DateTime(reader.ReadInt64(), DateTimeKind.Utc);
									snapFile.End = snapFile.Start;// end media archive file time will be calculate at a later stage
									break;
								case CacheField.FILESTATE:
									snapFile.State = (SnapshotState)reader.ReadInt32();
									break;
								case CacheField.FILEINPUT:
									snapFile.Input = reader.ReadString();
									// Normalizes the value to "name:channel": "video1" becomes
									// "video1:0" and "video1:A" becomes "video1:a", and parts
									// after the second are dropped.
									string[] inputParams = snapFile.Input.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
									if (inputParams.Length == 1)
									{
										snapFile.Input = string.Format("{0}:0", inputParams[0]);
									}
									else
									{
										snapFile.Input = string.Format("{0}:{1}", inputParams[0], inputParams[1].ToLower());
									}
									break;
								case CacheField.FILELOCKSTATE:
									snapFile.LockState = (LockState)reader.ReadInt32();
									break;
								// The last entry has no following FILENAME, so it is stored here;
								// an entry in Partial state is also accepted.
								case CacheField.ENDOFFILE:
									// Store the file entry						
									if ((!string.IsNullOrEmpty(snapFile.File)) &&
										(snapFile.FileSize > 0) &&
										(snapFile.Start != DateTime.MinValue) &&
										(snapFile.End != DateTime.MinValue || snapFile.State == SnapshotState.Partial))
									{
										if (snapFile.Start.Date == day)
										{
											m_SnapshotDateFiles.Add(snapFile.Start, snapFile);
										}
									}

									magic = reader.ReadString();
									if (magic != INDEXCACHE_MAGIC)
									{
										throw new System.Exception("Damaged index cache.");
									}
									break;
								// Any unknown tag ends the load with an exception, and entries
								// already added stay in the list.
								default:
									throw new System.Exception("Damaged index cache.");
							}
						}
					}
				}
			}
			return m_SnapshotDateFiles;
		}

		/// <summary>
		/// Entries are written in ascending start order, as SortedList.Values returns them; End is
		/// not written, so Load later rebuilds it from Start.
		/// </summary>
		public void Save(string filePath)
		{
			lock (m_SnapshotDateLineLock)
			{
				FileStream fs = null;

				// The stream comes from TransactedFile inside a TransactionScope, and txs.Complete
				// runs only after the whole file and the closing magic are written.
				using (var txs = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required))
				{
					try
					{
						using (fs = TransactedFile.CreateFileStream(filePath, TransactedFile.CreationOption.OverwriteOldFile))
						{
							var writer = new BinaryWriter(fs);

							writer.Write((byte)CacheField.MAGIC);
							writer.Write(INDEXCACHE_MAGIC);

							writer.Write((byte)CacheField.VERSION);
							writer.Write(INDEXCACHE_VERSION);

							foreach (var file in m_SnapshotDateFiles.Values)
							{
								writer.Write((byte)CacheField.FILENAME);
								writer.Write(file.File);

								writer.Write((byte)CacheField.FILESIZE);
								writer.Write(file.FileSize);

								writer.Write((byte)CacheField.FILESTART);
								writer.Write(file.Start.Ticks);												

								writer.Write((byte)CacheField.FILEINPUT);
								writer.Write(file.Input);

								writer.Write((byte)CacheField.FILESTATE);
								writer.Write((int)file.State);

								writer.Write((byte)CacheField.FILELOCKSTATE);
								// Only the lowest bit of the lock state is stored; a value of 3 is
								// written as 1.
								writer.Write((int)file.LockState & 1);
							}

							writer.Write((byte)CacheField.ENDOFFILE);
							writer.Write(INDEXCACHE_MAGIC);

							writer.Flush();
						}
						txs.Complete();
						return;
					}
					catch
					{
						// On any exception the method returns without calling txs.Complete and
						// without passing the error to the caller.
						return;
					}
				}
			}
		}
    }
}

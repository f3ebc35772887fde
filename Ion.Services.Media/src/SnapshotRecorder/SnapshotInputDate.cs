/*
 * Holds one calendar day of one input: the day itself, the folder for that day, and the snapshot
 * files recorded on it, sorted by start time.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Ion.Framework.Core;

namespace Ion.Services.Media.SnapshotRecorder
{    
    [DebuggerDisplay("{m_Date} --> {m_DatePath}")]
	public class SnapshotInputDate
	{
        readonly DateTime m_Date;
		readonly string m_DatePath;
		SortedList<DateTime, SnapshotInputDateFile> m_SnapshotDateFiles;

        /// <summary>
        /// Starts as true; nothing in this class changes it, so callers set it through Persisted.
        /// </summary>
        bool m_Persisted = true;

		public SnapshotInputDate(string inputPath, DateTime date)
		{
			if (string.IsNullOrEmpty(inputPath))
			{
				throw new System.NullReferenceException("Missing input path.");
			}

			m_Date = date;
			// The folder is named in yyyy-MM-dd form from the UTC conversion, so a local time near
			// midnight can land in the neighbouring day's folder.
			m_DatePath = Path.Combine(inputPath, date.ToUniversalTime().ToString("yyyy-MM-dd")); //UTC
			m_SnapshotDateFiles = new SortedList<DateTime, SnapshotInputDateFile>();
		}

		public DateTime Date 
		{
			get { return this.m_Date; }
		}

		public string StoragePath
		{
			get { return this.m_DatePath; }
        }

        public SortedList<System.DateTime, SnapshotInputDateFile> SnapshotDateFiles
		{
			get { return this.m_SnapshotDateFiles; }
			set { this.m_SnapshotDateFiles = value; }
		}

        public bool Persisted
        {
            get { return this.m_Persisted; }
            set { this.m_Persisted = value; }
        }
	}
}

/*
 * Describes one recording input: its normalized name, the folder under the storage root that holds
 * its snapshots, and a date-sorted list of its per-day records. Name and path are set only in the
 * constructor.
 */
using System.Collections.Generic;
using System.IO;

namespace Ion.Services.Media.SnapshotRecorder
{
    class SnapshotInput
    { 
        readonly string m_InputName;
        readonly string m_InputPath;
        
        SortedList<System.DateTime, SnapshotInputDate> m_SnapshotDateline;                        

		/// <summary>
		/// A name without a colon gains ":0". For example, input "video1" under storage "snap"
		/// gives InputName "video1:0" and StoragePath "snap\video1-0"; a null or empty argument
		/// throws NullReferenceException.
		/// </summary>
		public SnapshotInput(string storagePath, string input)
		{
            if ((string.IsNullOrEmpty(input)) ||
                (string.IsNullOrEmpty(storagePath)))
            {
                throw new System.NullReferenceException("Missing input name or storage path.");
            }                                       

            m_InputName = input;

            if (m_InputName.IndexOf(':') == -1)
            {
                m_InputName += ":0";
            }
            
            // This value is replaced on the next line; the on-disk folder is built from InputName.
            m_InputPath = Path.Combine(storagePath, m_InputName);
            // Replace ':' with '-', because it's not allowed in Windows paths (e.g. video1:0)
            m_InputPath = Path.Combine(storagePath, m_InputName.Replace(':', '-'));

            m_SnapshotDateline = new SortedList<System.DateTime, SnapshotInputDate>();
        }

        public string InputName 
		{ 
			get { return this.m_InputName; }
		}

		public string StoragePath 
		{ 
			get { return this.m_InputPath; }
		}			 

		public SortedList<System.DateTime, SnapshotInputDate> SnapshotDateline 
		{
			get { return this.m_SnapshotDateline; }
			// The setter accepts any value, including null.
			set { this.m_SnapshotDateline = value; }
		}
    }	
}

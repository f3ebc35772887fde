/*
 * Root of snapshot storage: the base folder and the inputs stored under it, keyed by string.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;

namespace Ion.Services.Media.SnapshotRecorder
{    
    class SnapshotStorage
    {
        readonly string m_BasePath;
        /// <summary>
        /// The field is readonly, but the list stays mutable through SnapshotInputList, so callers
        /// add and remove inputs on it directly.
        /// </summary>
        readonly SortedList<string, SnapshotInput> m_SnapshotInputList;

        public SnapshotStorage(string basePath)
        {
            if (string.IsNullOrEmpty(basePath))
            {
                throw new System.NullReferenceException("Missing base path.");
            }

            m_BasePath = basePath;
            m_SnapshotInputList = new SortedList<string, SnapshotInput>();
        }        

		public string StoragePath 
		{ 
			get { return this.m_BasePath; }
		}

        public SortedList<string, SnapshotInput> SnapshotInputList 
		{ 
			get { return m_SnapshotInputList; }
		}
    }
}

/*
 * Holds the state of one archive sequence search as a session: query bounds, paging counters, and
 * a FIFO of archive entries that callers add and then consume one at a time. Add, Dequeue and Peek
 * take a private lock. Clear resets everything for reuse and then clears the base session.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Http;
using Ion.Services.Web.Helper;

namespace Ion.Services.Web.Core
{
    public class SequenceSearchSession : Session
    {
        public DateTime Created;
        public string Sources;
        public DateTime Start;
        public DateTime End;
        /// <summary>
        /// Counts from 1. Clear sets it back to 1 and sets MaxResults to 0.
        /// </summary>
        public uint NextResult = 1;
        public uint MaxResults;
        public bool UseUtcFormat;

        private readonly Queue<IArchiveEntry> m_VideoTimeRanges = new Queue<IArchiveEntry>();
        private object m_LockObject = new object();

        #region Constructors
        public SequenceSearchSession() 
            : base() {}

        public SequenceSearchSession(string id) 
            : base(id){}
        #endregion

        #region Public Methods
        public void Add(List<IArchiveEntry> items)
        {
            lock(m_LockObject)
            {
                foreach(var item in items)
                    m_VideoTimeRanges.Enqueue(item);
            }
        }

        public void Add(IArchiveEntry item)
        {
            lock(m_LockObject)
            {
                m_VideoTimeRanges.Enqueue(item);
            }
        }

        /// <summary>
        /// Each read of this property removes and returns the oldest entry, so any read consumes an
        /// item, even a debugger watch. An empty queue gives null instead of throwing.
        /// </summary>
        public IArchiveEntry Dequeue
        {
            get
            {
                lock(m_LockObject)
                {
                    return (m_VideoTimeRanges.Count > 0) ? m_VideoTimeRanges.Dequeue() : null;
                }
            }
        }

        /// <summary>
        /// Returns the oldest entry without removing it, or null when the queue is empty.
        /// </summary>
        public IArchiveEntry Peek
        {
            get
            {
                lock(m_LockObject)
                {
                    return (m_VideoTimeRanges.Count > 0) ? m_VideoTimeRanges.Peek() : null;
                }
            }
        }

        public override int Count
        {
            get
            {
                return m_VideoTimeRanges.Count;
            }
        }
        #endregion

        #region Override

        /// <summary>
        /// Widens the range to MinValue through MaxValue and restores the paging fields to their
        /// starting values. Created is left unchanged.
        /// </summary>
        public override void Clear(bool expires)
        {
            m_VideoTimeRanges.Clear();
            Start = DateTime.MinValue;
            End = DateTime.MaxValue;
            Sources = null;
            NextResult = 1;
            MaxResults = 0;
            UseUtcFormat = false;
            base.Clear(expires);
        }
        #endregion
    }
}

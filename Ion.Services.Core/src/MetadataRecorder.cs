using System;

using Ion.Framework;
using Ion.Framework.Logging;
namespace Ion.Services.Core
{
	/// <summary>
	/// Implements the metadata recorder.
	/// </summary>
	/// <typeparam name="T">
	/// Metadata type.
	/// </typeparam>
	public class MetadataRecorder<T> : IMetadataRecorder2, IDisposable where T : IMetadataRecord2, new()
	{
        /// <summary>
		/// Constructs the metadata recorder.
		/// </summary>
		/// <param name="metadataDatabase">
		/// Metadata database.
		/// </param>
		public MetadataRecorder(IMetadataRecorderDatabase metadataDatabase)
		{
			// The database is used by StartRecording to create the collection for T.
			m_MetadataDatabase = metadataDatabase;
		}
		#region Public methods
		#region IMetadataRecorder2
	    
		/// <summary>
		/// Starts recording.
		/// </summary>
		public virtual void StartRecording()
		{
			// The collection is created before m_Started is set, and both happen under the lock,
			// so any code that sees m_Started as true also sees the collection in place.
			lock(m_LockObject)
			{
                m_MetadataDatabase.CreateCollection<T>();
				m_Started = true;
			}
		}

		/// <summary>
		/// Stops recording.
		/// </summary>
		public virtual void StopRecording()
		{
			lock(m_LockObject)
			{
				m_Started = false;
			}
		}

		#endregion
	    #region IDisposable Members
	    public void Dispose()
	    {
	        Dispose(true);
	        GC.SuppressFinalize(this);
	    }
	    #endregion
	    #endregion
		#region Protected methods
	 
        /// <summary>
        /// StopRecording is called only when disposing is true. There is no finalizer, so the false
        /// path does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopRecording();
            }
        }
		#endregion
		#region Protected properties
	    
		/// <summary>
		/// Metadata database.
		/// </summary>
		protected IMetadataRecorderDatabase m_MetadataDatabase;
		/// <summary>
		/// Whether recording is started.
		/// </summary>
		protected bool m_Started;
		#endregion
		#region Protected members
	   
		/// <summary>
		/// Logger.
		/// </summary>
        protected ILogger m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
		/// <summary>
		/// Lock object.
		/// </summary>
		protected readonly object m_LockObject = new object();
		#endregion
	}
}

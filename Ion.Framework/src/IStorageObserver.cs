using System.Collections.Generic;

namespace Ion.Framework
{
	/// <summary>
	/// Storage observer.
	/// </summary>
	public interface IStorageObserver
	{
		/// <summary>
		/// Gets the storage paths.
		/// </summary>
		/// <value>The storage data path.</value>
		IEnumerable<string> StoragePaths { get; }

		/// <summary>
		/// Datastores the updated.
		/// </summary>
		void DataStoreUpdated ();

		/// <summary>
		/// Suspends the storage.
		/// </summary>
		void SuspendStorage ();

		/// <summary>
		/// Resumes the storage.
		/// </summary>
		void ResumeStorage ();

		/// <summary>
		/// Aka data archive update.
		/// </summary>
		/// <param name="oldRootPath">Old root path.</param>
		/// <param name="newRootPath">New root path.</param>
		void StorageRebase(string oldRootPath, string newRootPath);
	}
}

using System.Collections.Generic;
using Ion.Framework.Archiving;

namespace Ion.Framework
{
	/// <summary>
	/// Recording storage.
	/// </summary>
	public interface IRecordingStorage
	{
		/// <summary>
		/// Gets the recorder type.
		/// </summary>
		RecorderType RecorderType { get; }

		/// <summary>
		/// Gets the archive configuration.
		/// </summary>
		ArchiveConfiguration ArchiveConfiguration { get; }

		/// <summary>
		/// Gets the archive indexer.
		/// </summary>
		IArchiveIndex ArchiveIndexer { get; }

		/// <summary>
		/// Gets the default archive threshold.
		/// </summary>
		int DefaultArchiveThreshold { get; }

		/// <summary>
		/// Gets the name of the archive directory.
		/// </summary>
		string ArchiveDirectoryName { get; }

		/// <summary>
		/// Gets the name of the recording directory.
		/// </summary>
		string RecordingDirectoryName { get; }

		/// <summary>
		/// Gets the total archive size.
		/// </summary>
		long TotalArchiveSize { get; }

		/// <summary>
		/// Gets the current archive size.
		/// </summary>
		long CurrentArchiveSize { get; }

		/// <summary>
		/// Gets the archive size from a path.
		/// </summary>
		/// <returns>The archive size.</returns>
		/// <param name="path">Path.</param>
		long GetArchiveSizeFromPath(string path);

		/// <summary>
		/// Updates the archive configuration.
		/// </summary>
		/// <param name="archiveProfiles">Archive profiles.</param>
		void UpdateArchiveConfiguration(List<ArchiveProfile> archiveProfiles);
	}
}

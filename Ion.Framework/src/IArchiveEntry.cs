/*
 * One archived file, giving its source, directory, full path and size, along with the time data
 * from ITimeEvent.
 */
namespace Ion.Framework;

public interface IArchiveEntry : ITimeEvent
{
    string Source { get; }

    string DirectoryPath { get; }

    string FullPath { get; }
    long FileSize { get; }
}

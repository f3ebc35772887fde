/*
 * A watcher registers transfer clients and returns an id string that Unregister later takes.
 */
namespace Ion.Framework
{
    public interface IDataTransfertStatus
    {
        bool IsTransfertActive { get; }

        void ManagePermission();
    }

    public interface IDataTransfertWatcher
    {
        string Register(IDataTransfertStatus client);

        void Unregister(string id);
    }
}

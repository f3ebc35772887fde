/*
 * Stores, fetches and removes named content in a shared repository and can force a filtered
 * synchronization; each content call takes a nullable public flag.
 */
using System.IO;
using Ion.Framework.Http;

namespace Ion.Framework;

public interface IDistributedRepository
{
    bool CheckinFile(HttpFile file, bool? isPublic);
    bool CheckinContent(string name, Stream content, bool? isPublic);

    string CheckOutContent(string name, bool? isPublic);

    bool RemoveContent(string name, bool? isPublic);

    void ForceSynchronization(string filter);
}

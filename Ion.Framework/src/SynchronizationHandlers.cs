/*
 * Callback types for synchronization: aborting or committing it, aborting or joining a
 * long-running transaction, and listing content names for a content type.
 */
using System.Collections.Generic;

namespace Ion.Framework
{
    public delegate void AbortLongRunningTransactionHandler();

    public delegate void AbortSynchronizationHandler();

    public delegate void CommitSynchronizationHandler();

    public delegate List<string> ContentSynchronizationHandler(SynchronizationContentType contentType);

    public delegate bool EnlistToLongRunningTransactionHandler();
}

/*
 * Parameterless, value-less callback signature for reporting an aborted transaction.
 */
namespace Ion.Framework.Helpers
{
    public delegate void TransactionAbortedHandler();
}

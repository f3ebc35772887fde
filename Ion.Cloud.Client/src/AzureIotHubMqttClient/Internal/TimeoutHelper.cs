namespace Ion.Cloud.Client.AzureIotHubMqttClient.Internal
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;


    /// <summary>
    /// Throws TimeoutException only when the timeout fired and the caller's token did not.
    /// Cancellation by the caller surfaces as OperationCanceledException.
    /// </summary>
    internal static class TimeoutHelper
    {
        /// <summary>
        /// Executes an operation with a timeout, throwing a TimeoutException if the operation doesn't complete in time
        /// </summary>
        /// <param name="operation">The operation to execute. Receives a cancellation token that will be cancelled when the timeout occurs.</param>
        /// <param name="callerMemberName">Name of the caller, used for exception messages</param>
        /// <returns>Task that completes when either the operation finishes or times out</returns>
        public static async Task<T> ExecuteWithTimeoutAsync<T>(
            Func<CancellationToken, Task<T>> operation,
            TimeSpan timeout,
            CancellationToken cancellationToken = default,
            [CallerMemberName] string callerMemberName = "")
        {
            // Early cancellation check
            if (cancellationToken.IsCancellationRequested)
            {
                // Fails before any timer is created when the caller's token is already cancelled.
                throw new OperationCanceledException(cancellationToken);
            }

            // The timer starts here, so the timeout spans the whole operation, including any wait
            // inside it. With a 5 s timeout, a publish that waits 3 s and then takes 3 s times
            // out.
            using var timeoutCts = new CancellationTokenSource(timeout);
            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);

            try
            {
                // The operation must honour the token. A timeout cannot interrupt an operation
                // that ignores its token; it is only detected if the operation throws
                // OperationCanceledException.
                return await operation(linkedCts.Token);
            }
            catch (OperationCanceledException ex) when (timeoutCts.IsCancellationRequested && !cancellationToken.IsCancellationRequested)
            {
                // Thrown only if the timeout triggered the cancellation in the token being awaited.
                throw new TimeoutException($"Operation '{callerMemberName}' timed out", ex);
            }
            // if cancellationToken triggered, let it propagate up.
        }

        /// <summary>
        /// Adapts a non-generic operation to the generic overload. callerMemberName is passed
        /// through so the message names the original caller, not this method.
        /// </summary>
        public static Task ExecuteWithTimeoutAsync(
            Func<CancellationToken, Task> operation,
            TimeSpan timeout,
            CancellationToken cancellationToken = default,
            [CallerMemberName] string callerMemberName = "")
        {
            return ExecuteWithTimeoutAsync(
                async (CancellationToken token) =>
                {
                    await operation(token);
                    return null as object;
                }, timeout, cancellationToken, callerMemberName);
        }
    }
}

/*
 * Lets a caller stop waiting on a task when a token is cancelled, without cancelling the task
 * itself. The generic overload reuses this wait and then reads the result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Cloud.Client.Extensions
{
    public static class TaskExtensions
    {
        public static async Task WaitAsync(this Task task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(() => tcs.TrySetResult(true)))
            {
                // Cancellation completes tcs. If tcs wins the race, this throws and leaves the
                // task running unobserved. Otherwise awaiting the task rethrows its own fault or
                // cancellation.
                if (await Task.WhenAny(task, tcs.Task) == tcs.Task && cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }

                await task;
            }
        }

        /// <summary>
        /// As WaitAsync above, then gives the task's result.
        /// </summary>
        public static async Task<TResult> WaitAsync<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
        {
            await ((Task)task).WaitAsync(cancellationToken);
            return await task;
        }
    }
}

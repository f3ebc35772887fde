/*
 * Wraps a pull-messages response in an IAsyncResult that always reports itself as finished
 * synchronously.
 */
using System;
using System.Threading;

namespace Ion.OnVif.Protocol
{
    internal class PullMessagesResult : IAsyncResult
    {
        /// <summary>
        /// Created signaled and never reset, so waits on AsyncWaitHandle return at once.
        /// </summary>
        private readonly ManualResetEvent completedEvent = new ManualResetEvent(true);

        public PullMessagesResult()
        {
        }

        public Client.Events.PullMessagesResponse Response { get; set; }

        /// <summary>
        /// Returns the response instead of a caller-supplied state object.
        /// </summary>
        public object AsyncState
        {
            get
            {
                return Response;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return completedEvent; }
        }

        public bool CompletedSynchronously
        {
            get { return true; }
        }

        public bool IsCompleted
        {
            get { return true; }
        }
    }
}

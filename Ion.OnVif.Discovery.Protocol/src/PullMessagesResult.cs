/*
 * Wraps a PullMessagesResponse in an IAsyncResult that always reports itself as completed
 * synchronously.
 */
using System;
using System.Threading;
using Ion.OnVif.Client.Events;

namespace Ion.OnVif.Discovery.Protocol
{
    internal class PullMessagesResult : IAsyncResult
    {
        public PullMessagesResult()
        {
        }

        public PullMessagesResponse Response { get; set; }

        /// <summary>
        /// AsyncState hands back the stored response itself rather than a caller-supplied state
        /// object, so it is null until Response is set.
        /// </summary>
        public object AsyncState { get { return Response; } }

        public WaitHandle AsyncWaitHandle
        {
            get { throw new NotImplementedException();}
        }

        public bool CompletedSynchronously { get { return true; } }

        public bool IsCompleted { get { return true; } }
    }
}

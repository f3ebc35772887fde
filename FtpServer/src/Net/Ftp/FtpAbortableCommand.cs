/*
 * Runs a command in two stages: Handle calls HandleImpl on the caller's thread, and if that
 * returns false it queues HandleLongImpl on the thread pool. A manual-reset event is set when
 * HandleImpl returns true, or when HandleLongImpl ends, even by an exception. Join and Abort wait
 * on that event. Abort only raises the Aborted flag for the long stage to read.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace FtpServer.Net.Ftp
{
    public abstract class FtpAbortableCommand : FtpCommand, IDisposable
    {
        /// <summary>
        /// Never reset, so once it is set every later Join or Abort returns at once.
        /// </summary>
        private ManualResetEvent joinEvent = new ManualResetEvent(false);

        private bool aborted;
        protected bool Aborted
        {
            get { return aborted; }
        }

        private bool running;
        public bool Running
        {
            get { return running; }
        }

        public override void Handle()
        {
            running = true;
            if (!HandleImpl())
            {
                ThreadPool.QueueUserWorkItem(HandleLong);
            }
            else
            {
                joinEvent.Set();
                running = false;
            }
        }

        private void HandleLong(object state)
        {
            try
            {
                HandleLongImpl();
            }
            catch (Exception)
            {
                // The command ends here; a pool thread must not let the exception escape.
            }
            finally
            {
                joinEvent.Set();
                running = false;
            }
        }

        protected abstract bool HandleImpl();
        protected abstract void HandleLongImpl();

        public void Abort()
        {
            aborted = true;
            // Blocks until the event is set, so an Abort made before Handle waits for a later
            // Handle to finish.
            joinEvent.WaitOne();
        }

        public void Join()
        {
            joinEvent.WaitOne();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                joinEvent.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}

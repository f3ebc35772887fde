using System;
using Ion.Framework;

namespace Ion.Framework.Watchdog
{
    /// <summary>
    /// Watchdog client
    /// </summary>
    public abstract class WatchdogClient : IDisposable
    {
        /// <summary>
        /// Constructor registers the client with the client list
        /// </summary>
        public WatchdogClient()
        {
            // Registration happens in the base constructor, before derived constructors run. The
            // list can therefore hold an instance whose subclass fields are not yet set.
            if (WatchdogManager.ms_WatchdogClientList.Contains(this))
            {
                throw new Exception("Error: Watchdog client registered twice.");
            }
            else
            {
                // Writers lock the list instance itself. Any other access should lock the same
                // object.
                lock (WatchdogManager.ms_WatchdogClientList)
                {
                    WatchdogManager.ms_WatchdogClientList.Add(this);
                }
            }
        }

        /// <summary>
        /// Validate the node (must remove itself from the client list if validation fails)
        /// </summary>
        /// <returns>validation</returns>
        public abstract bool Validate();

        /// <summary>
        /// Dispose of the resource. It will unregister itself as a valid watchdog node.
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing a client that is not in the list throws. Dispose may run only once per
            // registration, and not at all after the client has removed itself during Validate.
            if (WatchdogManager.ms_WatchdogClientList.Contains(this))
            {
                lock (WatchdogManager.ms_WatchdogClientList)
                {
                    WatchdogManager.ms_WatchdogClientList.Remove(this);
                }
            }
            else
            {
                throw new Exception("Error: Watchdog client not registered.");
            }
        }

        /// <summary>
        /// Watchdog client name
        /// </summary>
        public abstract string WatchdogClientName
        {
            get;
        }
    }
}

using System;

namespace Ion.Services.Core.Common
{
    /// <summary>
    /// Interface returned operation object by Database service
    /// </summary>
    public interface IIonDatabase
    {
        /// <summary>
        /// Initializes the database. This method is thread bound and must be invoked from the
        /// same thread constantly. Before this method is called the service has not been
        /// delay loaded yet, why most of the service features and configuration are not available.
        /// The same holds true for a shut down service.
        /// </summary>
        bool Initialize(TimeSpan groomingDelay);

        /// <summary>
        /// Shuts down the database. This method should be invoked from the same
        /// thread as the one invoking the Initialize method.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Unlike Initialize and Shutdown, no calling-thread rule is documented for this method.
        /// </summary>
        void SetGroomingDelay(TimeSpan groomingDelay);

        /// <summary>
        /// Requests a individual table as XML. Note that the format of the XML will change.
        /// This method also does not return the size limited of results from the returned
        /// table.
        /// </summary>
        /// <param name="tableName">The container name.</param>
        /// <returns>The table as an XML string.</returns>
        String QueryTable(String tableName);
    }
}

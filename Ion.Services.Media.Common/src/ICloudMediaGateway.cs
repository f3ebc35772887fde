using System.Collections.Generic;
using System;

namespace Ion.Services.Media.Common
{
    /// <summary>
    /// This interface must be implemented by each Cloud Media Gateway implementation.
    /// An implementing component should be registered with the Service Factory using the ServiceType:
    /// ServiceType.Media.Gateway
    /// </summary>
    public interface ICloudMediaGateway : IDisposable
    {
        // This is not persistent Cloud service provider information
        // All persistent configuration is self contained
        string IntegratorId { get; set; }
        /// <summary>
        /// Username and Password here are gateway credentials, separate from each data source's
        /// own.
        /// </summary>
        string CloudAccountName { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Endpoint { get; set; }
        int Port { get; set; }

        string ContactName { get; set; }
        string ContactEmail { get; set; }
        string ContactPhone { get; set; }

        /// <summary>
        /// Activation can be set while Activated is read-only, so the two can differ.
        /// </summary>
        bool Activation { get; set; }
        bool Activated { get; }

        /// <summary>
        /// The list is settable, and Start also takes its own data source list.
        /// </summary>
        List<ICloudDataSource> CloudDataSources { get; set; }
        /// <summary>
        /// This returns file paths, not log contents.
        /// </summary>
        List<string> GetLogFilesPath();

        /// <summary>
        /// Start and Stop report success as a bool, while Suspend and Resume return nothing.
        /// </summary>
        bool Start(List<ICloudDataSource> dsList);
        bool Stop();

        /// <summary>
        /// Suspends the cloud service while maintaining settings and certificate validity 
        /// </summary>
        void Suspend();

        /// <summary>
        /// Resumes the processing of the main loop of the service
        /// </summary>
        void Resume();
        
    }
}

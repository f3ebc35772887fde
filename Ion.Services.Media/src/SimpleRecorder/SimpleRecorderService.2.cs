using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Attributes;
using Ion.Framework.Configuration;
using Ion.Framework.Core;
using Ion.Framework.Exceptions;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Common.Utility;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Common.Helpers;
using Ion.Services.Media.Common;
using Ion.Services.Media.Audio;
using Ion.Services.Media.SimpleRecorder;
using Ion.Services.Media.Video;
using System.Reflection;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;

namespace Ion.Services.Media.SimpleRecorder
{
    /// <summary>
    /// SimpleRecoder Service.
    /// </summary>
    [DisplayName("Simple Recorder Service")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Media.Data.SimpleRecorderServiceConfiguration, Ion.Services.Media")]
    [HealthCheck("SimpleRecorderService", "SimpleRecorder", "internalservice", "Internal Services", HealthCheckState.healthy)]
    [Description("Simple Recorder service")]
    [ServiceIdentifier("SimpleRecorderService")]
    [ServiceCategory("A9727246-98DF-4d03-84E7-2E3C916D7D42")]
    public class SimpleRecorderService : BaseService, ISimpleRecorder, IEventSubscribers

    {
        #region Construction
        /// <summary>
        /// SimpleRecording service constructor
        /// </summary>
        public SimpleRecorderService()
        {
        }
        #endregion

        #region BaseService Overrides
        /// <summary>
        /// Initializes Service database.
        /// </summary>
        /// <param name="resetConfiguration">True if we should delete current configuration, otherwise False.</param>
        /// <param name="toDefault">Set to True to initialize with the default configuration, False otherwise.</param>
        /// <returns>True.</returns>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            // Both flags are ignored, so reset and default requests succeed without changing
            // anything.
            return true;
        }

        /// <summary>
        /// Linking from Base classes in.
        /// </summary>
        /// <returns>True if the linkging was successful.</returns>
        public override bool Initialize()
        {
            // Always reports success, whatever state the dependent services are in.
            return true;
        }

        /// <summary>
        /// Shut down.
        /// </summary>
        public override void Shutdown()
        {
        }

        /// <summary>
        /// Service validation.
        /// </summary>
        /// <returns>True is validated, False otherwise.</returns>
        public override bool Validate()
        {
            // Reports valid without checking any configuration or storage.
            return true;
        }

        /// <summary>
        /// Start the recording
        /// </summary>
        public void StartRecording()
        {
        }

        /// <summary>
        /// Stop the recording
        /// </summary>
        public void StopRecording()
        {
        }

        /// <summary>
        /// The base recording folder
        /// </summary>
        public string BaseRecordingPath
        {
            // Get-only auto-property with no assignment in the shown code, so it stays null.
            get;
        }

        /// <summary>
        /// True if the recording is enabled
        /// </summary>
        public bool RecordingEnabled
        {
            // Only a stored flag; setting it here does not start or stop anything.
            get;
            set;
        }

        /// <summary>
        /// Gets the state of the recorder
        /// </summary>
        public SimpleRecorderStatus RecorderState
        {
            // Get-only auto-property with no assignment in the shown code, so it holds the enum's
            // default value.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether [recording stalled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [recording stalled]; otherwise, <c>false</c>.
        /// </value>
        public bool RecordingStalled
        {
            // Get-only auto-property with no assignment in the shown code, so it is always false.
            get;
        }

        /// <summary>
        /// Push the recorder event ID here prior to restart as it won't re-read the configuration file
        /// </summary>
        public uint RecorderEventId
        {
            // Get-only auto-property with no assignment in the shown code, so it stays 0.
            get;
        }

        /// <summary>
        /// Gets the unmanaged recorder.
        /// </summary>
        /// <value>
        /// The unmanaged recorder.
        /// </value>
        internal IntPtr UnmanagedRecorder { get; }


        /// <summary>
        /// Gets the audio input service.
        /// </summary>
        /// <value>
        /// The audio input service.
        /// </value>
        internal AudioInputManagerService AudioInputService { get; }

        /// <summary>
        /// Gets the video input service.
        /// </summary>
        /// <value>
        /// The video input service.
        /// </value>
        internal VideoInputManagerService VideoInputService { get; }
        #endregion

        #region Event subscribers
        /// <summary>
        /// Services the registered.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The event parameters.</param>
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(Object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Register a video source
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("VideoInput/RegisterVideoSource")]
        public void OnRegisterVideoInput(Object sender, String topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Unregister a video source
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("VideoInput/UnregisterVideoSource")]
        public void OnUnregisterVideoInput(Object sender, String topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Processes configuration changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChange(Object sender, String topicName, EventArgs e)
        {
        }

        /// <summary>
        ///  Handles storage updates.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("System/DriveListChanged")]
        public void OnStorageUpdate(Object sender, String topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Processes file writer stalls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="topicName"></param>
        /// <param name="e"></param>
        [EventSubscriber("Recorder/AsfFileWriterStalled")]
        public void OnWriterStalled(Object sender, String topicName, EventArgs e)
        {
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Processes pending file moves and then restarts the recorder if it was previously stopped
        /// </summary>
        private void ProcessDataStoreMove()
        {
        }

        /// <summary>
        /// Takes no arguments and keeps no state in the shown code.
        /// </summary>
        private void StartRecorder()
        {
        }

        /// <summary>
        /// The Force flag is accepted but not read in the body.
        /// </summary>
        private void StopRecorder(Boolean Force)
        {
        }

        /// <summary>
        /// The Drive argument is not read, so a null or unknown drive has no effect.
        /// </summary>
        private void OnStorageFull(String Drive)
        {
        }

        /// <summary>
        /// Null rather than an empty list, so callers that count or iterate the result must check
        /// for null first.
        /// </summary>
        private List<String> GetCurrentDriveList()
        {
            return null;
        }

        /// <summary>
        /// Takes no arguments and changes no field.
        /// </summary>
        private void InitialiseRecorder()
        {
        }


        /// <summary>
        /// Called to update the recording settings and sync any changes to the service itself
        /// </summary>
        private void UpdateRecorderParams()
        {
        }

        /// <summary>
        /// Changes neither RecordingEnabled nor RecorderState.
        /// </summary>
        private void EnableRecorder()
        {
        }

        /// <summary>
        /// Changes neither RecordingEnabled nor RecorderState.
        /// </summary>
        private void DisableRecorder()
        {
        }

        /// <summary>
        /// A null or duplicate input passes without error, because the argument is not read.
        /// </summary>
        private void RegisterVideoSource(IVideoInput videoInput)
        {
        }


        /// <summary>
        /// A null or unknown input passes without error, because the argument is not read.
        /// </summary>
        private void UnregisterVideoSource(IVideoInput videoInput)
        {
        }

        /// <summary>
        /// Always 0, so RecorderEventId and the returned value never advance.
        /// </summary>
        private UInt32 IncrementNextRecorderEventId()
        {
      return 0;
        }

        /// <summary>
        /// Informs the recorder of any media association updates
        /// </summary>
        /// <param name="videoInput"></param>
        private void UpdateMediaAssociation(IVideoInput videoInput)
        {
        }

        /// <summary>
        /// Updates the recorders device name, prioritising the device description over the device name
        /// </summary>
        /// <param name="DeviceName"></param>
        private void UpdateDeviceName(String DeviceName)
        {
        }

        /// <summary>
        /// The Input argument is not read, so a null input is not rejected.
        /// </summary>
        private void ActivateRecordingForInput(IVideoInput Input)
        {
        }

        /// <summary>
        /// The Input argument is not read, so a null input is not rejected.
        /// </summary>
        private void DeactivateRecordingForInput(IVideoInput Input)
        {
        }
        #endregion

        #region IEventSubscribers Members
        /// <summary>
        /// Get all the event subscribers in the service.
        /// </summary>
        /// <returns>The event subscribers.</returns>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Reflection finds every instance method carrying EventSubscriberAttribute, public or
            // non-public, so new handlers are picked up just by adding the attribute. Because
            // inherit is false, only attributes declared on that exact method count, and
            // attributes on a base method that is overridden in a subclass are missed. A method
            // with several attributes yields one entry per attribute.
            return (from method in this.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                    from attribute in method.GetCustomAttributes(typeof(EventSubscriberAttribute), false).Cast<EventSubscriberAttribute>()
                    select attribute).GetEnumerator();
        }
        #endregion
    }
}

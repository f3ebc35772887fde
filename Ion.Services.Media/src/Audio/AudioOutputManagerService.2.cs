using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.Point_to_Point;
using Ion.Utility;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Audio
{
    /// <summary>
    /// The identifier "AudioOutputManagerService" is repeated as ServiceName in every Property
    /// attribute of AudioOutput and in Count below. Renaming the service means changing all of
    /// those strings too. The "AudioOutput/MediaChange" topic published here is also subscribed to
    /// by OnMediaTypeChange, so this service receives the events it publishes itself.
    /// </summary>
    [ServiceCategory("BF7CD907-9537-480c-A441-84572E816C25")]
    [ServiceVersion("1.0")]
    [ServiceIdentifier("AudioOutputManagerService")]
    [Description("AudioOutput Manager Service")]
    [DisplayName("ION AudioOutput Manager Service")]
    [HealthCheck("AudioOutputManagerService", "Audio Output Manager", "internalservice", "Internal Services", default(HealthCheckState))]
    [EventPublisher("AudioOutput/MediaChange")]
    public class AudioOutputManagerService : BaseService, IAudioOutputManager, IEventSubscribers
    {
        /// <summary>
        /// Internal, so it stays inside this assembly. Only a parameterless constructor is
        /// declared.
        /// </summary>
        internal class AudioOutputDecoderInfo
        {
            //Public Constructor
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AudioOutputDecoderInfo() { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioOutputManagerService() { }

        #region BaseService abstract implementation
        /// <summary>
        /// This function is used to modify the database to the new schema.
        /// </summary>
        /// <param name="resetConfiguration">defines whether factory settings should default</param>
        /// <returns>true on success, false on failure</returns>
        /// <exception cref="InvalidOperationException">Service is either not part of the sandbox or\n
        /// is running on an unsupported platform. Initialize has already been called.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault) { return true; }

        /// <summary>
        /// This function implements Initialize abstract (Initialize method hides the original function).
        /// This function is used to create and advertise required properties for the AudioOutput Manager.
        /// </summary>
        /// <exception cref="ArgumentException"> is thrown in the process of declaring the property</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Initialize() { return true; }

        /// <summary>
        /// Checks that this service should be the the enabled state. It does this by examining the
        /// ENABLED property of this service.
        /// </summary>
        /// <returns>True if the service should create itself, false if it should not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsServiceEnabled() { return true; }

        /// <summary>
        /// Stops this service. This method will never throw an exception, if the service could not
        /// stop properly, an error will be logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Shutdown() { }

        /// <summary>
        /// This function is designed to retrieve properties that are defined in the register table of this service.  If the property is not defined in the register table then a
        /// list of property descriptions will be returned with a success ErrorType and the corresponding ErrorInfo to the property.
        /// </summary>
        /// <param name="propertyNames">List of properties</param>
        /// <returns>List of property descriptions for the properties.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute) { return default(List<PropertyDescription>); }

        /// <summary>
        /// This function uses the list of PropertyDescriptions passed in to set the properties
        /// within the class.  A list of PropertyDescriptions with an error type and an
        /// associated information message is returned indicating the success of the operation.
        /// </summary>
        /// <param name="properties">List of PropertyDescription to set</param>
        /// <returns>List of PropertyDescriptions indicating the results of setting the values.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties) { return default(List<PropertyDescription>); }

        /// <summary>
        /// Follows the same pattern as GetProperties and SaveProperties. It takes a
        /// PropertyNameList and answers with a list of PropertyDescription results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames) { return default(List<PropertyDescription>); }

        /// <summary>
        /// Saves the current configuration from memory into the Database persistence layer based on component path.
        /// </summary>
        /// <param name="propertyNames">
        /// PropertyNameList with the absolute path of the components to be saved. Can include trailing wild cards (*). An empty PropertyNameList will cause the whole database to be persisted. Otherwise it will persist what is in the PropertyNameList.
        /// </param>
        /// <returns>List of PropertyDescription with Result of the save for each component</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            return default(List<PropertyDescription>);
        }

        //Method to implement -- See base class
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate() { return true; }

        /// <summary>
        /// Component paths in this service's Property attributes begin with '#'. GetPropertyInfo
        /// describes that placeholder as replaced by an instance number string. The instance names
        /// for a component are listed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string[] GetInstanceNames(string componentName) { return default(string[]); }

        /// <summary>
        /// This method will write the contents of the running configuration memory out to a stream
        /// for export to the exchange format. This method will always be called on all interfaces.
        /// </summary>
        /// <param name="writer">The stream to write to.</param>
        /// <param name="memory">true to export what is in memory, false to export from the database</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExportConfiguration(StreamWriter writer, bool memory) { }
        #endregion

        //IAudioOutputManager implementation
        /// <summary>
        /// Get an output by id.
        /// </summary>
        /// <returns>
        /// The audio output object for the requested id.
        /// If the the output id is invalid this function will return null.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAudioOutput GetAudioOutput(int id) { return default(IAudioOutput); }

        /// <summary>
        /// Gets the count of the the number of audio output instances for this board.
        /// </summary>
        [Property(ComponentAttributeName = "#.count", IsPublic = false, ReadAccess = AccessLevel.Demo, HttpServiceName = "media", ServiceName = "AudioOutputManagerService", IsCodeDefined = true, IsExportable = false)]
        public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(int); } }

        /// <summary>
        /// Get the list of AudioOutput
        /// </summary>
        public IEnumerable<IDataObject> AudioOutputList { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(IEnumerable<IDataObject>); } }

        /// <summary>
        /// Starts an audio stream. This method will return before a stream is added to the
        /// board. If you need to know when the stream has been added subscribe to the stream
        /// state change event.
        /// </summary>
        /// <param name="identifier">The unique identifer to look up the stream configuration. See audiooutputs for a list of them.</param>
        /// <param name="ip">The IP address to send the stream to</param>
        /// <param name="port">The port to send the stream to</param>
        /// <returns>An id used to identify the audio stream.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Start(string identifier, string ip, int port) { return default(int); }

        /// <summary>
        /// Starts an audio stream. This method will return before a stream is added to the
        /// board. If you need to know when the stream has been added subscribe to the stream
        /// state change event.
        /// </summary>
        /// <param name="identifier">The unique identifer to look up the stream configuration. See audiooutputs for a list of them.</param>
        /// <param name="ip">The IP address to send the stream to</param>
        /// <param name="port">The port to send the stream to</param>
        /// <param name="codec">The codec to use for streaming g711u,g726-32,g7222_1_16</param>
        /// <returns>An id used to identify the audio stream.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Start(string identifier, string ip, int port, string codec) { return default(int); }

        /// <summary>
        /// If you need to know when the stream has been removed subscribe to the stream state change event.
        /// </summary>
        /// <param name="sessionId">The Id returned from the start method.</param>
        /// <returns>Returns if call was successful or not</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Stop(int sessionId) { return true; }

        /// <summary>
        /// Subscribes to the cpu start event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e) { }

        /// <summary>
        /// Subscribes to the cpu stop event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e) { }

        /// <summary>
        /// Event subscription for the Audio out MediaChange event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("AudioOutput/MediaChange")]
        public void OnMediaTypeChange(object sender, string topicName, EventArgs e) { }

        /// <summary>
        /// Event subscription for the RTSP stream liveness event
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("RTSP/StreamLiveness")]
        public void OnRtspStreamLiveness(object sender, string topicName, EventArgs e) { }

        /// <summary>
        /// The topic string must match the publisher's "InputPin/StateChange" exactly. A mismatch
        /// just means the handler is never called, with no error raised. Pin states reach an output
        /// through AudioOutput.UpdateInputPinState, which takes the state as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("InputPin/StateChange")]
        public void OnInputStateChanged(object sender, string topicName, EventArgs e) { }

        /// <summary>
        /// Event subscription
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSilentModeStateChanged(object sender, string topicName, EventArgs e) { }

        /// <summary>
        /// Acquires a new session ID, makes a new session, and makes the callback to enable the network stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int InternalStart(IAudioOutput audioOutput, IAudioDecoder audioDecoder, string ip, int port, string codec) { return default(int); }

        /// <summary>
        /// Gets the PropertyInfo of the property in this instance of the audio manager.
        /// </summary>
        /// <param name="propertyName">The name of the property to obtain PropertyInfo of</param>
        /// <param name="alternatePropertyName">
        /// The name of the property in the candidate, can be created by replacing '#' symbol
        /// with instance number string in propertyName parameter.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance) { instance = null; return default(PropertyInfo); }

        /// <summary>
        /// Gets the audiodecoder, audiooutput and p2p connection for the audio output indicated in the path.
        /// </summary>
        /// <param name="alternatePropertyName">the path to the audiooutput</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetAudioOutputDecoder(string alternatePropertyName, out IAudioOutput audioOutput, out IAudioDecoder audioDecoder, out IP2PMediaOutputConnection p2pConn) { audioOutput = null; audioDecoder = null; p2pConn = null; }

        /// <summary>
        /// Update the AudioOutput Manager list of Point-to-Point connections.
        /// </summary>
        /// <param name="boardId">BoardId that is the origin of the event</param>
        /// <param name="reason">The reason the update is occurring</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason) { return true; }

        /// <summary>
        /// The context is passed as a plain object, so nothing at compile time ties its runtime
        /// type to what the caller supplies. Callers and this method must agree on that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveAudio(object context) { }

        /// <summary>
        /// Shares the untyped context with RemoveAudio. isNew lets a first-time setup be told apart
        /// from a repeat setup of the same context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupAudio(object context, bool isNew) { }

        /// <summary>
        /// Initializes the audio outputs for the board
        /// </summary>
        /// <param name="BoardId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateAudioOutput(BoardInfoBoard BoardId) { return true; }

        /// <summary>
        /// Initializes the audio decoders for the board
        /// </summary>
        /// <param name="BoardId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateAudioDecoder(BoardInfoBoard BoardId) { return true; }

        /// <summary>
        /// Converts an old P2P UDI configuration to a new P2P reconfigure audio input list.
        /// </summary>
        /// <param name="OldConfigList"></param>
        /// <param name="ConfigList"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertP2PConfig(IList OldConfigList, IList ConfigList, P2PMediaOutputConnectionConfiguration template) { }

        /// <summary>
        /// Initializes the AudioOutput's P2P Connection
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CreateP2PAudioConnection(BoardInfoBoard BoardId) { return true; }

        /// <summary>
        /// Removes the AudioOutput for the specified BoardId
        /// </summary>
        /// <param name="BoardId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveAudioOutput(BoardInfoBoard BoardId) { }

        /// <summary>
        /// Sets the property owner to the outputs
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPropertyOwner(PropertyNameList propertyNames) { }

        /// <summary>
        /// Gets the first AudioOutput that meets the 'AudioOutputIdentifier' property by it's name.
        /// </summary>
        /// <param name="name">The name of the 'AudioOutputIdentifier' to retrieve</param>
        /// <returns>The first audio output to match identifier.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAudioOutput GetAudioOutput(string name) { return default(IAudioOutput); }

        /// <summary>
        /// Implements IEventSubscribers. The topics declared on this class are System/BoardStarted,
        /// System/BoardStopped, AudioOutput/MediaChange, RTSP/StreamLiveness and
        /// InputPin/StateChange. The result is an enumerator, so it can be walked only once; call
        /// again for a fresh pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers() { return default(IEnumerator<EventSubscriberAttribute>); }
    }
}

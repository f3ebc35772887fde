using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media;

namespace Ion.Services.Media.Audio
{
   /// <summary>
   /// Audio Input Manager Service Object
   /// this will manage the Audio inputs
   /// </summary>
   [Description("AudioInput Manager Service")]
   [DisplayName("ION AudioInput Manager Service")]
   [ServiceIdentifier("AudioInputManagerService"),
   ServiceVersion("1.0"),
   ServiceCategory("9734C346-5B79-4afd-B274-A1196D529CD7"),
   EventPublisher("System/InstancesUpdated"),
   EventPublisher("AudioInput/AudioSource/StreamingConfigurationChanged"),
   HealthCheck("AudioInputManagerService", "Audio Input Manager", "internalservice", "Internal Services", HealthCheckState.healthy)]
   internal class AudioInputManagerService : BaseService, IAudioInputManager, IEventSubscribers
   {
      /// <summary>
      /// Default Constructor
      /// </summary>
      public AudioInputManagerService()
         : base()
      {
      }

      /// <summary>
      /// Initialize the Database, allocated remembered properties etc
      /// </summary>
      /// <param name="resetConfiguration">When true make the database the Configuration</param>
      /// <param name="toDefault">When true sets the ResetProperties to Default</param>
      /// <returns>true if initialized, false on error</returns>
      public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
      {
         // Reports success whatever resetConfiguration and toDefault are, and no stored state
         // changes.
         return true;
      }

      /// <summary>
      /// Returns true, so start-up never fails at this point. Audio setup depends on the
      /// board-started event instead.
      /// </summary>
      public override bool Initialize()
      {
         return true;
      }

      /// <summary>
      /// Shut down and clean up the Service
      /// </summary>
      public override void Shutdown()
      {
      }

      /// <summary>
      /// Get the properties for the list of property names in propertyNames
      /// </summary>
      /// <param name="propertyNames">Object with the list of property names to return</param>
      /// <param name="includePropertyAttribute">When true, return the PropertyAttributes object each property</param>
      /// <returns>The property value(s) and access if successful</returns>
      public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
      {
         // Returns null, not an empty list, for any name list including an empty one. Callers that
         // enumerate the result must guard against null.
         return null;
      }

      /// <summary>
      /// Set new values for several settable properties.
      /// </summary>
      /// <param name="properties">list of property objects to set</param>
      /// <returns>Result object with collection of PropertyErrorCollection objects</returns>
      public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
      {
         // Returns null whatever the input list holds, so no per-property error collection ever
         // comes back. A null result here does not signal a failed set.
         return null;
      }

      /// <summary>
      /// Reload the properties from the database.
      /// </summary>
      /// <param name="propertyNames">
      /// Object with the list of property names to reload 
      /// returns all properties if file name list is empty</param>
      /// <returns> with a Results collection of PropertyErrorCollection objects</returns>
      public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
      {
         // Returns null for both an empty list and a named list, so the reload-all case described
         // above produces no result either.
         return null;
      }

      /// <summary>
      /// Save the properties to the database.
      /// </summary>
      /// <param name="propertyNames">
      /// Object with the list of property names to save 
      /// returns all properties if file name list is empty
      /// </param>
      /// <returns> with a ArrayList of PropertyErrorCollection objects</returns>
      public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
      {
         // Returns null for every input. Callers cannot tell from the result which properties were
         // saved.
         return null;
      }

      /// <summary>
      /// Get a reference to the property if it can be set, or the AlternateProperty if it can be set.
      /// </summary>
      /// <param name="propertyName">Name of the property to get</param>
      /// <param name="alternatePropertyName">alternate Property name to get</param>
      /// <param name="instance">object space</param>
      /// <returns>PropertyInfo</returns>
      protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
      {
         // An out parameter must be assigned before the method returns, so instance is set even
         // though nothing is looked up.
         instance = null;
         // Both the out parameter and the return value are null on every call. Callers must test
         // the returned PropertyInfo before using the instance, since no property resolves through
         // this override.
         return null;
      }

      /// <summary>
      /// Get the names of the instances for the ComponentName
      /// </summary>
      /// <param name="componentName">ComponentName to get names for</param>
      /// <returns>Array of InstanceName strings or null</returns>
      public override string[] GetInstanceNames(string componentName)
      {
         // Returns null for every component name, which the summary allows. Callers must handle
         // null rather than expect an empty array.
         return null;
      }

      /// <summary>
      /// Exports Configuration of the Service.
      /// </summary>
      /// <param name="writer">File Writer</param>
      /// <param name="memory">if true use the memory space of the settings</param>
      public override void ExportConfiguration(StreamWriter writer, bool memory)
      {
      }

      /// <summary>
      /// Validate that the Service is Operational (and its configuration)
      /// </summary>
      /// <returns>true if the Service is Operational, false otherwise</returns>
      public override bool Validate()
      {
         // The service always reports itself operational, independent of any board or input state.
         return true;
      }

      /// <summary>
      /// Returns true if the audioInput is valid
      /// </summary>
      /// <param name="audioInput">AudioInput name</param>
      /// <returns>True</returns>
      public bool IsAudioInputValid(string audioInput)
      {
         // Returns true for any string, including null and empty names, so this check never
         // filters out an input.
         return true;
      }

      /// <summary>
      /// Request a stream from AudioInput with the name: audioInput
      /// </summary>
      /// <param name="audioInput">AudioInput to operate on</param>
      public void RequestStream(string audioInput)
      {
      }

      /// <summary>
      /// Release a stream from AudioInput with the name: audioInput
      /// </summary>
      /// <param name="audioInput">AudioInput to operate on</param>
      public void ReleaseStream(string audioInput)
      {
      }

      /// <summary>
      /// Set the stream state of an AudioInput
      /// </summary>
      /// <param name="audioInput">AudioInput to operate on</param>
      /// <param name="state">Stream state to set</param>
      private void SetStreamState(string audioInput, uint state)
      {
      }

      /// <summary>
      /// returns the audio input associated with this name
      /// </summary>
      /// <param name="name">AudioInput instance name</param>
      /// <returns>AudioInput for this name, otherwise null</returns>
      public IAudioInput GetAudioInput(string name)
      {
         // Returns null for every name, including names that IsAudioInputValid accepts. A valid
         // name therefore does not guarantee a non-null input.
         return null;
      }

      /// <summary>
      /// Cpu start event
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      [EventSubscriber("System/BoardStarted")]
      public void OnCpuStart(object sender, string topicName, EventArgs e)
      {
      }

      /// <summary>
      /// Cpu stop event
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      [EventSubscriber("System/BoardStopped")]
      public void OnCpuStop(object sender, string topicName, EventArgs e)
      {
      }

      /// <summary>
      /// HDMI Audio channel (de)multiplexing change
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="topicName"></param>
      /// <param name="e"></param>
      [EventSubscriber("VideoInput/PlugNPlayChangeAudio")]
      public void OnPlugNPlayAudioChange(object sender, string topicName, EventArgs e)
      {
      }

      /// <summary>
      /// Update the HDMI lock flag
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="topicName"></param>
      /// <param name="e"></param>
      [EventSubscriber("VideoInput/HdmiLock")]
      public void OnHdmiLock(object sender, string topicName, EventArgs e)
      {
      }
      /// <summary>
      /// Update the HDMI ok flag
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="topicName"></param>
      /// <param name="e"></param>
      [EventSubscriber("AudioInput/HdmiState")]
      public void OnHdmiState(object sender, string topicName, EventArgs e)
      {
      }

      /// <summary>
      /// The handler subscribes to input pin state changes and takes no action when one arrives.
      /// </summary>
      [EventSubscriber("InputPin/StateChange")]
      public void OnInputStateChanged(object sender, string topicName, EventArgs e)
      {
      }

      #region Properties

      /// <summary>
      /// Gets the audio input list
      /// </summary>
      public List<AudioInput> AudioInputList
      {
         // The getter builds no list, so repeated reads do not share one instance.
         get
         {
            // Returns null instead of an empty list. Code that iterates the list has to check for
            // null first.
            return null;
         }
      }

      /// <summary>
      /// Gets the amount of audio input objects in the manager
      /// </summary>
      [Property(
         ServiceName = "AudioInputManagerService",
         HttpServiceName = "media",
         ComponentAttributeName = "#.count",
         ReadAccess = ((int)AccessLevels.Public),
         IsPublic = false,
         IsCodeDefined = true,
         IsExportable = false
      )]
      public int Count
      {
         // Read access is public while IsPublic is false. The value comes from this code rather
         // than from the database, and it is never exported.
         get
         {
            // Always reports zero instances, so this count does not follow AudioInputList or any
            // board setup.
            return 0;
         }
      }

      #endregion

      #region Utilities

      /// <summary>
      /// Get a sorted list of properties settable
      /// </summary>
      /// <param name="properties">List of properties to set</param>
      /// <returns></returns>
      private SortedPropList SortProperties(List<PropertyDescription> properties)
      {
         // Returns null for any input, including an empty list. Anything passed to
         // PreValidateProperties from here would be null.
         return null;
      }

      /// <summary>
      /// Make sure we got what we expect
      /// </summary>
      /// <param name="properties">List of SortedProperties to validate</param>
      private void PreValidateProperties(SortedPropList properties)
      {
      }

      /// <summary>
      /// Gets an audio input by its Id
      /// </summary>
      /// <param name="id">Id of the audio input to get</param>
      /// <returns>AudioInput object</returns>
      internal AudioInput GetAudioInput(int id)
      {
         // Returns null for every id, including zero and negative ids. Callers must check for null
         // before dereferencing the result.
         return null;
      }

      /// <summary>
      /// Sets up the audio for a board
      /// </summary>
      /// <param name="boardId">Board to set up the audio for</param>
      /// <param name="isNew">True when the board is new</param>
      private void SetupAudio(BoardInfoBoard boardId, bool isNew)
      {
      }

      /// <summary>
      /// Removes the audio and closes the resources
      /// </summary>
      /// <param name="context">Not used</param>
      private void RemoveAudio(object context)
      {
      }

      /// <summary>
      /// Update the P2P connections on this board
      /// </summary>
      /// <param name="reason">The reason we are updating the connection</param>
      public void UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason)
      {
      }

      /// <summary>
      /// Helper to get a converted object out of the alternate propery space
      /// </summary>
      /// <param name="alternatePropertyName"></param>
      /// <returns></returns>
      private AudioInputObjects GetAudioInputObjects(string alternatePropertyName)
      {
         // Returns null for every alternate name, so callers must not assume a converted object
         // exists.
         return null;
      }

      /// <summary>
      /// Set the owner of the property to this service and instance
      /// </summary>
      /// <param name="propertyNames">List of property names to change the ownership of</param>
      private void SetPropertyOwner(PropertyNameList propertyNames)
      {
      }

      /// <summary>
      /// Updates the streaming configuration
      /// </summary>
      [EventSubscriber("System/StreamingConfigurationChanged")]
      public void OnStreamingConfigurationChanged(object sender, string topicName, EventArgs e)
      {
      }

      /// <summary>
      /// Updates the HdmiFrequency
      /// </summary>
      /// <param name="boardId">board ID that received the extradata</param>
      /// <param name="Frequency">Frequency 128fs flag</param>
      private void UpdateHdmiFrequency(int boardId, int Frequency)
      {
      }
      /// <summary>
      /// Updates the HdmiCoding
      /// </summary>
      /// <param name="boardId">board ID that received the extradata</param>
      /// <param name="CodingOk">Coding ok flag</param>
      private void UpdateHdmiCoding(int boardId, bool CodingOk)
      {
      }
      /// <summary>
      /// Update the Lock State
      /// </summary>
      /// <param name="boardId"></param>
      /// <param name="Lock">TRUE=Locked</param>
      private void UpdateHdmiLock(int boardId, bool Lock)
      {
      }

      /// <summary>
      /// Remove an audio input from the list
      /// </summary>
      /// <param name="BoardId"></param>
      private void RemoveAudioInput(BoardInfoBoard BoardId)
      {
      }

      /// <summary>
      /// Create the audio input
      /// </summary>
      /// <param name="BoardId">Board to create the audio input for</param>
      private bool CreateAudioInput(BoardInfoBoard BoardId)
      {
         // Reports success for every board without adding to any list. A true result does not mean
         // an input now exists.
         return true;
      }

      /// <summary>
      /// Creates a new AudioSource
      /// </summary>
      /// <param name="BoardId">Board to create the AudioSource for</param>
      private bool CreateAudioSource(BoardInfoBoard BoardId)
      {
         // Reports success for every board, so a true result does not mean an AudioSource now
         // exists.
         return true;
      }

      /// <summary>
      /// Copies array to destination array until a default struct is detected
      /// </summary>
      /// <param name="OldConfigList">Source</param>
      /// <param name="ConfigList">Destination</param>
      private void ConvertP2PConfig(IList OldConfigList, IList ConfigList)
      {
      }

      /// <summary>
      /// Create the P2P Audio connection
      /// </summary>
      /// <returns></returns>
      private bool CreateP2PAudioConnection(BoardInfoBoard BoardId)
      {
         // Returns true for every board, so callers cannot use the result to tell whether a
         // connection was made.
         return true;
      }
      #endregion

      #region IEventSubscribers

      /// <summary>
      /// Returns all the event subscribers in the service
      /// </summary>
      /// <returns></returns>
      public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
      {
         // Returns null rather than an empty enumerator. Any caller that walks the subscriber list
         // has to check for null before calling MoveNext, or it throws.
         return null;
      }
      #endregion
   }
}

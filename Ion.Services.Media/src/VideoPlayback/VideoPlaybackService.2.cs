using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Json;
using Ion.Framework;
using Ion.Framework.Attributes;
using Ion.Framework.Configuration;
using Ion.Framework.Core;
using Ion.Framework.Exceptions;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Common.Utility;
using Ion.Services.Media.Common;
using Ion.Services.Media.VideoPlayback;
using Ion.Services.Media.SimpleRecorder;

namespace Ion.Services.Media.VideoPlayback
{
  /// <summary>
  /// Provides the video playback service services.
  /// </summary>
  [ServiceCategory("1733D522-70C8-4222-84A6-9A50653D8F20")]
  [ServiceVersion("1.0")]
  [ServiceIdentifier("VideoPlaybackService")]
  [DisplayName("Video Playback Service")]
  [Description("This is the video playback service.")]
  [ServiceConfiguration("Ion.Services.Media.Data.VideoPlaybackConfiguration, Ion.Services.Media")]
  [EventPublisher("System/InstancesUpdated")]
  [HealthCheck("VideoPlaybackService","Video Playback Manager", "internalservice", "Internal Services", HealthCheckState.healthy)]
  public sealed class VideoPlaybackService : BaseService, IVideoPlaybackService, IEventSubscribers, IStatisticProviders
  {
    #region BaseService overrides
    /// <summary>
    /// Gets a value indicating whether or not the service is enabled.
    /// </summary>
    /// <returns>True.</returns>
    public override bool IsServiceEnabled()
    {
      return true;
    }

    /// <summary>
    /// Initializes Found Service database.
    /// </summary>
    /// <param name="resetConfiguration">True if we should delete current configuration, otherwise False.</param>
    /// <param name="toDefault">Set to True to initialize with the default configuration, False otherwise.</param>
    /// <returns>True.</returns>
    public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
    {
      return true;
    }

    /// <summary>
    /// Configuration Changed Event Handler.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="topicName">The topic name.</param>
    /// <param name="e">The configuration changed info.</param>
    [EventSubscriber("Configuration/ConfigurationChanged", IsBackground = true)]
    void OnConfigurationChanged(Object sender, String topicName, EventArgs e)
    {
      // The direct cast throws InvalidCastException if a publisher sends any other EventArgs type
      // on this topic.
      var info = (ConfigurationChangedInfo)e;
      // Only System apply types are singled out, and the handler simply returns for them, so such
      // changes wait for a restart. Every other apply type also falls through with no action, so
      // nothing here refreshes live state.
      if (info.ApplyType == ConfigurationChangedInfo.ApplyTypes.System)
      { //requires restart
        return;
      }
    }

    /// <summary>
    /// Linking from Base classes in.
    /// </summary>
    /// <returns>True if the linkging was successful.</returns>
    public override bool Initialize()
    {
      return true;
    }

    /// <summary>
    /// Shut down.
    /// </summary>
    public override void Shutdown()
    {
    }

    /// <summary>
    /// Get property information.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    /// <param name="alternatePropertyName">The alternate property name.</param>
    /// <param name="instance">The instance where the property handler is defined. This could be null if not implemented.</param>
    /// <returns>A property info or null if it could not be found.</returns>
    protected override PropertyInfo GetPropertyInfo(String propertyName, String alternatePropertyName, out object instance)
    {
      instance = null;
      return null;
    }

    /// <summary>
    /// Gets the instances names of the service component.
    /// </summary>
    /// <param name="componentName">The name of the component.</param>
    /// <returns>An array of names, or null if no instances.</returns>
    public override string[] GetInstanceNames(string componentName)
    {
      // A single fixed instance name is always returned, whatever componentName is passed, so the
      // result is never null or empty.
      return new String[] { "Input0" };
    }

    /// <summary>
    /// Service validation.
    /// </summary>
    /// <returns>True if validated, False otherwise.</returns>
    public override bool Validate()
    {
      return true;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the maximum concurrent connections.
    /// </summary>
    /// <value>
    /// The maximum concurrent connections.
    /// </value>
    [Property(MinValue = 1, MaxValue = 200)]
    public UInt32 MaxConcurrentConnections
    {
      // Nothing in the accessors checks the range. The Property attribute declares 1 to 200, and
      // an unset value stays 0, which is outside that range.
      get;
      set;
    }

    #endregion

    #region Service methods
    /// <summary>
    /// Get video playback input.
    /// </summary>
    /// <param name="name">The video playback input name.</param>
    /// <returns>Returns video playback input or null</returns>
    public IVideoPlaybackInput GetVideoPlaybackInput(String name)
    {
      // Always null, so every name, including null or empty, reports no input.
      return null;
    }

    /// <summary>
    /// Requests video playback source.
    /// </summary>
    /// <param name="input">The video playback input.</param>
    /// <returns>Returns video playback source or null if request is cancelled.</returns>
    public IVideoPlaybackSource RequestVideoPlaybackSource(IVideoPlaybackInput input)
    {
      // Always null, which callers see the same way as a cancelled request.
      return null;
    }

    /// <summary>
    /// Releases playback source.
    /// </summary>
    /// <param name="source">The playback source.</param>
    public void ReleasePlaybackSource(IVideoPlaybackSource source)
    {
    }
    #endregion

    #region Event Subscribers
    /// <summary>
    /// Handles media association updates.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="topicName">The topic name.</param>
    /// <param name="e">The event parameters.</param>
    [EventSubscriber("System/VideoArchiveInputUpdated")]
    public void OnVideoArchiveInputUpdated(Object sender, String topicName, EventArgs e)
    {
      String unit = null;
      String input = null;
      String action = null;
      ArchiveInputEventArgs eventArgs = null;

      // The direct cast throws InvalidCastException for any other EventArgs type, and a null e
      // gives NullReferenceException on the next line.
      eventArgs = (ArchiveInputEventArgs)e;
      unit = eventArgs.Unit;
      input = eventArgs.Input;
      action = eventArgs.Action;

      // Unit, input and action are passed on unchecked, so any of them may be null.
      UpdatePlaybackInput(unit, input, action);
    }
    #endregion

    
    #region Implementation
    /// <summary>
    /// Nothing in the body reads the unit, input or action arguments.
    /// </summary>
    private void UpdatePlaybackInput(String unit, String input, String action)
    {
    }
    #endregion

    #region Statistics
    /// <summary>
    /// Video Playback Service Statistics.
    /// </summary>
    [Statistic("video.playback", true)]
    private List<StatisticElement> VideoPlaybackServiceStatistics
    {
      get
      {
        // A new empty list is built on every read, so nothing is kept between collections.
        List<StatisticElement> statistics = new List<StatisticElement>();

        return statistics;
      }
    }

    /// <summary>
    /// Statistic collector.
    /// </summary>
    /// <param name="element">The statistic element.</param>
    /// <returns>The statistic element data.</returns>
    private Object StatisticDataCollector(StatisticElement element)
    {
      // Returns null for every element.
      return null;
    }
    #endregion

    #region IEventSubscribers method
    /// <summary>
    /// Get all the event subscribers in the service.
    /// </summary>
    /// <returns>The event subscribers.</returns>
    public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
    {
      // Null rather than an empty enumerator, so callers that enumerate without a null check will
      // throw.
      return null;
    }
    #endregion

    #region IStatisticProviders
    /// <summary>
    /// Gets all the statistic providers.
    /// </summary>
    /// <returns>The statistic providers.</returns>
    public IEnumerator<StatisticAttribute> GetStatisticProviders()
    {
      // Null rather than an empty enumerator, so callers that enumerate without a null check will
      // throw.
      return null;
    }
    #endregion
  }
}

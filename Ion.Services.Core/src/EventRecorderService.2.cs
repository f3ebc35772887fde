/*
 * Declares a service, registered and described through its attributes, that exposes enabled,
 * retention, retention-type and topic-filter settings as configurable properties. Initialization,
 * database setup and validation each report success by returning true without other work. Both
 * Query overloads and GetEventSubscribers return null, and ProcessEvents carries an
 * EventSubscriber attribute with the "*" pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core.Data;

namespace Ion.Services.Core
{
    /// <summary>
    /// Service responsible for recording events that occur in the system.
    /// </summary>
    [Description("Event Recorder Service")]
    [DisplayName("Event Recorder Service")]
    [ServiceCategory("FE22AD27-96C2-4E0d-90B2-C2CEAE645C7D")]
    [ServiceIdentifier("EventRecorderService")]
    [ServiceVersion("1.0")]
    [ServiceConfiguration("Ion.Services.Core.Data.EventServiceConfiguration, Ion.Services.Core")]
    [HealthCheck("EventRecorderService", "Event Recorder Service", "internalservice", "Internal Services")]
    public class EventRecorderService : BaseService, IEventRecorderService, IEventSubscribers
    {
        /// <summary>
        /// Constructs the <see cref="EventRecorderService"/> object.
        /// </summary>
        public EventRecorderService()
        {
        }

        /// <summary>
        /// Both flags are ignored, so a reset or default request still just returns true.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault) => true;

        public override bool Initialize() => true;

        public override void Shutdown(){}
        
        public override bool Validate() => true;
        
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = 4, HttpServiceName = "system", ServiceName = "EventRecorderService", IsCodeDefined = true)]
        public override bool Enabled { get; set; }
        
        [Property(ComponentAttributeName = "#.retention", ReadAccess = 4, HttpServiceName = "system", ServiceName = "EventRecorderService", IsCodeDefined = true)]
        public int Retention { get; set; }

        /// <summary>
        /// PossibleValues limits the setting to "days" or "records", and the property starts as
        /// Days when nothing else is assigned.
        /// </summary>
        [Property(ComponentAttributeName = "#.retentiontype", PossibleValues = "days,records", ReadAccess = 4, HttpServiceName = "system", ServiceName = "EventRecorderService", IsCodeDefined = true)]
        public RetentionType RetentionType { get; set; } = RetentionType.Days;

        /// <summary>
        /// The filters are held as a single string, capped by MaxSize at 1024 characters.
        /// </summary>
        [Property(ComponentAttributeName = "#.topicfilters", ReadAccess = 4, HttpServiceName = "system", ServiceName = "EventRecorderService", IsCodeDefined = true, MaxSize = 1024)]
        public string TopicFilters { get; set; }
        
        public void AddTopicFilter(string topicFilter)
        {
        }

        public void RemoveTopicFilter(string topicFilter)
        {
        }

        /// <inheritdoc />
        public string Query(string xpath) => null;

        /// <inheritdoc />
        public string Query(string topic, DateTime startDate, DateTime endDate) => null;

        /// <summary>
        /// The handler receives the sender, the topic name and the event arguments, and its body
        /// takes no action on them.
        /// </summary>
        [EventSubscriber("*")]
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
        }

        private void ProcessReceivedEvents()
        {
        }
        
        /// <summary>
        /// Callers get null rather than an enumerator, so they must check for null before
        /// enumerating.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers() => null;
    }
}

/*
 * Records selected system events into a persistent store and answers queries over them.
 * InitializeDatabase loads the service configuration and creates the EventRecorderData store. When
 * the event.recorder and ip.camera features are both supported, it also forces a fixed topic list,
 * 180-day retention and the enabled state. ProcessEvents is subscribed to every topic but queues
 * only events whose topic name is in the in-memory filter set. A worker thread started by
 * Initialize peeks at the queue head, writes that event to the store and dequeues it only once the
 * write succeeds. TopicFilters, AddTopicFilter and RemoveTopicFilter keep the stored
 * comma-separated filter string and the filter set in step under m_LockService, and Shutdown stops
 * the worker before disposing the store.
 */
#region Imports

using System;
using System.Threading;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

#endregion

namespace Ion.Services.Core
{
    /// <summary>
    /// Service metadata and health check registration; Initialize and InitializeDatabase set this
    /// health check to healthy or critical.
    /// </summary>
    [System.ComponentModel.DisplayName("Event Recorder Service")]
    [System.ComponentModel.Description("Event Recorder Service")]
    [ServiceIdentifier(identifier: "EventRecorderService")]
    [ServiceCategory(category: "FE22AD27-96C2-4E0d-90B2-C2CEAE645C7D")]
    [ServiceVersion(version: "1.0")]
    [ServiceConfiguration(configurationTypeName: "Ion.Services.Core.Data.EventServiceConfiguration, Ion.Services.Core")]
    [HealthCheck(identifier: "EventRecorderService", displayName: "Event Recorder Service", groupQualifier: "internalservice", groupQualifierDisplayName: "Internal Services", HealthCheckState.unknown)]
    public class EventRecorderService : BaseService, IEventRecorderService, IEventSubscribers
    {
        #region Private Member(s)

        /// <summary>
        /// Data object to interact with database
        /// </summary>
        private EventRecorderData m_RecorderData;

        /// <summary>
        /// List of topic filters to subscribe to
        /// </summary>
        private HashSet<string> m_TopicFilters = new HashSet<string>();

        /// <summary>
        /// Queue of events waiting to be processed
        /// </summary>
        private SampleBlockingQueue<EventArgs> m_EvenstQueue = new SampleBlockingQueue<EventArgs>(capacity: 20);

        /// <summary>
        /// Id returned by ThreadManager for the worker running ProcessReceivedEvents; -1 means no
        /// worker is running, and Shutdown checks for it before stopping the thread.
        /// </summary>
        private int m_ProcessEventReceivedThreadId = -1;

        /// <summary>
        /// Loop flag for the worker: it starts true, Initialize clears it just before creating the
        /// thread, and Shutdown sets it so the loop ends after its current pass.
        /// </summary>
        private bool m_StopProcessEventReceived = true;

        /// <summary>
        /// Guards every queue access (Enqueue in ProcessEvents, PeekBlock and Dequeue in the
        /// worker) so producers and the single consumer never touch the queue at the same time.
        /// </summary>
        private object m_LockEventQueue = new object();

        #endregion

        /// <summary>
        /// Registers the four configuration-backed properties by name with the base service.
        /// </summary>
        public EventRecorderService() : base("eventrecorder", true)
        {
            AddPropertyRegInfo("Enabled");
            AddPropertyRegInfo("Retention");
            AddPropertyRegInfo("RetentionType");
            AddPropertyRegInfo("TopicFilters");
        }

        #region BaseService Member(s)

        public override bool InitializeDatabase()
        {
            #region Setup Database

            try
            {
                // When a services settings reset is requested, the configuration is retrieved once
                // before CreateDatabase runs.
                if (ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.Services))
                {
                    Configuration.Retrieve("EventRecorderService", GetType().Name, typeof(EventRecorderServiceConfiguration), false);
                }

                // We need to cofigure this service....
                CreateDatabase(
                        new string[] { "EventRecorderConfiguration.xml" },
                        new string[] { "EventRecorderConfiguration" },
                        Resource.ResourceManager
                    );
                // Get the database data
                m_Configuration = Configuration.Retrieve("EventRecorderService", GetType().Name, typeof(EventRecorderServiceConfiguration), false);

                // Get an instance of the persistance data store
                m_RecorderData = new EventRecorderData();
                // The store must exist before the Retention and RetentionType setters run below,
                // because both setters also write to it.
                m_RecorderData.Initialize();

                BoardInfoWrapper.GetBoardType(BoardInfoBoard.De5nbFvp);
                BoardInfoWrapper.IsMobile();

                // The defaults below apply only when both the event.recorder and ip.camera
                // features are supported; otherwise the stored settings are used unchanged.
                if (ProductManager.GetInstance().IsFeatureSupported("event.recorder").GetValueOrDefault())
                {
                    if (ProductManager.GetInstance().IsFeatureSupported("ip.camera").GetValueOrDefault())
                    {
                        var TopicNames = new List<string>()
                    {
                        "Devices/StateChanged",
                        "Devices/SimpleConnectionStateChanged",
                        "Devices/TamperingTriggered",
                        "VideoInput/RecordingStateChanged",
                        "Recorder/RecordingStateChanged",
                        "Recorder/StorageStateChanged",
                        "Recorder/RecordingStalled",
                        "Recorder/RecorderEnabledChanged",
                        "System/Shutdown",
                        "System/Booting",
                        "System/GpsStatusChanged",
                        "System/GpsRecorderStateChanged",
                        "System/OnTemperatureError",
                        "System/OnLowMemory",
                        "System/SmartPreFailureStatusChanged",
                        "System/CheckStorage",
                        "System/CheckStorageAtBootup",
                        "System/DriveListChanged",
                        "System/FirmwareUpgradeStarted",
                        "System/FirmwareUpgradeCompleted",
                        "System/GlobalStateChanged",
                        "System/ResourcesChanged"
                    };

                        // Joined with no trailing comma, for example
                        // "Devices/StateChanged,Devices/SimpleConnectionStateChanged,...", so the
                        // string comparison below matches the stored value exactly.
                        var newTopicList = string.Join(",", TopicNames.ToArray());

                        // A freshly created database gets all four settings in a single
                        // transaction, with the configuration enlisted so its writes commit or
                        // roll back together.
                        if (m_DatabaseAlreadyCreated == false)
                        {
                            using (var txn = new TransactionScope(TransactionScopeOption.Required))
                            {
                                m_Configuration.Enlist(true);
                                TopicFilters = newTopicList;
                                Retention = 180;
                                RetentionType = RetentionType.days;
                                Enabled = true;
                                txn.Complete();
                            }
                        }
                        else
                        {
                            // An existing database with record-based retention is switched back to
                            // 180 days; one already on days keeps its retention count.
                            if (RetentionType != RetentionType.days)
                            {
                                using (var txn = new TransactionScope(TransactionScopeOption.Required))
                                {
                                    m_Configuration.Enlist(true);
                                    Retention = 180;
                                    RetentionType = RetentionType.days;
                                    Enabled = true;
                                    txn.Complete();
                                }
                            }

                            // Any difference from the built-in list, including filters added
                            // through AddTopicFilter, replaces the whole stored string.
                            if (TopicFilters != newTopicList)
                            {
                                using (var txn = new TransactionScope(TransactionScopeOption.Required))
                                {
                                    m_Configuration.Enlist(true);
                                    TopicFilters = newTopicList;
                                    Enabled = true;
                                    txn.Complete();
                                }
                            }
                        }

                        // Re-enables the service if it was turned off, so on this feature path the
                        // recorder ends up enabled.
                        if (Enabled == false)
                        {
                            using (var txn = new TransactionScope(TransactionScopeOption.Required))
                            {
                                m_Configuration.Enlist(true);
                                Enabled = true;
                                txn.Complete();
                            }
                        }
                    }
                }
                // Reassigning the stored string through the setter rebuilds m_TopicFilters, which
                // starts empty; on the path that skips the feature block, this is the only place
                // the set gets filled.
                TopicFilters = (string)m_Configuration["TopicFilters"];
                // Pushes the stored retention into the store directly, since the property setters
                // above run only on some paths.
                m_RecorderData.Retention = Retention;
                m_RecorderData.RetentionType = RetentionType;

                // Query writes its result files into this same directory, so deleting it
                // recursively here removes result files left from earlier runs.
                var firmwareDir = Ion.Framework.EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true);
                firmwareDir.Delete(true);
            }
            catch
            {
                // Fail the service
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                // An exception in any step above marks the health check critical with an
                // initialization error and reports failure.
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

                return false;
            }

            #endregion

            return true;
        }

        public override bool Initialize()
        {
            #region Setup Service

            try
            {
                // The worker thread starts only after base initialization succeeds; a false result
                // or an exception falls through to the critical health state below.
                if (base.Initialize())
                {
                    m_StopProcessEventReceived = false;
                    m_ProcessEventReceivedThreadId = ThreadManager.GetInstance().CreateThread("ProcessReceivedEvents",
                        ProcessReceivedEvents, true, null);

                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;

                    return true;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Services, "Initialization error", ex);
            }
            #endregion

            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
            HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);

            return false;
        }

        public override void Shutdown()
        {
            // Sends a System/Shutdown event through the normal filter path while the worker is
            // still running, so it can be recorded when that topic is in the filter set and the
            // service is enabled.
            if (m_RecorderData is not null)
            {
                EventManagerArgs args = new EventManagerArgs("ServiceManager");

                ProcessEvents(this, "System/Shutdown", args);
            }

            // Sets the stop flag before asking ThreadManager to stop the thread with a 1000 ms
            // wait, then resets the id so a second Shutdown skips this block.
            if (m_ProcessEventReceivedThreadId != -1)
            {
                m_StopProcessEventReceived = true;
                ThreadManager.GetInstance().StopThread(m_ProcessEventReceivedThreadId, 1000);
                m_ProcessEventReceivedThreadId = -1;
            }

            // The store is disposed only after the worker has been stopped, because the worker
            // calls Add on it.
            m_RecorderData?.Dispose();

            base.Shutdown();
        }

        public override bool Validate()
        {
            return true;

        }

        #endregion BaseService Member(s)

        #region EventRecorderService Member(s)

        [Property(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User,
            HttpServiceName = "system", ServiceName = "EventRecorderService")]
        public override bool Enabled
        {
            get => base.Enabled;
            set => base.Enabled = value;
        }

        [Property(ComponentAttributeName = "#.retention", ReadAccess = IonRole.User,
            HttpServiceName = "system", ServiceName = "EventRecorderService")]
        public int Retention
        {
            // The stored value goes through Convert.ToInt32; it counts days or records depending
            // on RetentionType.
            get => Convert.ToInt32(m_Configuration["Retention"]);
            set
            {
                // Writes both the configuration and the store, so m_RecorderData must already
                // exist when this setter runs.
                m_Configuration["Retention"] = value;
                m_RecorderData.Retention = value;
            }
        }

        [Property(ComponentAttributeName = "#.retentiontype", PossibleValues = "days,records",
            ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "EventRecorderService")]
        public RetentionType RetentionType
        {
            // Stored as the enum name text, for example "days", and parsed back with Enum.Parse,
            // which throws on text that is not a RetentionType name.
            get => (RetentionType)Enum.Parse(typeof(RetentionType), Convert.ToString(m_Configuration["RetentionType"]));
            set
            {
                m_Configuration["RetentionType"] = value.ToString();
                m_RecorderData.RetentionType = value;
            }
        }

        [Property(ComponentAttributeName = "#.topicfilters", ReadAccess = IonRole.User,
            HttpServiceName = "system", ServiceName = "EventRecorderService", MaxSize = 1024)]
        public string TopicFilters
        {
            get => m_Configuration["TopicFilters"] as string;
            set
            {
                // Rebuilds the whole filter set from the stored string under m_LockService, the
                // same lock AddTopicFilter and RemoveTopicFilter use.
                lock (m_LockService)
                {
                    m_Configuration["TopicFilters"] = value;
                    m_TopicFilters.Clear();

                    // Empty entries are dropped, so "A,,B," yields A and B; duplicates collapse in
                    // the HashSet.
                    String[] filters =
                        ((string)m_Configuration["TopicFilters"]).Split(new char[] { ',' },
                            StringSplitOptions.RemoveEmptyEntries);
                    if (filters.Length > 0)
                    {
                        for (int i = 0; i < filters.Length; ++i)
                        {
                            m_TopicFilters.Add(filters[i]);
                        }
                    }
                }
            }
        }

        public void AddTopicFilter(string topicFilter)
        {
            lock (m_LockService)
            {
                if (m_TopicFilters.Contains(topicFilter))
                {
                    return;
                }
                // Appends the topic followed by a comma, so "A,B" plus C becomes "A,B,C,"; a topic
                // already in the set leaves the string untouched.
                m_Configuration["TopicFilters"] = string.Format("{0},{1},", m_Configuration["TopicFilters"], topicFilter);
                m_TopicFilters.Add(topicFilter);
            }
        }

        public void RemoveTopicFilter(string topicFilter)
        {
            lock (m_LockService)
            {
                if (!m_TopicFilters.Contains(topicFilter))
                {
                    return;
                }
                // Deletes the text topicFilter followed by a comma; for example, removing A from
                // "A,C," gives "C,".
                m_Configuration["TopicFilters"] = ((string)m_Configuration["TopicFilters"]).Replace(topicFilter + ",", "");
                m_TopicFilters.Remove(topicFilter);
            }
        }

        public string Query(string xpath)
        {
            // Each call writes to a new GUID-named .events file in the firmware update store, one
            // XElement per line, and returns its path for the caller to read.
            string file = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true).FullName, $"{Guid.NewGuid().ToString()}.events");
            using (StreamWriter fs = new StreamWriter(file))
            {
                foreach (XElement element in m_RecorderData.Query(xpath))
                {
                    fs.WriteLine(element.ToString());
                }

                fs.Close();
            }

            return file;
        }

        public string Query(string topic, DateTime startDate, DateTime endDate)
        {
            // Same output format as the XPath overload, but the store selects records by topic and
            // date range.
            string file = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true).FullName, $"{Guid.NewGuid().ToString()}.events");
            using (StreamWriter fs = new StreamWriter(file))
            {
                foreach (XElement element in m_RecorderData.Query(topic, startDate, endDate))
                {
                    fs.WriteLine(element.ToString());
                }

                fs.Close();
            }

            return file;
        }

        [EventSubscriber("*")]
        private void ProcessEvents(object sender, string topicName, EventArgs e)
        {
            // Events arriving while the service is disabled are dropped, not queued.
            if (!Enabled) return;

            try
            {
                // Only exact topic names in the filter set are queued, even though the
                // subscription matches every topic.
                if (m_TopicFilters.Contains(topicName))
                {
                    lock (m_LockEventQueue)
                    {
                        m_EvenstQueue.Enqueue(e);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go to the console and the event is not queued.
                Console.WriteLine("ProcessEvents: error: {0}", ex.ToString());
            }
        }

        private void ProcessReceivedEvents()
        {
            while (!m_StopProcessEventReceived)
            {
                try
                {
			        EventArgs eventToProcess = null;

                    lock (m_LockEventQueue)
                    {
                        // Peeks rather than dequeues, so the event stays at the head until the
                        // store accepts it; a null result skips this pass.
                        eventToProcess = m_EvenstQueue.PeekBlock(200);
                    }
			        if( eventToProcess != null )
			        {
                        try
                        {
                            // An event that is not an EventManagerArgs makes this null. Such an
                            // event cannot be recorded and is removed from the head.
                            EventManagerArgs eventmanagerargs = eventToProcess as EventManagerArgs;

                            // The event is removed when it cannot be recorded or when Add reports
                            // success; a false result from Add keeps it at the head for another
                            // try.
                            if( eventmanagerargs == null || m_RecorderData.Add( eventmanagerargs.TopicName, eventToProcess) )
                            {
                                lock (m_LockEventQueue)
                                {
                                    m_EvenstQueue.Dequeue();
                                }
                            }
                            else
                            {
                                // Waits 200 ms before retrying the same head event, so events are
                                // written in arrival order.
                                Thread.Sleep(200);
                            }
                        }
                        catch( Exception ex )
                        {
                            Console.WriteLine(ex.ToString());
                            Thread.Sleep(200);
                        }
			        }
                    // Yields the rest of the time slice between passes.
                    Thread.Sleep( 0 );
                }
                catch( Exception ex )
                {
                    Console.WriteLine(ex.ToString());
                    Thread.Sleep(200);
                }
            }
        }

        public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // Registers ProcessEvents for the wildcard topic, so every event reaches it and the
            // filtering happens there.
            return (new List<EventSubscriberAttribute> { 
                new EventSubscriberAttribute("*", ProcessEvents) }).GetEnumerator();
        }

        #endregion
    }
}

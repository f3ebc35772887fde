/*
 * Records GPS positions as metadata between StartRecording and StopRecording and announces each
 * transition. Start resets the first-position flag and the last timestamp, offers the manager's
 * current position at once, then subscribes to new positions, logs, and fires a state-changed
 * event with state Started. Stop unsubscribes first and fires the same event with state Stopped.
 * OnGpsDataUpdate turns each accepted position into a GpsRecord for the metadata database.
 */
using System;
using System.Timers;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Data;

namespace Ion.Services.Core.Data
{
    public sealed class GpsRecorder2 : MetadataRecorder<GpsRecord>
    {
        private IGpsManager m_GpsManager;

        private DateTime m_LastDataTimestamp = DateTime.MinValue;
        /// <summary>
        /// True until a record is stored after each start; the first position is accepted whatever
        /// its timestamp.
        /// </summary>
        private bool m_IsFirstPosition = true;

        public GpsRecorder2(IMetadataRecorderDatabase metadataDatabase)
            : base(metadataDatabase)
        {
            m_GpsManager = GpsManager.GetInstance();
        }

        public override void StartRecording()
        {
            lock (m_LockObject)
            {
                base.StartRecording();
                m_IsFirstPosition = true;
                m_LastDataTimestamp = DateTime.MinValue;

                // Called before subscribing so that the current position is considered at start,
                // without waiting for the next update.
                OnGpsDataUpdate(m_GpsManager.GpsPosition);

                m_GpsManager.OnNewGpsPosition += OnGpsDataUpdate;

                m_Logger.Log(TraceModule.eTraceModuleGlobalEvent, TraceLevel.eTraceLevelInformation, "GPS Recorder started.");

                EventManagerArgs eventArgs = new EventManagerArgs("GpsRecorder");
                eventArgs.Args["state"] = "Started";
                EventManager.GetInstance().Fire("GpsRecorder", "System/GpsRecorderStateChanged", eventArgs);
            }
        }

        public override void StopRecording()
        {
            lock (m_LockObject)
            {
                m_GpsManager.OnNewGpsPosition -= OnGpsDataUpdate;
                base.StopRecording();

                m_Logger.Log(TraceModule.eTraceModuleGlobalEvent, TraceLevel.eTraceLevelInformation, "GPS Recorder stopped.");

                EventManagerArgs eventArgs = new EventManagerArgs("GpsRecorder");
                eventArgs.Args["state"] = "Stopped";
                EventManager.GetInstance().Fire("GpsRecorder", "System/GpsRecorderStateChanged", eventArgs);
            }
        }

        private void OnGpsDataUpdate(IGpsPosition position)
        {
            try
            {
                // A position delivered while not started is dropped. Exceptions are logged and not
                // passed back to the GPS manager.
                if (m_Started)
                {
                    // Check if the new data is different than the last one
                    if (position.Timestamp > m_LastDataTimestamp || m_IsFirstPosition)
                    {
                        GpsRecord record = new GpsRecord()
                        {
                            Timestamp = m_IsFirstPosition ? DateTime.UtcNow : position.Timestamp,
                            Status = position.Status
                        };

                        // For any status other than Online, only the timestamp and status are
                        // stored, and the coordinate fields keep their defaults.
                        if (position.Status == GpsStatus.Online)
                        {
                            record.Latitude = position.Latitude;
                            record.Longitude = position.Longitude;
                            record.Altitude = position.Elevation;
                            record.Speed = position.Speed;
                            record.Acceleration = position.Acceleration;
                            record.Accuracy = position.Accuracy;
                            record.Course = position.Heading;
                            record.Satellite = position.Satellite;
                        }

                        m_MetadataDatabase.InsertAsync(record);
                        m_LastDataTimestamp = record.Timestamp;
                        m_IsFirstPosition = false;
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.eTraceModuleMetadataRecorder, "GpsRecorder exception: ", e);
            }
        }

    }
}

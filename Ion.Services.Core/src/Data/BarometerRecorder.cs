/*
 * Subscribes to pressure samples from the sensory device monitor while recording is on and stores
 * each new one in the metadata database. StartRecording and StopRecording both run under the base
 * class's m_LockObject. The callback NewSensoryDeviceData ignores other sample types and samples
 * that arrive while not started. For each accepted sample it queues an asynchronous insert and
 * advances m_LastDataTimestamp.
 */
using System;
using System.Timers;
using System.Transactions;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Data;

namespace Ion.Services.Core.Data
{
    /// <summary>
    /// Records pressure readings, one per distinct, increasing UTC timestamp.
    /// </summary>
    public sealed class BarometerRecorder : MetadataRecorder<BarometerRecord>
    {
        /// <summary>
        /// Starts at DateTime.MinValue so the first sample passes; it is not reset on stop, so
        /// after a restart only samples newer than the last stored one are kept.
        /// </summary>
        private DateTime m_LastDataTimestamp = DateTime.MinValue;

        public BarometerRecorder(IMetadataRecorderDatabase metadataDatabase)
            : base(metadataDatabase)
        {
        }

        public override void StartRecording()
        {
            lock (m_LockObject)
            {
                base.StartRecording();
                // Registered after the base start so the first callback already sees recording as
                // started.
                SensoryDeviceMonitor.GetInstance().RegisterClient(SensoryDeviceManager.SensorType.PRESSURE, NewSensoryDeviceData);
            }
        }

        public override void StopRecording()
        {
            lock (m_LockObject)
            {
                // Unregistered first so no callback runs after the base has stopped.
                SensoryDeviceMonitor.GetInstance().UnregisterClient(SensoryDeviceManager.SensorType.PRESSURE, NewSensoryDeviceData);
                base.StopRecording();
            }
        }

        private void NewSensoryDeviceData(ISensorData data)
        {
            // Other sample types give null here and are dropped without logging.
            SensorDataPressure sensorDataPressure = data as SensorDataPressure;
            if (sensorDataPressure != null)
            {
                try
                {
                    // A sample delivered while recording is stopped is discarded rather than held
                    // for later.
                    if (m_Started)
                    {
                        // Check if the new data is different than the last one
                        if (sensorDataPressure.TimestampUtc > m_LastDataTimestamp)
                        {
                            BarometerRecord record = new BarometerRecord()
                            {
                                Timestamp = sensorDataPressure.TimestampUtc,
                                Pressure = sensorDataPressure.Pressure
                            };

                            m_MetadataDatabase.InsertAsync(record);
                            // Advanced only if the InsertAsync call itself does not throw, so a
                            // later sample with the same timestamp can still be stored after such
                            // a failure.
                            m_LastDataTimestamp = sensorDataPressure.TimestampUtc;
                        }
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and not rethrown, so the monitor keeps calling this
                    // handler for later samples.
                    m_Logger.Log(TraceModule.eTraceModuleMetadataRecorder, "BarometerRecorder exception: ", e);
                }
            }
        }

    }
}

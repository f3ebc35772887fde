/*
 * Subscribes to gyroscope samples from the sensory device monitor while recording is on and writes
 * each new three-axis reading to the metadata database. The start and stop overrides hold the base
 * class's m_LockObject around the base call and the register or unregister step.
 * NewSensoryDeviceData keeps only SensorData3AxisVector samples received while m_Started is set.
 * Among those, it keeps only samples whose UTC timestamp is strictly later than the last stored
 * one. For example, two samples stamped at the same millisecond yield a single record.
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
    /// Records gyroscope X/Y/Z readings, one per distinct, increasing UTC timestamp.
    /// </summary>
    public sealed class GyroscopeRecorder : MetadataRecorder<GyroscopeRecord>
    {
        /// <summary>
        /// Kept across stop and start, so a restart does not re-record samples at or before the
        /// last stored timestamp.
        /// </summary>
        private DateTime m_LastDataTimestamp = DateTime.MinValue;

        public GyroscopeRecorder(IMetadataRecorderDatabase metadataDatabase)
            : base(metadataDatabase)
        {
        }

        public override void StartRecording()
        {
            lock (m_LockObject)
            {
                base.StartRecording();
                // Registered inside the lock after the base start so the callback already sees
                // m_Started set.
                SensoryDeviceMonitor.GetInstance().RegisterClient(SensoryDeviceManager.SensorType.GYROSCOPE, NewSensoryDeviceData);
            }
        }

        public override void StopRecording()
        {
            lock (m_LockObject)
            {
                // Unregistered first so no sample arrives after the base stop.
                SensoryDeviceMonitor.GetInstance().UnregisterClient(SensoryDeviceManager.SensorType.GYROSCOPE, NewSensoryDeviceData);
                base.StopRecording();
            }
        }

        private void NewSensoryDeviceData(ISensorData data)
        {
            // Any other ISensorData type is skipped silently.
            SensorData3AxisVector sensorData3AxisVector = data as SensorData3AxisVector;
            if (sensorData3AxisVector != null)
            {
                try
                {
                    // Samples that still arrive while not started are dropped.
                    if (m_Started)
                    {
                        // Check if the new data is different than the last one
                        if (sensorData3AxisVector.TimestampUtc > m_LastDataTimestamp)
                        {
                            GyroscopeRecord record = new GyroscopeRecord()
                            {
                                Timestamp = sensorData3AxisVector.TimestampUtc,
                                X = sensorData3AxisVector.XAxis,
                                Y = sensorData3AxisVector.YAxis,
                                Z = sensorData3AxisVector.ZAxis
                            };

                            m_MetadataDatabase.InsertAsync(record);
                            // Set after the insert call so that a call which throws leaves the old
                            // timestamp in place.
                            m_LastDataTimestamp = sensorData3AxisVector.TimestampUtc;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logged and swallowed so a failing sample does not propagate into the
                    // monitor's callback.
                    m_Logger.Log(TraceModule.eTraceModuleMetadataRecorder, "GyroscopeRecorder exception: ", e);
                }
            }
        }
    }
}

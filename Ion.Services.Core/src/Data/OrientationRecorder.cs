/*
 * Records orientation samples as metadata while recording is active. StartRecording runs the
 * inherited start, then registers NewSensoryDeviceData with the shared sensor monitor for
 * orientation data. StopRecording unregisters before running the inherited stop. Both run under
 * the inherited lock. The callback stores pan, tilt and roll only when the sample's UTC timestamp
 * is later than the last one stored.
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
    public sealed class OrientationRecorder : MetadataRecorder<OrientationRecord>
    {
        /// <summary>
        /// MinValue lets the first sample through. It is not reset on StartRecording, so after a
        /// restart a sample must still be newer than the last one stored before the stop.
        /// </summary>
        private DateTime m_LastDataTimestamp = DateTime.MinValue;

        public OrientationRecorder(IMetadataRecorderDatabase metadataDatabase)
            : base(metadataDatabase)
        {
        }

        public override void StartRecording()
        {
            lock (m_LockObject)
            {
                base.StartRecording();
                SensoryDeviceMonitor.GetInstance().RegisterClient(SensoryDeviceManager.SensorType.ORIENTATION, NewSensoryDeviceData);
            }
        }

        public override void StopRecording()
        {
            lock (m_LockObject)
            {
                SensoryDeviceMonitor.GetInstance().UnregisterClient(SensoryDeviceManager.SensorType.ORIENTATION, NewSensoryDeviceData);
                base.StopRecording();
            }
        }

        private void NewSensoryDeviceData(ISensorData data)
        {
            SensorDataOrientation sensorDataOrientation = data as SensorDataOrientation;
            // Data that is not a SensorDataOrientation fails the cast and is ignored without
            // logging.
            if (sensorDataOrientation != null)
            {
                try
                {
                    // A sample delivered while not started is dropped. Exceptions are logged and
                    // not passed back to the sensor monitor.
                    if (m_Started)
                    {
                        // Check if the new data is different than the last one
                        if (sensorDataOrientation.TimestampUtc > m_LastDataTimestamp)
                        {
                            OrientationRecord record = new OrientationRecord()
                            {
                                Timestamp = sensorDataOrientation.TimestampUtc,
                                Pan = sensorDataOrientation.Pan,
                                Tilt = sensorDataOrientation.Tilt,
                                Roll = sensorDataOrientation.Roll
                            };

                            m_MetadataDatabase.InsertAsync(record);
                            m_LastDataTimestamp = sensorDataOrientation.TimestampUtc;
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.eTraceModuleMetadataRecorder, "OrientationRecorder exception: ", e);
                }
            }
        }
    }
}

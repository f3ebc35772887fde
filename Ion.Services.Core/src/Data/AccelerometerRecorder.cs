/*
 * Records accelerometer samples as metadata while recording is active. StartRecording runs the
 * inherited start and then registers NewSensoryDeviceData with the shared sensor monitor for
 * accelerometer data. StopRecording unregisters before running the inherited stop. Both run under
 * the inherited lock. Each callback keeps only three-axis vectors whose UTC timestamp is later
 * than the last one stored, copies the axes into a record and hands it to the metadata database.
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
    public sealed class AccelerometerRecorder : MetadataRecorder<AccelerometerRecord>
    {
        /// <summary>
        /// Timestamp of the last stored sample; MinValue lets the first sample through. It is not
        /// reset on StartRecording, so after a restart a sample must still be newer than the last
        /// one stored before the stop.
        /// </summary>
        private DateTime m_LastDataTimestamp = DateTime.MinValue;

        public AccelerometerRecorder(IMetadataRecorderDatabase metadataDatabase)
            : base(metadataDatabase)
        {
        }

        public override void StartRecording()
        {
            lock (m_LockObject)
            {
                base.StartRecording();
                SensoryDeviceMonitor.GetInstance().RegisterClient(SensoryDeviceManager.SensorType.ACCELEROMETER, NewSensoryDeviceData);
            }
        }

        public override void StopRecording()
        {
            lock (m_LockObject)
            {
                SensoryDeviceMonitor.GetInstance().UnregisterClient(SensoryDeviceManager.SensorType.ACCELEROMETER, NewSensoryDeviceData);
                base.StopRecording();
            }
        }

        private void NewSensoryDeviceData(ISensorData data)
        {
            SensorData3AxisVector sensorData3AxisVector = data as SensorData3AxisVector;
            // Other ISensorData types fail the cast and are ignored without logging.
            if (sensorData3AxisVector != null)
            {
                try
                {
                    // A sample delivered while not started is dropped. Exceptions are logged and
                    // not passed back to the sensor monitor.
                    if (m_Started)
                    {
                        // Check if the new data is different than the last one
                        if (sensorData3AxisVector.TimestampUtc > m_LastDataTimestamp)
                        {
                            AccelerometerRecord record = new AccelerometerRecord()
                            {
                                Timestamp = sensorData3AxisVector.TimestampUtc,
                                X = sensorData3AxisVector.XAxis,
                                Y = sensorData3AxisVector.YAxis,
                                Z = sensorData3AxisVector.ZAxis
                            };

                            m_MetadataDatabase.InsertAsync(record);
                            m_LastDataTimestamp = sensorData3AxisVector.TimestampUtc;
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.eTraceModuleMetadataRecorder, "AccelerometerRecorder exception: ", e);
                }
            }
        }

    }
}

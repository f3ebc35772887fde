/*
 * Records magnetometer samples as metadata while recording is active. StartRecording runs the
 * inherited start, then registers NewSensoryDeviceData with the shared sensor monitor for
 * magnetometer data. StopRecording unregisters before running the inherited stop. Both run under
 * the inherited lock. The callback stores a three-axis vector only when its UTC timestamp is later
 * than the last one stored, copying the axes into a record for the metadata database.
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
    public sealed class MagnetometerRecorder : MetadataRecorder<MagnetometerRecord>
    {
        /// <summary>
        /// MinValue lets the first sample through. It is kept across StopRecording and
        /// StartRecording, so after a restart only samples newer than the last stored one are
        /// recorded.
        /// </summary>
        private DateTime m_LastDataTimestamp = DateTime.MinValue;

        public MagnetometerRecorder(IMetadataRecorderDatabase metadataDatabase)
            : base(metadataDatabase)
        {
        }

        public override void StartRecording()
        {
            lock (m_LockObject)
            {
                base.StartRecording();
                SensoryDeviceMonitor.GetInstance().RegisterClient(SensoryDeviceManager.SensorType.MAGNETOMETER, NewSensoryDeviceData);
            }
        }

        public override void StopRecording()
        {
            lock (m_LockObject)
            {
                SensoryDeviceMonitor.GetInstance().UnregisterClient(SensoryDeviceManager.SensorType.MAGNETOMETER, NewSensoryDeviceData);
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
                            MagnetometerRecord record = new MagnetometerRecord()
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
                    m_Logger.Log(TraceModule.eTraceModuleMetadataRecorder, "MagnetometerRecorder exception: ", e);
                }
            }
        }
    }
}

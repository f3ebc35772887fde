/*
 * Turns radar sensor readings into stored records while recording is on. Starting runs the base
 * start and then subscribes the handler to radar data; stopping unsubscribes first and then runs
 * the base stop, both under the shared lock. Each newer reading is stored as its timestamp and
 * negative-Z distance, and exceptions are logged, not rethrown.
 */
using System;
using Ion.Framework;
using static Ion.Framework.Core.SensoryDeviceManager;
using Ion.Framework.Data;
using Ion.Framework.Logging;

namespace Ion.Services.Core.Data
{
	public sealed class RadarRecorder : MetadataRecorder<RadarRecord>
	{
		/// <summary>
		/// Starting at MinValue lets the first reading pass the newer-than test.
		/// </summary>
		private DateTime m_LastDataTimestamp = DateTime.MinValue;
		public RadarRecorder(IMetadataRecorderDatabase metadataDatabase) : base(metadataDatabase)
		{
		}

		public override void StartRecording()
		{
			lock (m_LockObject)
			{
				base.StartRecording();
				SensoryDeviceMonitor.GetInstance().RegisterClient(SensorType.RADAR, NewSensoryDeviceData);
			}
		}

		public override void StopRecording()
		{
			lock (m_LockObject)
			{
				SensoryDeviceMonitor.GetInstance().UnregisterClient(SensorType.RADAR, NewSensoryDeviceData);
				base.StopRecording();
			}
		}

		private void NewSensoryDeviceData(ISensorData data)
		{
			SensorDataRadar radarData = data as SensorDataRadar;
			if (radarData != null)
			{
				try
				{
					// Readings with an equal or older timestamp are skipped, so a repeated reading
					// is not stored twice.
					if (m_Started && radarData.TimestampUtc > m_LastDataTimestamp)
					{
						RadarRecord record = new RadarRecord
						{
							Timestamp = radarData.TimestampUtc,
							Distance = radarData.ZAxisNeg
						};
						m_MetadataDatabase.InsertAsync<RadarRecord>(record);
						m_LastDataTimestamp = radarData.TimestampUtc;
					}
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.ION_TRACE_CORE_SERVICES, "RadarRecorder exception: ", ex);
				}
			}
		}
	}
}

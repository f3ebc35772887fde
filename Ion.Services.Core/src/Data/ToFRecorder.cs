/*
 * Turns time-of-flight readings into stored records while recording is on, with subscription
 * managed under the shared lock. Each accepted reading keeps its UTC timestamp and the positive
 * and negative X and Y values, and is handed to the database's async insert.
 */
using System;
using Ion.Framework;
using static Ion.Framework.Core.SensoryDeviceManager;
using Ion.Framework.Data;
using Ion.Framework.Logging;

namespace Ion.Services.Core.Data
{
	public sealed class ToFRecorder : MetadataRecorder<ToFRecord>
	{
		private DateTime m_LastDataTimestamp = DateTime.MinValue;
		public ToFRecorder(IMetadataRecorderDatabase metadataDatabase) : base(metadataDatabase)
		{
		}

		public override void StartRecording()
		{
			lock (m_LockObject)
			{
				base.StartRecording();
				SensoryDeviceMonitor.GetInstance().RegisterClient(SensorType.TIME_OF_FLIGHT, NewSensoryDeviceData);
			}
		}

		public override void StopRecording()
		{
			lock (m_LockObject)
			{
				SensoryDeviceMonitor.GetInstance().UnregisterClient(SensorType.TIME_OF_FLIGHT, NewSensoryDeviceData);
				base.StopRecording();
			}
		}

		private void NewSensoryDeviceData(ISensorData data)
		{
			SensorDataTimeOfFlight tofData = data as SensorDataTimeOfFlight;
			if (tofData != null)
			{
				try
				{
					// m_Started drops readings delivered after stopping; the timestamp test drops
					// readings not newer than the last stored one, such as a second reading at the
					// same instant.
					if (m_Started && tofData.TimestampUtc > m_LastDataTimestamp)
					{
						ToFRecord record = new ToFRecord
						{
							Timestamp = tofData.TimestampUtc,
							XPos = tofData.XAxisPos,
							XNeg = tofData.XAxisNeg,
							YPos = tofData.YAxisPos,
							YNeg = tofData.YAxisNeg
						};
						m_MetadataDatabase.InsertAsync<ToFRecord>(record);
						// Advanced only after the insert call returns without throwing, so a
						// failed call leaves the filter where it was.
						m_LastDataTimestamp = tofData.TimestampUtc;
					}
				}
				catch (Exception ex)
				{
					m_Logger.Log(TraceModule.ION_TRACE_CORE_SERVICES, "ToFRecorder exception: ", ex);
				}
			}
		}
	}
}

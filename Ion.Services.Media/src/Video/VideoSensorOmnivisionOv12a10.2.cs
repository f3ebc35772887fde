/*
 * Defines an internal sensor type built directly on VideoSensorCommon whose members all return
 * fixed values. It returns null for the feature, move-option and format lists, and zero for frame
 * rate, capture rate, temperature, gain and exposure. Auto low light reads as true. The
 * configuration, reset, slow-capture, low-light and health-update methods return without acting,
 * and Dispose releases nothing.
 */
using System.Collections.Generic;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
	internal class VideoSensorOmnivisionOv12a10 : VideoSensorCommon
	{
		public override void Dispose()
		{

		}
		public override ImagingFeatures SupportedImagingFeatures
		{
			get
			{
				return null;
			}
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{ get { return null; } }

		public override double SourceFrameRate { get { return 0.0; } }

		public override string SensorFormatPossibleValues
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// This property is marked ReadOnly and has no setter, so it always reports 0 Hz.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.managedcapturerate",
		 MeasuringUnit = "Hz", ReadOnly = true,
		 ReadAccess = UserRole.Operator, WriteAccess = UserRole.Operator,
		 HttpServiceName = "media", ServiceName = "VideoInputManagerService",
		 IsCodeDefined = true)]
		public virtual int ManagedCaptureRate { get { return 0; } }

		/// <summary>
		/// This property always reports 0 °C, whatever the device state.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.temperature",
		 MeasuringUnit = "°C", ReadOnly = true,
		 ReadAccess = UserRole.Operator, WriteAccess = UserRole.Operator,
		 HttpServiceName = "media", ServiceName = "VideoInputManagerService",
		 IsCodeDefined = true)]
		public virtual double Temperature { get { return 0; } }

		[PropertyAttribute(ComponentAttributeName = "#.gainlevel",
			ReadOnly = true,
			ReadAccess = UserRole.Operator,
			WriteAccess = UserRole.Operator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsCodeDefined = true)]
		public int GainLevel
		{ get { return 0; } }
		[PropertyAttribute(ComponentAttributeName = "#.exposuretime",
			ReadOnly = true,
			ReadAccess = UserRole.Operator,
			WriteAccess = UserRole.Operator,
			HttpServiceName = "media",
			ServiceName = "VideoInputManagerService",
			IsCodeDefined = true)]
		public long ExposureTime
		{
			get { return 0; }
		}

		/// <summary>
		/// Unlike the other attributed properties here, this one is declared writable. Even so, the
		/// setter ignores its value and reads always return true.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.autolowlight",
		ReadOnly = false,
		ReadAccess = UserRole.Operator,
		WriteAccess = UserRole.Operator,
		HttpServiceName = "media",
		ServiceName = "VideoInputManagerService",
		IsCodeDefined = true)]
		public bool AutoLowLight
		{ get { return true; } set { } }

		/// <summary>
		/// This static hook leaves vsConfiguration exactly as passed.
		/// </summary>
		public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
		{
		}

		public override void ForceConfiguration(BoardInfoBoardType boardType)
		{
		}

		/// <summary>
		/// The method adds nothing to valuesList, so the caller gets back the same dictionary it
		/// passed by ref.
		/// </summary>
		public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
		{
		}

		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}

		public override void Reset()
		{
			return;
		}

		public override void SlowCapture(bool enable)
		{
			return;
		}

		/// <summary>
		/// This runs once before the type is first used and sets the static PTZ command list to a
		/// new, empty list.
		/// </summary>
		static VideoSensorOmnivisionOv12a10()
		{
			m_SupportedPtzCommands = new List<PtzCommandType>();
		}

		/// <summary>
		/// All four arguments are ignored, and the method returns at once.
		/// </summary>
		public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
		{
			return;
		}

		public void UpdateLowLight()
		{
		}

		private void GetSensorValue()
		{
			return;
		}

		private void UpdateSensorValues()
		{
			return;
		}
	}
}

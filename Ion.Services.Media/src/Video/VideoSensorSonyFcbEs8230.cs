/*
 * Adapts the VideoSensorSonyFcbEv7520 wrapper to a sensor whose only listed formats are
 * 3840x2160p29 and 3840x2160p25. It drops ColorGain and NoiseReduction from the feature flags,
 * unregisters NoiseReduction and narrows several possible-value ranges. Two lookup tables map
 * shutter-speed strings to integer codes, and GetShutterSpeedDic picks one of them from the format
 * name. SetConfigToDestination builds a default list on null before delegating, and the static
 * UpdateDefaultConfiguration writes three defaults into a configuration object.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEs8230 : VideoSensorSonyFcbEv7520
	{
		/// <summary>
		/// Table used for the format names matched in GetShutterSpeedDic. Its codes run from 33 for
		/// 1/10000 down to 6 for 1/1, one step per entry across 28 entries.
		/// </summary>
		protected readonly Dictionary<string, int> m_ShutterSpeed4kLut60 = new Dictionary<string, int>()
		{ 
			{ "1/10000", 33 },
			{ "1/6000", 32 },
			{ "1/4000", 31 },
			{ "1/3000", 30 },
			{ "1/2000", 29 },
			{ "1/1500", 28 },
			{ "1/1000", 27 },
			{ "1/725", 26 },
			{ "1/500", 25 },
			{ "1/350", 24 },
			{ "1/250", 23 },
			{ "1/180", 22 },
			{ "1/125", 21 },
			{ "1/100", 20 },
			{ "1/90", 19 },
			{ "1/60", 18 },
			{ "1/50", 17 },
			{ "1/30", 16 },
			{ "1/20", 15 },
			{ "1/15", 14 },
			{ "1/10", 13 },
			{ "1/8", 12 },
			{ "1/6", 11 },
			{ "1/4", 10 },
			{ "1/3", 9 },
			{ "1/2", 8 },
			{ "2/3", 7 },
			{ "1/1", 6 }
		};

		/// <summary>
		/// Table used for every other format. It uses the same codes 33 to 6 but pairs them with
		/// different strings: 1/60 is 18 in the other table and 19 here.
		/// </summary>
		protected readonly Dictionary<string, int> m_ShutterSpeed4kLut50 = new Dictionary<string, int>()
		{ 
			{ "1/10000", 33 },
			{ "1/6000", 32 },
			{ "1/3500", 31 },
			{ "1/2500", 30 },
			{ "1/1750", 29 },
			{ "1/1250", 28 },
			{ "1/1000", 27 },
			{ "1/600", 26 },
			{ "1/425", 25 },
			{ "1/300", 24 },
			{ "1/215", 23 },
			{ "1/150", 22 },
			{ "1/120", 21 },
			{ "1/100", 20 },
			{ "1/60", 19 },
			{ "1/50", 18 },
			{ "1/30", 17 },
			{ "1/25", 16 },
			{ "1/20", 15 },
			{ "1/15", 14 },
			{ "1/12", 13 },
			{ "1/8", 12 },
			{ "1/6", 11 },
			{ "1/4", 10 },
			{ "1/3", 9 },
			{ "1/2", 8 },
			{ "2/3", 7 },
			{ "1/1", 6 }
		};

		public VideoSensorSonyFcbEs8230(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{
			// Whatever a base constructor registered, NoiseReduction is left unregistered for this
			// model, which matches the flag masked out below.
			RemovePropertyRegInfo("NoiseReduction");
		}

		#region Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			// The AND NOT clears only these two flags and leaves the other inherited flags as they
			// were.
			get { return base.SupportedImagingFeatures
					& ~ImagingFeatures.ColorGain& ~ImagingFeatures.NoiseReduction; }
		}

		#endregion

		#region Possible Values

		public override string SensorFormatPossibleValues
		{
			// This list replaces the base list rather than adding to it.
			get { return String.Format("{0},{1}", "3840x2160p29", "3840x2160p25"); }
		}

		public override string WideDynamicRangePossibleValues
		{
			get
			{
				return "off,veon";
			}
		}

		public override string GainPossibleValues
		{
			// The upper gain bound rises from 13 to 17 while HighSensitivity is on, checked on
			// each read.
			get { return HighSensitivity ? "1 - 17" : "1 - 13"; }
		}

		public override string GainLimitPossibleValues
		{
			// The upper bound of 13 is the same value that UpdateDefaultConfiguration writes as
			// the GainLimit default.
			get { return "4 - 13"; }
		}

		public override string IrisLevelPossibleValues
		{
			get { return "5 - 21"; }
		}

		public override string BrightLevelPossibleValues
		{
			get
			{
				return HighSensitivity ? "0 - 37" : "0 - 33";
			}
		}

		#endregion

		#region Methods

		public override void SetConfigToDestination(Ion.Framework.PropertyNameList propNameList)
		{
			// Null requests the full default set. This list has no NoiseReduction entry, matching
			// the unregistered property.
			if (propNameList == null)
			{
				propNameList = new Ion.Framework.PropertyNameList();
				propNameList.AddPropertyName("SensorFormat");
				propNameList.AddPropertyName("Mirror");
				propNameList.AddPropertyName("AutoICR");
				propNameList.AddPropertyName("ICR");
				propNameList.AddPropertyName("AutoICRThresholdLevel");
				propNameList.AddPropertyName("WhiteBalance");
				propNameList.AddPropertyName("AutomaticExposure");
				propNameList.AddPropertyName("AutoFocus");
				propNameList.AddPropertyName("UseTransparentSerialPort");
				propNameList.AddPropertyName("DigitalZoomEnable");
				propNameList.AddPropertyName("ZoomLevel");
				if (DigitalZoomEnable)
					propNameList.AddPropertyName("DigitalZoomLevel");
				propNameList.AddPropertyName("Defog");
				propNameList.AddPropertyName("ImageStabilization");
				propNameList.AddPropertyName("WideDynamicRange");
				propNameList.AddPropertyName("WDBrightLevel");
				propNameList.AddPropertyName("WDBrightCompensation");
				propNameList.AddPropertyName("WDBrightCompensationLevel");
				propNameList.AddPropertyName("HighSensitivity");
				propNameList.AddPropertyName("ColorGain");
				propNameList.AddPropertyName("GainLimit");
				propNameList.AddPropertyName("BacklightCompensation");
			}

			base.SetConfigToDestination(propNameList);
		}

		/// <summary>
		/// A static helper that overwrites three keys in the configuration it is given; it reads
		/// and changes no instance state.
		/// </summary>
		public static void UpdateDefaultConfiguration(Ion.Services.Media.Data.VideoSensorConfiguration vsConfiguration)
		{
			// Code 21 is 1/125 in the first table and 1/120 in the second, so the default differs
			// slightly by frame-rate family.
			vsConfiguration["ShutterSpeed"] = 21;
			vsConfiguration["GainLimit"] = 13;
			vsConfiguration["ImageStabilization"] = false;
		}

		/// <summary>
		/// Chooses a table by format name; the shutter codes themselves come from the dictionaries
		/// above.
		/// </summary>
		protected override Dictionary<string, int> GetShutterSpeedDic(string Format)
		{
			Dictionary<string, int> bestMatch = m_ShutterSpeed4kLut60;
			// The comparisons ignore case, so 1080P30 matches too. Any other name goes to the
			// second table, including 3840x2160p25 and null, because String.Compare returns
			// non-zero for null.
			if (String.Compare(Format, "720p30", true) == 0 || String.Compare(Format, "720p", true) == 0
					|| String.Compare(Format, "1080p30", true) == 0 || String.Compare(Format, "1080p", true) == 0
					|| String.Compare(Format, "3840x2160p29", true) == 0)
			{
				bestMatch = m_ShutterSpeed4kLut60;
			}
			else
			{
				bestMatch = m_ShutterSpeed4kLut50;
			}
			return bestMatch;
		}

		#endregion
	}
}

/*
 * Holds the static lookup tables and helpers shared by the EDID parsing code. Pairs of overloaded
 * methods turn small numeric fields taken from EDID bytes (input type, video level, display type,
 * aspect ratio, audio format) into display strings and back. Enums name short video descriptor
 * codes, descriptor block kinds, data block kinds and audio format codes. Two checksum helpers
 * compute and verify the byte that makes a 128-byte block sum to zero modulo 256. All the tables
 * are built once when the class is first used and are never modified afterwards.
 */
using System;
using System.Collections.Generic;

namespace Ion.Services.Media.Video.Edid
{
	/// <summary>
	/// All members are static, so the class is used only through its type name and never as an
	/// instance.
	/// </summary>
	class Constants
	{
		/// <summary>
		/// Names code 63, the last member in the consecutive run of the enum; the explicitly
		/// numbered members 94 and 95 come after it.
		/// </summary>
		public static SvdCodes LAST_SVD_CODE = SvdCodes._1080p120;
		public const string WINDOW_TITLE = "Edid Editor";

		public const string FILE_DIALOG_FILTER = "Edid files (*.edd)|*.edd|Binary Edid (*.dat)|*.dat";

		public const string VIDEO_IN_TYPE_ANALOG_STR = "Analog";
		public const string VIDEO_IN_TYPE_DIGITAL_STR = "Digital";
		/// <summary>
		/// The keys are the one-bit input type: 0 for analog, 1 for digital.
		/// </summary>
		private static Dictionary<uint, string> VIDEO_IN_DICT = new Dictionary<uint, string>()
																			{
																				{ 0, VIDEO_IN_TYPE_ANALOG_STR},
																				{ 1, VIDEO_IN_TYPE_DIGITAL_STR}
																			};

		public const string VIDEO_LEVEL_07_03_STR = "0.7, 0.3";
		public const string VIDEO_LEVEL_0714_0286_STR = "0.714, 0.286";
		public const string VIDEO_LEVEL_1_04_STR = "1, 0.4";
		public const string VIDEO_LEVEL_07_0_STR = "0.7, 0";
		/// <summary>
		/// The keys 0..3 are the two-bit VideoLevel that AnalogInputDef reads from bits 6..5 of its
		/// byte.
		/// </summary>
		private static Dictionary<uint, string> VIDEO_LEVEL_DICT = new Dictionary<uint, string>()
																					{
																						{ 0, VIDEO_LEVEL_07_03_STR},
																						{ 1, VIDEO_LEVEL_0714_0286_STR},
																						{ 2, VIDEO_LEVEL_1_04_STR},
																						{ 3, VIDEO_LEVEL_07_0_STR}
																					};

		public const string DISPLAY_TYPE_MONO_STR = "Monochrome";
		public const string DISPLAY_TYPE_RGB_STR = "RGB color";
		public const string DISPLAY_TYPE_NONRGB_STR = "non-RGB multicolor";
		public const string DISPLAY_TYPE_UNDEF_STR = "Undefined";
		/// <summary>
		/// The keys 0..3 cover every value of a two-bit field, so any value masked to two bits has
		/// an entry.
		/// </summary>
		private static Dictionary<uint, string> DISPLAY_TYPE_DICT = new Dictionary<uint, string>()
																					{
																						{ 0, DISPLAY_TYPE_MONO_STR},
																						{ 1, DISPLAY_TYPE_RGB_STR},
																						{ 2, DISPLAY_TYPE_NONRGB_STR},
																						{ 3, DISPLAY_TYPE_UNDEF_STR}
																					};

		public const string ASPECT_RATION_16_10_STR = "16:10";
		public const string ASPECT_RATION_4_3_STR = "4:3";
		public const string ASPECT_RATION_5_4_STR = "5:4";
		public const string ASPECT_RATION_16_9_STR = "16:9";

		/// <summary>
		/// The keys 0..3 are the two-bit AspectRation that StdTiming reads from bits 7..6 of its
		/// second byte.
		/// </summary>
		private static Dictionary<uint, string> ASPECT_RATION_DICT = new Dictionary<uint, string>()
																					{
																						{ 0, ASPECT_RATION_16_10_STR},
																						{ 1, ASPECT_RATION_4_3_STR},
																						{ 2, ASPECT_RATION_5_4_STR},
																						{ 3, ASPECT_RATION_16_9_STR}
																					};

		public const string AUDIO_FORMAT_UNUSED = "Unused";
		public const string AUDIO_FORMAT_LPCM_STR = "LPCM";
		public const string AUDIO_FORMAT_AC3_STR = "AC-3";
		public const string AUDIO_FORMAT_MPEG1_STR = "MPEG1";
		public const string AUDIO_FORMAT_MP3_STR = "MP3";
		public const string AUDIO_FORMAT_MPEG2_STR = "MPEG2";
		public const string AUDIO_FORMAT_AAC_STR = "AAC";
		public const string AUDIO_FORMAT_DTS_STR = "DTS";
		public const string AUDIO_FORMAT_ATRAC_STR = "ATRAC";
		public const string AUDIO_FORMAT_SACD_STR = "SACD";
		public const string AUDIO_FORMAT_DD_STR = "DD+";
		public const string AUDIO_FORMAT_DTSHD_STR = "DTS-HD";
		public const string AUDIO_FORMAT_MLP_STR = "MLP";
		public const string AUDIO_FORMAT_DTSAUDIO_STR = "DTS Audio";
		public const string AUDIO_FORMAT_WMAPRO_STR = "WMP Pro";

		/// <summary>
		/// The keys 0..14 match the numeric values of AudioFormatCode, so an enum value cast to
		/// uint can be looked up here.
		/// </summary>
		private static Dictionary<uint, string> AUDIO_FORMAT_DICT = new Dictionary<uint, string>()
																					{
																						{ 0, AUDIO_FORMAT_UNUSED},
																						{ 1, AUDIO_FORMAT_LPCM_STR},
																						{ 2, AUDIO_FORMAT_AC3_STR},
																						{ 3, AUDIO_FORMAT_MPEG1_STR},
																						{ 4, AUDIO_FORMAT_MP3_STR},
																						{ 5, AUDIO_FORMAT_MPEG2_STR},
																						{ 6, AUDIO_FORMAT_AAC_STR},
																						{ 7, AUDIO_FORMAT_DTS_STR},
																						{ 8, AUDIO_FORMAT_ATRAC_STR},
																						{ 9, AUDIO_FORMAT_SACD_STR},
																						{ 10, AUDIO_FORMAT_DD_STR},
																						{ 11, AUDIO_FORMAT_DTSHD_STR},
																						{ 12, AUDIO_FORMAT_MLP_STR},
																						{ 13, AUDIO_FORMAT_DTSAUDIO_STR},
																						{ 14, AUDIO_FORMAT_WMAPRO_STR}
																					};

		/// <summary>
		/// Uses the indexer, so a value without an entry throws KeyNotFoundException instead of
		/// returning a default string; every GetXxx(uint) overload below has this behavior.
		/// </summary>
		private static string GetDictValue(Dictionary<uint, string> Dict, uint Value)
		{
			return Dict[Value];
		}
		/// <summary>
		/// Reverse lookup from display text to numeric key. It returns false and sets value to 0
		/// when the text is not in the table; otherwise it returns the first key found whose string
		/// matches.
		/// </summary>
		private static bool GetDictKey(Dictionary<uint, string> Dict, string text, out uint value)
		{
			bool status = Dict.ContainsValue(text);
			value = 0;
			if (status)
			{
				// The scan is linear, which is cheap here because the largest table has 15
				// entries; each string appears only once, so the match is unique.
				foreach (uint val in Dict.Keys)
				{
					if (string.Compare(Dict[val], text) == 0)
					{
						value = val;
						break;
					}
				}
			}
			return status;
		}
		public static string GetVideoInputType(uint value)
		{
			return GetDictValue(VIDEO_IN_DICT, value);
		}
		public static bool GetVideoInputType(string text, out uint value)
		{
			return GetDictKey(VIDEO_IN_DICT, text, out value);
		}

		public static string GetVideoLevel(uint value)
		{
			return GetDictValue(VIDEO_LEVEL_DICT, value);
		}
		public static bool GetVideoLevel(string text, out uint value)
		{
			return GetDictKey(VIDEO_LEVEL_DICT, text, out value);
		}

		public static string GetDisplayType(uint value)
		{
			return GetDictValue(DISPLAY_TYPE_DICT, value);
		}
		public static bool GetDisplayType(string text, out uint value)
		{
			return GetDictKey(DISPLAY_TYPE_DICT, text, out value);
		}

		public static string GetAspectRation(uint value)
		{
			return GetDictValue(ASPECT_RATION_DICT, value);
		}
		public static bool GetAspectRation(string text, out uint value)
		{
			return GetDictKey(ASPECT_RATION_DICT, text, out value);
		}

		public static string GetAudioFormat(uint value)
		{
			return GetDictValue(AUDIO_FORMAT_DICT, value);
		}
		public static bool GetAudioFormat(string text, out uint value)
		{
			return GetDictKey(AUDIO_FORMAT_DICT, text, out value);
		}

		/// <summary>
		/// Members after NotUsed take consecutive values, so each member's value equals its code,
		/// as the trailing comments show: DMT0659 is 1 and _1080p120 is 63. Inserting or removing a
		/// member inside the run shifts the value of every member after it.
		/// </summary>
		public enum SvdCodes : int
		{
			NotUsed = 0,
			DMT0659,//	:Code=1	4:3	640x480p @ 59.94/60Hz
			_480p, //	:Code=2	4:3	720x480p @ 59.94/60Hz
			_480pH, //	:Code=3	16:9	720x480p @ 59.94/60Hz
			_720p, //	:Code=4	16:9	1280x720p @ 59.94/60Hz
			_1080i, //	:Code=5	16:9	1920x1080i @ 59.94/60Hz
			_480i, //	:Code=6	4:3	(1440)x480i @ 59.94/60Hz
			_480iH, //	:Code=7	16:9	(1440)x480i @ 59.94/60Hz
			_240p, //	:Code=8	4:3	(1440)x240p @ 59.94/60Hz
			_240pH, //	:Code=9	16:9	(1440)x240p @ 59.94/60Hz
			_480i4x, //	:Code=10	4:3	(2880)x480i @ 59.94/60Hz
			_480i4xH, //	:Code=11	16:9	(2880)x480i @ 59.94/60Hz
			_240p4x, //	:Code=12	4:3	(2880)x240p @ 59.94/60Hz
			_240p4xH, //	:Code=13	16:9	(2880)x240p @ 59.94/60Hz
			_480p2x, //	:Code=14	4:3	1440x480p @ 59.94/60Hz
			_480p2xH, //	:Code=15	16:9	1440x480p @ 59.94/60Hz
			_1080p, //	:Code=16	16:9	1920x1080p @ 59.94/60Hz
			_576p, //	:Code=17	4:3	720x576p @ 50Hz
			_576pH, //	:Code=18	16:9	720x576p @ 50Hz
			_720p50, //	:Code=19	16:9	1280x720p @ 50Hz
			_1080i25_1, //	:Code=20	16:9	1920x1080i @ 50Hz
			_576i, //	:Code=21	4:3	(1440)x576i @ 50Hz
			_576iH, //	:Code=22	16:9	(1440)x576i @ 50Hz
			_288p, //	:Code=23	4:3	(1440)x288p @ 50Hz
			_288pH, //	:Code=24	16:9	(1440)x288p @ 50Hz
			_576i4x, //	:Code=25	4:3	(2880)x576i @ 50Hz
			_576i4xH, //	:Code=26	16:9	(2880)x576i @ 50Hz
			_288p4x, //	:Code=27	4:3	(2880)x288p @ 50Hz
			_288p4xH, //	:Code=28	16:9	(2880)x288p @ 50Hz
			_576p2x, //	:Code=29	4:3	1440x576p @ 50Hz
			_576p2xH, //	:Code=30	16:9	1440x576p @ 50Hz
			_1080p50, //	:Code=31	16:9	1920x1080p @ 50Hz
			_1080p24, //	:Code=32	16:9	1920x1080p @ 23.98/24Hz
			_1080p25, //	:Code=33	16:9	1920x1080p @ 25Hz
			_1080p30, //	:Code=34	16:9	1920x1080p @ 29.97/30Hz
			_480p4x, //	:Code=35	4:3	(2880)x480p @ 59.94/60Hz
			_480p4xH, //	:Code=36	16:9	(2880)x480p @ 59.94/60Hz
			_576p4x, //	:Code=37	4:3	(2880)x576p @ 50Hz
			_576p4xH, //	:Code=38	16:9	(2880)x576p @ 50Hz
			_1080i25_2, //	:Code=39	16:9	1920x1080i @ 50Hz
			_1080i50, //	:Code=40	16:9	1920x1080i @ 100Hz
			_720p100, //	:Code=41	16:9	1280x720p @ 100Hz
			_576p100, //	:Code=42	4:3	720x576p @ 100Hz
			_576p100H,  //	:Code=43	16:9	720x576p @ 100Hz
			_576i50, //	:Code=44	4:3	(1440)x576i @ 100Hz
			_576i50H, //	:Code=45	16:9	(1440)x576i @ 100Hz
			_1080i60, //	:Code=46	16:9	1920x1080i @ 119.88/120Hz
			_720p120, //	:Code=47	16:9	1280x720p @ 119.88/120Hz
			_480p119, //	:Code=48	4:3	720x480p @ 119.88/120Hz
			_480p119H, //	:Code=49	16:9	720x480p @ 119.88/120Hz
			_480i59, //	:Code=50	4:3	(1440)x480i @ 119.88/120Hz
			_480i59H, //	:Code=51	16:9	(1440)x480i @ 119.88/120Hz
			_576p200, //	:Code=52	4:3	720x576p @ 200Hz
			_576p200H, //	:Code=53	16:9	720x576p @ 200Hz
			_576i100, //	:Code=54	4:3	(1440)x576i @ 200Hz
			_576i100H, //	:Code=55	16:9	(1440)x576i @ 200Hz
			_480p239, //	:Code=56	4:3	720x480p @ 239.76/240Hz
			_480p239H, //	:Code=57	16:9	720x480p @ 239.76/240Hz
			_480i119, //	:Code=58	4:3	(1440)x480i @ 239.76/240Hz
			_480i119H,  //	:Code=59	16:9	(1440)x480i @ 239.76/240Hz
			_720p24, //	:Code=60	16:9	1280x720p @ 23.98/24Hz
			_720p25, //	:Code=61	16:9	1280x720p @ 25Hz
			_720p30, //	:Code=62	16:9	1280x720p @ 29.97/30Hz
			_1080p120,  //	:Code=63	16:9	1920x1080p @ 119.88/120Hz
			/// <summary>
			/// An explicit value is needed here because the codes jump from 63 to 94; _2160p30 then
			/// follows as 95.
			/// </summary>
			_2160p25 = 94, //:Code=94   16:9 3840x2160p@25 Hz (0x5E)
			_2160p30 = 95, //:Code=95   16:9 3840x2160p@29.97/30 Hz (0x5F)
		};
		/// <summary>
		/// Gives each code a fixed-width text of aspect ratio, resolution and refresh rate, padded
		/// with spaces so that the columns line up in a list. NotUsed maps to an empty string. A
		/// code with no entry here throws when it is used as an indexer key.
		/// </summary>
		public static readonly Dictionary<SvdCodes, string> SVD_STR_FORMAT_DICT = new Dictionary<SvdCodes, string>()
		{
			{SvdCodes.NotUsed, ""},
			{SvdCodes.DMT0659,			    " 4:3     640x480p @ 59.94/60Hz"},
			{SvdCodes._480p,			    " 4:3     720x480p @ 59.94/60Hz"},
			{SvdCodes._480pH,			    "16:9     720x480p @ 59.94/60Hz"},
			{SvdCodes._720p,			    "16:9    1280x720p @ 59.94/60Hz"},
			{SvdCodes._1080i,			    "16:9   1920x1080i @ 59.94/60Hz"},
			{SvdCodes._480i,			    " 4:3  (1440)x480i @ 59.94/60Hz"},
			{SvdCodes._480iH,			    "16:9  (1440)x480i @ 59.94/60Hz"},
			{SvdCodes._240p,			    " 4:3  (1440)x240p @ 59.94/60Hz"},
			{SvdCodes._240pH,			    "16:9  (1440)x240p @ 59.94/60Hz"},
			{SvdCodes._480i4x,			    " 4:3  (2880)x480i @ 59.94/60Hz"},
			{SvdCodes._480i4xH,			    "16:9  (2880)x480i @ 59.94/60Hz"},
			{SvdCodes._240p4x,			    " 4:3  (2880)x240p @ 59.94/60Hz"},
			{SvdCodes._240p4xH,			    "16:9  (2880)x240p @ 59.94/60Hz"},
			{SvdCodes._480p2x,			    " 4:3    1440x480p @ 59.94/60Hz"},
			{SvdCodes._480p2xH,			    "16:9    1440x480p @ 59.94/60Hz"},
			{SvdCodes._1080p,			    "16:9   1920x1080p @ 59.94/60Hz"},
			{SvdCodes._576p,			    " 4:3     720x576p @ 50Hz"},
			{SvdCodes._576pH,			    "16:9     720x576p @ 50Hz"},
			{SvdCodes._720p50,			    "16:9    1280x720p @ 50Hz"},
			{SvdCodes._1080i25_1,			    "16:9   1920x1080i @ 50Hz"},
			{SvdCodes._576i,			    " 4:3  (1440)x576i @ 50Hz"},
			{SvdCodes._576iH,			    "16:9  (1440)x576i @ 50Hz"},
			{SvdCodes._288p,			    " 4:3  (1440)x288p @ 50Hz"},
			{SvdCodes._288pH,			    "16:9  (1440)x288p @ 50Hz"},
			{SvdCodes._576i4x,			    " 4:3  (2880)x576i @ 50Hz"},
			{SvdCodes._576i4xH,			    "16:9  (2880)x576i @ 50Hz"},
			{SvdCodes._288p4x,			    " 4:3  (2880)x288p @ 50Hz"},
			{SvdCodes._288p4xH,			    "16:9  (2880)x288p @ 50Hz"},
			{SvdCodes._576p2x,			    " 4:3    1440x576p @ 50Hz"},
			{SvdCodes._576p2xH,			    "16:9    1440x576p @ 50Hz"},
			{SvdCodes._1080p50,			    "16:9   1920x1080p @ 50Hz"},
			{SvdCodes._1080p24,			    "16:9   1920x1080p @ 23.98/24Hz"},
			{SvdCodes._1080p25,			    "16:9   1920x1080p @ 25Hz"},
			{SvdCodes._1080p30,			    "16:9   1920x1080p @ 29.97/30Hz"},
			{SvdCodes._480p4x,			    " 4:3  (2880)x480p @ 59.94/60Hz"},
			{SvdCodes._480p4xH,			    "16:9  (2880)x480p @ 59.94/60Hz"},
			{SvdCodes._576p4x,			    " 4:3  (2880)x576p @ 50Hz"},
			{SvdCodes._576p4xH,			    "16:9  (2880)x576p @ 50Hz"},
			{SvdCodes._1080i25_2,			    "16:9   1920x1080i @ 50Hz"},
			{SvdCodes._1080i50,			    "16:9   1920x1080i @ 100Hz"},
			{SvdCodes._720p100,			    "16:9    1280x720p @ 100Hz"},
			{SvdCodes._576p100,			    " 4:3     720x576p @ 100Hz"},
			{SvdCodes._576p100H,			    "16:9     720x576p @ 100Hz"},
			{SvdCodes._576i50,			    " 4:3  (1440)x576i @ 100Hz"},
			{SvdCodes._576i50H,			    "16:9  (1440)x576i @ 100Hz"},
			{SvdCodes._1080i60,			    "16:9   1920x1080i @ 119.88/120Hz"},
			{SvdCodes._720p120,			    "16:9    1280x720p @ 119.88/120Hz"},
			{SvdCodes._480p119,			    " 4:3     720x480p @ 119.88/120Hz"},
			{SvdCodes._480p119H,			    "16:9     720x480p @ 119.88/120Hz"},
			{SvdCodes._480i59,			    " 4:3  (1440)x480i @ 119.88/120Hz"},
			{SvdCodes._480i59H,			    "16:9  (1440)x480i @ 119.88/120Hz"},
			{SvdCodes._576p200,			    " 4:3     720x576p @ 200Hz"},
			{SvdCodes._576p200H,			    "16:9     720x576p @ 200Hz"},
			{SvdCodes._576i100,			    " 4:3  (1440)x576i @ 200Hz"},
			{SvdCodes._576i100H,			    "16:9  (1440)x576i @ 200Hz"},
			{SvdCodes._480p239,			    " 4:3     720x480p @ 239.76/240Hz"},
			{SvdCodes._480p239H,			    "16:9     720x480p @ 239.76/240Hz"},
			{SvdCodes._480i119,			    " 4:3  (1440)x480i @ 239.76/240Hz"},
			{SvdCodes._480i119H,		"16:9  (1440)x480i @ 239.76/240Hz"},
			{SvdCodes._720p24,		    "16:9    1280x720p @ 23.98/24Hz"},
			{SvdCodes._720p25,		    "16:9    1280x720p @ 25Hz"},
			{SvdCodes._720p30,		    "16:9    1280x720p @ 29.97/30Hz"},
			{SvdCodes._1080p120,		    "16:9   1920x1080p @ 119.88/120Hz"},
			{SvdCodes._2160p25,		    "16:9   3840x2160p @ 25 Hz"},
			{SvdCodes._2160p30,		    "16:9   3840x2160p @ 29.97/30 Hz\t"}
		};

		/// <summary>
		/// Kinds of 18-byte descriptor blocks. DescriptorBlockString writes MonSerial, String and
		/// MonitorName with tags 0xFF, 0xFE and 0xFC, and DescriptorBlockMonitorRangeLimit uses
		/// MonRangeLimits with tag 0xFD.
		/// </summary>
		public enum DescriptionBlockType : int
		{
			TimingInfo = 0,
			MonSerial = 1,
			String = 2,
			MonRangeLimits = 3,
			MonitorName = 4,
			ColorPoint = 5,
			StdTiming = 6,
			Undef = 7,
			MfgDef = 8
		}

		public enum DataBlockType : int
		{
			Audio = 0,
			Video = 1,
			VendorSpecific = 2,
			Speaker = 3,
		}

		/// <summary>
		/// The numeric values match the keys of AUDIO_FORMAT_DICT, so the same number serves as the
		/// enum value and as the table key.
		/// </summary>
		public enum AudioFormatCode : int
		{
			NotUsed = 0,
			LPCM = 1,
			AC_3 = 2,
			MPEG1 = 3,
			MP3 = 4,
			MPEG2 = 5,
			AAC = 6,
			DTS = 7,
			ATRAC = 8,
			SACD = 9,
			DD_PLUS = 10,
			DTS_HD = 11,
			MLP = 12,
			DST_AUDIO = 13,
			WMP = 14
		}

		/// <summary>
		/// Enum.Parse accepts a member name such as "_720p" and also a numeric string; an unknown
		/// name or an empty string throws ArgumentException.
		/// </summary>
		public static SvdCodes ParseSvcCode(string str)
		{
			return (SvdCodes)Enum.Parse(typeof(SvdCodes), str);
		}

		/// <summary>
		/// Sums the 128 bytes starting at offset, so data must hold at least offset + 128 bytes.
		/// The block is valid only when the low byte of the sum is 0, which is the case after the
		/// last byte has been set by CalculateChecksum.
		/// </summary>
		public static bool ValidateChecksum(byte[] data, int offset)
		{
			bool status = true;
			uint checksum = 0;
			for (int i = 0; i < 128; i++)
			{
				checksum += data[offset + i];
			}
			// Only the low eight bits count; a uint cannot overflow here because 128 × 255 =
			// 32640.
			if ((checksum & 0xFF) != 0)
				status = false;

			return status;
		}

		/// <summary>
		/// Sums the bytes in [start, stop) and returns the byte that brings that sum to a multiple
		/// of 256. For example, a sum of 0x1234 has low byte 0x34 (52), so the result is 256 − 52 =
		/// 204 (0xCC), and 0x34 + 0xCC = 0x100.
		/// </summary>
		public static byte CalculateChecksum(byte[] data, int start, int stop)
		{
			uint checksum = 0;
			for (int i = start; i < stop; i++)
			{

				checksum += data[i];
			}
			// When the low byte of the sum is already 0, 256 − 0 = 256 is cast to byte and becomes
			// 0, which still keeps the total a multiple of 256.
			return (byte)(256 - (checksum & 0xFF));
		}
	}
}

/*
 * VideoPtz takes a VideoPtzBase and an ISerialPortManager and publishes its settings as component
 * attributes through the Property attribute. Each attribute carries a "#." attribute name, read
 * and write access levels, the media HTTP service and VideoInputManagerService. Several numeric or
 * enum attributes name a companion string property in PossibleValues, with IsPossibleValuesDynamic
 * set. As the code stands, every getter returns a fixed value (null, 0, true or the enum default),
 * every setter and void method ignores its arguments, and the constructor keeps neither argument.
 * So reads never reflect earlier writes, and no call order changes any result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;

namespace Ion.Services.Media.Video
{
	/// <summary>
	/// Class with internal property handling of IVideoPtz interfaces.
	/// </summary>
	internal class VideoPtz : DataObject, IVideoPtz, ICommonVideoPtz, ITemporaryText
	{
		/// <summary>
		/// The body is empty, so neither videoPtzBase nor SerialPortManager is stored, and later
		/// members cannot reach them.
		/// </summary>
		public VideoPtz(VideoPtzBase videoPtzBase, ISerialPortManager SerialPortManager)
		{
		}

		/// <summary>
		/// Returns null rather than the videoPtzBase given to the constructor, so callers must
		/// handle a null Base.
		/// </summary>
		public IVideoPtzBase Base { get { return null; } }


		public int VideoInputUniqueId { get { return 0; } }

		public String InstanceName { get { return null; } }

		public string FullName { get { return null; } }

		//********************* VideoPtzComponent Inner Object Members*******************

		[Property(ComponentAttributeName = "#.enabled",
			ReadAccess = AccessLevel.Operate, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public override bool Enabled { get { return true; } set { } }

		/// <summary>
		/// PossibleValues names PanSpeedValues by string. The setter discards its value, so reading
		/// after setting, for example, 50 still gives 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.maxpanspeed", PossibleValues = "PanSpeedValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int MaxPanSpeed { get { return 0; } set { } }

		/// <summary>
		/// Source named by the MaxPanSpeed attribute for its allowed values; it returns null.
		/// </summary>
		public string PanSpeedValues { get { return null; } }

		/// <summary>
		/// Same pattern as MaxPanSpeed, with TiltSpeedValues as its PossibleValues source; it reads
		/// 0 whatever was set.
		/// </summary>
		[Property(ComponentAttributeName = "#.maxtiltspeed", PossibleValues = "TiltSpeedValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int MaxTiltSpeed { get { return 0; } set { } }

		/// <summary>
		/// Named by the MaxTiltSpeed attribute; it returns null.
		/// </summary>
		public string TiltSpeedValues { get { return null; } }

		/// <summary>
		/// Reads true regardless of any value assigned.
		/// </summary>
		[Property(ComponentAttributeName = "#.overridespeed",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public bool OverrideDefaultSpeed { get { return true; } set { } }

		/// <summary>
		/// The 0 to 100 range is declared only on the attribute. The setter does no check of its
		/// own, and the getter returns 0, the lower bound.
		/// </summary>
		[Property(ComponentAttributeName = "#.autopatrolspeed", MinValue = 0, MaxValue = 100,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int AutoPatrolSpeed { get { return 0; } set { } }

		/// <summary>
		/// Allowed values are named as MaxZoomSpeedValues; the getter returns 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.maxzoomspeed", PossibleValues = "MaxZoomSpeedValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int MaxZoomSpeed { get { return 0; } set { } }

		/// <summary>
		/// Named by the MaxZoomSpeed attribute; it returns null.
		/// </summary>
		public string MaxZoomSpeedValues { get { return null; } }

		/// <summary>
		/// Allowed values are named as MaxFocusSpeedValues; the getter returns 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.maxfocusspeed", PossibleValues = "MaxFocusSpeedValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int MaxFocusSpeed { get { return 0; } set { } }

		/// <summary>
		/// Named by the MaxFocusSpeed attribute; it returns null.
		/// </summary>
		public string MaxFocusSpeedValues { get { return null; } }


		/// <summary>
		/// The getter returns default(PtzProtocol), the enum's zero value, whatever was assigned.
		/// </summary>
		[Property(ComponentAttributeName = "#.controlprotocol", PossibleValues = "ControlProtocolValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public PtzProtocol ControlProtocol { get { return default(PtzProtocol); } set { } }

		/// <summary>
		/// Shared PossibleValues source for both ControlProtocol and InternalControlProtocol; it
		/// returns null.
		/// </summary>
		public string ControlProtocolValues { get { return null; } }


		/// <summary>
		/// Read-only and marked IsPublic = false. It reuses ControlProtocolValues for its allowed
		/// values and returns the same default(PtzProtocol) as ControlProtocol.
		/// </summary>
		[Property(ComponentAttributeName = "#.internalcontrolprotocol", PossibleValues = "ControlProtocolValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsPublic = false)]
		public PtzProtocol InternalControlProtocol { get { return default(PtzProtocol); } }

		/// <summary>
		/// Returns null, and unlike VideoInputUniqueId it carries no Property attribute.
		/// </summary>
		public string VideoInputId { get { return null; } }

		/// <summary>
		/// Limited to 32 characters by MaxSize, with allowed values named as SerialPortValues. The
		/// getter returns null.
		/// </summary>
		[Property(ComponentAttributeName = "#.serialportid", PossibleValues = "SerialPortValues", IsPossibleValuesDynamic = true,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
		public string SerialPortId { get { return null; } set { } }

		/// <summary>
		/// Named by the SerialPortId attribute; it returns null rather than listing ports.
		/// </summary>
		public string SerialPortValues { get { return null; } }


		/// <summary>
		/// The declared range 0 to 32 is inclusive, giving 33 possible values; the getter returns
		/// 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.ptzid", MinValue = 0, MaxValue = 32,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int PtzId { get { return 0; } set { } }

		/// <summary>
		/// Same 0 to 32 declared range as PtzId; it reads 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.ptzsubid", MinValue = 0, MaxValue = 32,
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int PtzSubId { get { return 0; } set { } }

		/// <summary>
		/// MaxSize limits the value to 32 characters; the getter returns null.
		/// </summary>
		[Property(ComponentAttributeName = "#.defaultpreset",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
		public string DefaultPreset { get { return null; } set { } }

		/// <summary>
		/// Returns true unconditionally.
		/// </summary>
		public bool EFlipSupported { get { return true; } }

		/// <summary>
		/// Returns true unconditionally.
		/// </summary>
		public bool ReverseSupported { get { return true; } }

		/// <summary>
		/// IsAttributeActiveProperty names the private method IsBuiltInActive by string, so
		/// renaming that method breaks the link.
		/// </summary>
		[Property(ComponentAttributeName = "#.builtin",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = "IsBuiltInActive")]
		public bool BuiltIn { get { return true; } set { } }
		/// <summary>
		/// Returns true regardless of state; referenced only by name from the BuiltIn attribute.
		/// </summary>
		bool IsBuiltInActive() { return true; }

		/// <summary>
		/// Tour1 through Tour8 each hold up to 1024 characters, and each getter returns null.
		/// ValidatePresetTour and ParsePresetTour take such a tour string.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour1",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour1 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour2",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour2 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour3",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour3 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour4",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour4 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour5",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour5 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour6",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour6 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour7",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour7 { get { return null; } set { } }

		/// <summary>
		/// Same rules as Tour1: MaxSize 1024, and it reads null.
		/// </summary>
		[Property(ComponentAttributeName = "#.tour8",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 1024)]
		public string Tour8 { get { return null; } set { } }

		/// <summary>
		/// IsAttributeActiveProperty links to IsBypassPresetCreationActive by name. The getter
		/// returns true.
		/// </summary>
		[Property(ComponentAttributeName = "#.bypasspresetcreation",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, IsAttributeActiveProperty = "IsBypassPresetCreationActive")]
		public bool BypassPresetCreation { get { return true; } set { } }
		/// <summary>
		/// Returns true unconditionally.
		/// </summary>
		bool IsBypassPresetCreationActive() { return true; }


		/// <summary>
		/// Readable at Operate level and declares no WriteAccess, unlike the Administer-only
		/// attributes above. It reads true.
		/// </summary>
		[Property(ComponentAttributeName = "#.overridemaxnumberofprogpresets", IsPublic = true,
			ReadAccess = AccessLevel.Operate,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public bool OverrideMaximumNumberOfProgrammablePresets { get { return true; } set { } }

		/// <summary>
		/// Read-only and reads 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true,
			ReadAccess = AccessLevel.Operate,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int HighestProgrammablePresetId { get { return 0; } }

		/// <summary>
		/// Its attribute name differs from the flag above only by the extra "d" in "overrided", so
		/// the two must not be merged. Allowed values are named as
		/// MaximumNumberOfProgrammablePresetsValueRange.
		/// </summary>
		[Property(ComponentAttributeName = "#.overridedmaxnumberofprogpresets", IsPublic = true,
			ReadAccess = AccessLevel.Operate, PossibleValues = "MaximumNumberOfProgrammablePresetsValueRange",
			IsPossibleValuesDynamic = true,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int OverridedMaximumNumberOfProgrammablePresets { get { return 0; } set { } }
		/// <summary>
		/// Private, but still named as a PossibleValues source by string; it returns null.
		/// </summary>
		private string MaximumNumberOfProgrammablePresetsValueRange { get { return null; } }


		/// <summary>
		/// Reads true whatever was set.
		/// </summary>
		[Property(ComponentAttributeName = "#.enableproportionalspeed",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public bool EnableProportionalSpeed { get { return true; } set { } }

		/// <summary>
		/// Declared as a percentage from 0 to 100; the getter returns 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.proportionalspeedratio", MinValue = 0,
			MaxValue = 100, MeasuringUnit = "%",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int ProportionalSpeedRatio { get { return 0; } set { } }

		/// <summary>
		/// Percentage from 0 to 100 on the attribute; it reads 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.minpanspeed", MinValue = 0,
			MaxValue = 100, MeasuringUnit = "%",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int MinPanSpeed { get { return 0; } set { } }

		/// <summary>
		/// Percentage from 0 to 100 on the attribute; it reads 0.
		/// </summary>
		[Property(ComponentAttributeName = "#.mintiltspeed", MinValue = 0,
			MaxValue = 100, MeasuringUnit = "%",
			ReadAccess = AccessLevel.Administer, WriteAccess = AccessLevel.Administer,
			HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
		public int MinTiltSpeed { get { return 0; } set { } }

		//********************* VideoPtzComponent Inner Object Members*******************

		//*********************** VideoPtzBase Methods ***************************

		public ICommonVideoSensor GetVideoSensor() { return null; }

		/// <summary>
		/// Returns true without querying anything.
		/// </summary>
		public bool HighSpeedPositionQuery() { return true; }

		/// <summary>
		/// Both Pan and Tilt are ignored.
		/// </summary>
		public void SetPtzPosition(int Pan, int Tilt) { }
		
		/// <summary>
		/// Pan is ignored, so a later GetNorth does not see it.
		/// </summary>
		public void SetNorth(int Pan) { }
		
		/// <summary>
		/// Returns 0 even right after SetNorth(90).
		/// </summary>
		public int GetNorth() { return 0; }

		/// <summary>
		/// Returns null for any i, including out-of-range values, so callers must check for null
		/// before iterating.
		/// </summary>
		public List<KeyValuePair<int, int>> GetTour(int i) { return null; }

		//*********************** VideoPtzBase Methods ***************************

		//*********************** ITemporaryText methods ************************
		public override string ToString() { return null; }
		//*********************** ITemporaryText methods ************************


		public bool PositionRequired { get { return true; } }

		/// <summary>
		/// Empty body; it has no effect.
		/// </summary>
		public void MoveStart() { }

		/// <summary>
		/// Empty body; pairing it with MoveStart has no observable effect.
		/// </summary>
		public void MoveStop() { }

		/// <summary>
		/// Both overloads have empty bodies, so forceRefresh makes no difference.
		/// </summary>
		void RefreshPtzAttributeInfo() { }
		void RefreshPtzAttributeInfo(bool forceRefresh) { }

		/// <summary>
		/// Returns true for any input, including null or empty strings.
		/// </summary>
		bool ValidatePresetTour(string TourStr) { return true; }
		/// <summary>
		/// Returns null rather than a list of integer pairs, even for input that ValidatePresetTour
		/// accepts.
		/// </summary>
		List<KeyValuePair<int, int>> ParsePresetTour(string TourStr) { return null; }
		/// <summary>
		/// TourId and Presets are ignored, so Tour1 through Tour8 and GetTour are unaffected.
		/// </summary>
		void UpdateTour(int TourId, List<KeyValuePair<int, int>> Presets) { }
	}
}

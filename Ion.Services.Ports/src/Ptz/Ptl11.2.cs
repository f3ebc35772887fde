/*
 * Ptl11 acts as a pan/tilt/zoom control driver by deriving from BasePtzControlDriver and
 * implementing IPtzControlDriver. Each of its members answers with a fixed value instead of one
 * computed from its inputs. Command builders return the default of their buffer type, private
 * argument handlers return null, capability flags return true, and every numeric limit, speed or
 * id reads as zero. Setters, Initialize, the event accessors and the Process and Parse routines
 * accept their input but the class declares no fields to update. As a result, calls may come in
 * any order and repeated calls give identical results.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Ion.Framework;
using Ion.Services.Ports.Common;


namespace Ion.Services.Ports.Ptz
{
	public class Ptl11 : BasePtzControlDriver, IPtzControlDriver
	{
		/// <summary>
		/// Every instance reports the default message type, DateTime.MinValue as its time stamp and
		/// a null Value. Value is virtual so that a subclass can supply a payload.
		/// </summary>
		private class Ptl11ControlerMessage : IPtzControlDriverMessage
		{
			public IPtzControlDriverMessageType MessageType => default;

			public DateTime TimeStamp => default;

			public virtual object Value => null;
		}

		/// <summary>
		/// This subclass overrides Value only to return null again, so it behaves exactly like its
		/// base message.
		/// </summary>
		private class Ptl11ControlerDranetiaDTiltMessage : Ptl11ControlerMessage
		{
			public override object Value => null;
		}

		/// <summary>
		/// Both accessors discard the handler. Subscribing stores nothing, removing a handler that
		/// was never stored raises no error, and no message list is ever delivered through this
		/// event.
		/// </summary>
		public event Action<List<IPtzControlDriverMessage>>? OnNewVirtualMessages
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// The feature and move-option properties return the zero value of each type, whichever
		/// member that type maps to zero.
		/// </summary>
		public override PtzFeatures SupportedPtzFeatures => default;

		public override PtzMoveOptions SupportedPtzMoveOptions => default;

		public override ImagingFeatures SupportedImagingFeatures => default;

		public override ImagingMoveOptions SupportedImagingMoveOptions => default;

		/// <summary>
		/// Both ids are ignored, and PtzId and PtzSubId keep returning 0 afterwards. For example,
		/// Initialize(3, 1) still leaves PtzId at 0.
		/// </summary>
		public void Initialize(int ptzId, int ptzSubId)
		{
		}

		/// <summary>
		/// This is a write-only override whose setter drops the value.
		/// </summary>
		public override int LogLevel { set { } }

		public PtzProtocol Protocol => default;

		public int PtzId => default;

		public int PtzSubId => default;

		/// <summary>
		/// Addon returns null rather than an empty string, so callers must check it before use.
		/// </summary>
		public string? Addon => null;

		/// <summary>
		/// Every published property below carries the same attribute settings apart from
		/// ComponentAttributeName.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int HighestProgrammablePresetId => default;

		[PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaximumNumberOfPresets => default;

		[PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaximumNumberOfPresetTours => default;

		/// <summary>
		/// The setter discards its value, so after MaxPanSpeed = 64 the getter still returns 0.
		/// MaxTiltSpeed behaves the same way.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxPanSpeed
		{
			get
			{
				return default;
			}
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxTiltSpeed
		{
			get
			{
				return default;
			}
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxZoomSpeed => default;

		[PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxFocusSpeed => default;

		[PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int LowerPresetId => default;

		[PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int HigherPresetId => default;

		/// <summary>
		/// These capability flags are constant true, regardless of what the matching command
		/// builders return.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool HomePositionSupported => true;

		[PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool EFlipSupported => true;

		[PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool ReverseSupported => true;

		[PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool AuxiliarySupported => true;

		[PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaximumNumberOfAuxiliary => default;

		/// <summary>
		/// This flag is virtual, as is QueryPosition, so a subclass can override the flag and the
		/// query together.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public virtual bool SupportsPositionQuerying => true;

		/// <summary>
		/// Returns the default of IPtzCommandBuffer, as do the other single-buffer builders below,
		/// so a caller that sends the result must handle that value.
		/// </summary>
		public IPtzCommandBuffer SetHomePosition()
		{
			return default;
		}

		public IPtzCommandBuffer MoveToHomePosition()
		{
			return default;
		}

		/// <summary>
		/// Both Move overloads ignore every direction and speed argument. The longer overload adds
		/// focus and iris arguments but returns the same default list.
		/// </summary>
		public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
		{
			return default;
		}

		public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
		{
			return default;
		}

		public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
		{
			return default;
		}

		public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
		{
			return default;
		}

		public IPtzCommandBuffer ZoomQueryResponse(int position)
		{
			return default;
		}

		public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
		{
			return default;
		}

		/// <summary>
		/// Both ref arguments are left untouched. Passing 1 and 99 gives back 1 and 99, not
		/// LowerPresetId and HigherPresetId, which are both 0.
		/// </summary>
		public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
		{
		}

		public IPtzCommandBuffer GotoPreset(int presetId)
		{
			return default;
		}

		public IPtzCommandBuffer SetPreset(int presetId)
		{
			return default;
		}

		public IPtzCommandBuffer ClearPreset(int presetId)
		{
			return default;
		}

		public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
		{
			return default;
		}

		/// <summary>
		/// The command string is neither read nor validated, so null or empty input gives the same
		/// result as any other string.
		/// </summary>
		public IPtzCommandBuffer RawCommand(string command)
		{
			return default;
		}

		public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
		{
			return default;
		}

		public PtzCommandBufferList TriggerAutoFocus()
		{
			return default;
		}

		public PtzCommandBufferList AutoFocus()
		{
			return default;
		}

		public PtzCommandBufferList AutoIris()
		{
			return default;
		}

		public PtzCommandBufferList AutoFocusOff()
		{
			return default;
		}

		public PtzCommandBufferList AutoIrisOff()
		{
			return default;
		}

		public IPtzCommandBuffer GetStatus()
		{
			return default;
		}

		public IPtzCommandBuffer QuerySensorPosition()
		{
			return default;
		}

		public virtual PtzCommandBufferList QueryPosition()
		{
			return default;
		}

		/// <summary>
		/// Neither data nor dataLen is read. decodedMessages is set to null rather than an empty
		/// list, so a caller that iterates it must check for null first.
		/// </summary>
		public virtual void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage>? decodedMessages)
		{
			decodedMessages = null;
		}

		public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
		{
			return default;
		}

		public virtual PtzCommandBufferList QueryVersion()
		{
			return default;
		}

		/// <summary>
		/// The bootstrap, initialization and post-initialization overrides all return the default
		/// buffer, so calling them in any order gives the same results.
		/// </summary>
		public override IPtzCommandBuffer BootstrapMessage()
		{
			return default;
		}

		public override IPtzCommandBuffer PostInitilizationMessage()
		{
			return default;
		}

		public override IPtzCommandBuffer InitilizationMessage()
		{
			return default;
		}

		public IPtzCommandBuffer SetNorth()
		{
			return default;
		}

		public IPtzCommandBuffer ClearNorth()
		{
			return default;
		}

		/// <summary>
		/// Reports success with both limits set to 0, so a caller trusting the true result sees a
		/// zero-width pan range. GetTiltLimits and GetStepAngle behave the same way for their own
		/// pairs.
		/// </summary>
		public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
		{
			LeftLimit = 0;
			RigthLimit = 0;
			return true;
		}

		public bool GetTiltLimits(out int UpLimit, out int DownLimit)
		{
			UpLimit = 0;
			DownLimit = 0;
			return true;
		}

		public bool GetStepAngle(out int PanStep, out int TiltStep)
		{
			PanStep = 0;
			TiltStep = 0;
			return true;
		}

		public int GetIrisTimeout()
		{
			return default;
		}

		public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
		{
			return default;
		}

		public override LensFeatureMode AutoFocusMode => default;

		public override LensFeatureMode AutoIrisMode => default;

		/// <summary>
		/// Returns null instead of an empty list, and SupportedIrisModes does the same.
		/// </summary>
		public override List<LensFeatureMode>? SupportedFocusModes => null;

		public override List<LensFeatureMode>? SupportedIrisModes => null;

		/// <summary>
		/// GearSpeed and the private handlers after it share one signature: an argument dictionary
		/// plus a ref wait time. Each returns null and leaves WaitTimeMs exactly as the caller
		/// passed it, so 500 stays 500.
		/// </summary>
		private PtzCommandBufferList? GearSpeed(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? PtzReset(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? FovJog(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? CameraSaveAsInitial(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? SoftLimitOverride(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? SetSoftLimit(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? InactivityTimer(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		private PtzCommandBufferList? CenterPosition(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return null;
		}

		/// <summary>
		/// The private Internal builders ignore their arguments and return the default buffer.
		/// InternalMoveTo has a dictionary overload and a four-axis overload that both give that
		/// same result.
		/// </summary>
		private IPtzCommandBuffer InternalMoveToPanTilt(Dictionary<PtzPositionElement, int> Values)
		{
			return default;
		}

		private IPtzCommandBuffer InternalMoveTo(Dictionary<PtzPositionElement, int> Values)
		{
			return default;
		}

		/// <summary>
		/// This parameterless overload is visible within the assembly. The private eight-argument
		/// overload also ignores every direction and speed and returns the default buffer.
		/// </summary>
		internal IPtzCommandBuffer InternalStatusJog()
		{
			return default;
		}

		private IPtzCommandBuffer InternalStatusJog(int PanDir, int PanSpeed, int TiltDir, int TiltSpeed, int ZoomDir, int ZoomSpeed, int FocusDir, int FocusSpeed)
		{
			return default;
		}

		private IPtzCommandBuffer InternalSensorStatusJog()
		{
			return default;
		}

		private IPtzCommandBuffer InternalGotoPreset(int Id)
		{
			return default;
		}

		private IPtzCommandBuffer InternalGotoHome()
		{
			return default;
		}

		private IPtzCommandBuffer InternalSetPreset(int Id)
		{
			return default;
		}

		private IPtzCommandBuffer InternalClearPreset(int Id)
		{
			return default;
		}

		private IPtzCommandBuffer InternalMoveTo(int Pan, int Tilt, int Zoom, int Focus)
		{
			return default;
		}

		private IPtzCommandBuffer InternalMoveNoMove()
		{
			return default;
		}

		private IPtzCommandBuffer InternalQueryVersion()
		{
			return default;
		}

		private IPtzCommandBuffer InternalSupportedFunctions()
		{
			return default;
		}

		/// <summary>
		/// Query, Set, UseVal and the nullable Value array are not read, so a null array is
		/// accepted like any other input.
		/// </summary>
		private IPtzCommandBuffer InternalSpecialFeature(int FeatureNum, bool Query, bool Set, bool UseVal, byte[]? Value)
		{
			return default;
		}

		private IPtzCommandBuffer InternalSetCameraSettingsAsInitial()
		{
			return default;
		}

		private IPtzCommandBuffer InternalSetSoftLimits(bool Query, int Axis)
		{
			return default;
		}

		private IPtzCommandBuffer InternalCenterPosition(bool IsSet)
		{
			return default;
		}

		/// <summary>
		/// Returns the default buffer rather than the Message passed in, so the input never reaches
		/// the output.
		/// </summary>
		internal IPtzCommandBuffer FormatMessage(IPtzCommandBuffer Message)
		{
			return default;
		}

		/// <summary>
		/// The four byte arguments are not combined into any output.
		/// </summary>
		internal IPtzCommandBuffer FormatMessageDranetiaD(byte command1, byte command2, byte data1, byte data2)
		{
			return default;
		}

		/// <summary>
		/// The Process and Parse routines take the list by ref but neither replace nor modify it,
		/// so the caller's reference and its contents are unchanged afterwards.
		/// </summary>
		private void ProcessMessage(ref List<IPtzControlDriverMessage> Message)
		{
		}

		private void ProcessDranetiaMessage(ref List<IPtzControlDriverMessage> Message)
		{
		}

		private void ParseMoveStatus(ref List<IPtzControlDriverMessage> Message)
		{
		}

		private void ParseStatus(ref List<IPtzControlDriverMessage> Message)
		{
		}

		private void ParseSoftLimits(ref List<IPtzControlDriverMessage> Message)
		{
		}

		private void ParseVersion(ref List<IPtzControlDriverMessage> Message)
		{
		}

		private void ParseSupportedFunctions(ref List<IPtzControlDriverMessage> Message)
		{
		}
	}
}

/*
 * Defines Ptcr1000, a PTZ control driver built on BasePtzControlDriver that also takes on the
 * payload, analog and serial-net filter interfaces. Its command builders cover movement, presets,
 * lens modes, payload labels and values, home and north. Each one returns the default
 * CommandBuffer or PtzCommandBufferList without reading its arguments. Its capability and query
 * members return the default of their type, which is zero, false or null. The class declares no
 * fields, and the two inbound-data entry points read nothing from the buffers passed in, so no
 * call depends on an earlier one and no call order is required. Every method and accessor is
 * marked MethodImplOptions.NoInlining, which makes the JIT keep each one as a separate call.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
	/// <summary>
	/// Derives from BasePtzControlDriver and lists four interfaces. It declares no instance fields,
	/// so each result below comes only from the member's own body, and nothing one call does can
	/// change what a later call returns.
	/// </summary>
	public class Ptcr1000 : BasePtzControlDriver, IPtzPayloadControlDriver, IPtzControlDriver, IPtzControlAnalogDriver, ISerialNetFilter
	{

		/// <summary>
		/// The add and remove bodies are empty, so a subscribed handler is not stored and this
		/// class cannot invoke it. Removing a handler that was never added is equally without
		/// effect.
		/// </summary>
		public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add
			{
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		/// <summary>
		/// Declared with new, so it hides the base Initialize instead of overriding it. A call
		/// through a BasePtzControlDriver reference runs the base version, while a call on a
		/// Ptcr1000 reference runs this empty body, which keeps neither id.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public new void Initialize(int ptzId, int ptzSubId)
		{

		}

		/// <summary>
		/// Returns default(PtzFeatures), so the value reported does not depend on the device, on
		/// Initialize, or on any earlier call.
		/// </summary>
		public override PtzFeatures SupportedPtzFeatures
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(PtzFeatures);
			}
		}

		/// <summary>
		/// Returns default(PtzMoveOptions), the same fixed value on every read, in the same way as
		/// the feature getter above.
		/// </summary>
		public override PtzMoveOptions SupportedPtzMoveOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(PtzMoveOptions);
			}
		}

		/// <summary>
		/// Returns default(ImagingFeatures), independent of any earlier call.
		/// </summary>
		public override ImagingFeatures SupportedImagingFeatures
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(ImagingFeatures);
			}
		}

		/// <summary>
		/// Returns default(ImagingMoveOptions), independent of any earlier call.
		/// </summary>
		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(ImagingMoveOptions);
			}
		}

		/// <summary>
		/// Returns default(PtzProtocol) on every read, since no protocol value is stored anywhere
		/// in the class.
		/// </summary>
		public PtzProtocol Protocol
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(PtzProtocol);
			}
		}

		/// <summary>
		/// Always returns 0. For example, after Initialize(3, 1) this still reads 0, because
		/// Initialize stores nothing.
		/// </summary>
		public int PtzId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Always returns 0, for the same reason as PtzId. The ptzSubId given to Initialize is not
		/// kept.
		/// </summary>
		public int PtzSubId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Returns null, the default for string, so callers that treat Addon as text must allow for
		/// null.
		/// </summary>
		public string Addon
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}

		/// <summary>
		/// The PropertyAttribute tags this value with component key "#.maxnumberofpresets" for the
		/// PtzManager service, with read access 1 and export disabled. The getter returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaximumNumberOfPresets
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Tagged as "#.highestprogrammablepresetid" with the same service settings as the other
		/// capability properties. The getter returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int HighestProgrammablePresetId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}


		/// <summary>
		/// Tagged as "#.maxnumberofpresettours". The getter returns 0, so the count of preset tours
		/// reads as zero.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaximumNumberOfPresetTours
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Has a setter, but the setter discards its value. After MaxPanSpeed = 50, the getter
		/// still returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxPanSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Behaves like MaxPanSpeed: assigning any value, such as 30, leaves the getter returning
		/// 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxTiltSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Read-only, unlike the pan and tilt speeds. It always returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxZoomSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Read-only. It always returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxFocusSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Read-only. It always returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.maxirisspeed", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaxIrisSpeed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Returns 0. Together with HigherPresetId, which also returns 0, the pair reads as lower =
		/// higher = 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int LowerPresetId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Returns 0, which matches LowerPresetId. Compare PresetRange below, which leaves the
		/// caller's values unchanged instead of writing these.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int HigherPresetId
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Returns false, the default for bool, under key "#.homesupported".
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool HomePositionSupported
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(bool);
			}
		}

		/// <summary>
		/// Returns false under key "#.eflipsupported".
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool EFlipSupported
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(bool);
			}
		}

		/// <summary>
		/// Returns false under key "#.reversesupported".
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool ReverseSupported
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(bool);
			}
		}

		/// <summary>
		/// Returns false. This is consistent with MaximumNumberOfAuxiliary below, which reports 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public bool AuxiliarySupported
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(bool);
			}
		}

		/// <summary>
		/// Returns 0 under key "#.auxiliarycount". The id passed to Auxiliary is not checked
		/// against it.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public int MaximumNumberOfAuxiliary
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(int);
			}
		}

		/// <summary>
		/// Overrides the base AnalogTypes and returns null, not an empty string.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.analogtypes", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public override string AnalogTypes
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(string);
			}
		}

		/// <summary>
		/// Ignores id and returns default(AnalogType). For example, id 1 and id 99 give the same
		/// result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public AnalogType GetAnalogType(int id)
		{
			return default(AnalogType);
		}

		/// <summary>
		/// Virtual, so a subclass can override it. This class returns false.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadAccess = 1, HttpServiceName = "io", ServiceName = "PtzManager", IsCodeDefined = true, IsExportable = false)]
		public virtual bool SupportsPositionQuerying
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(bool);
			}
		}

		/// <summary>
		/// Returns default(CommandBuffer) as an IPtzCommandBuffer. No command bytes are assembled.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetHomePosition()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer). It does not call InternalGotoHome; the two members are
		/// independent.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer MoveToHomePosition()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The five-argument overload ignores the move and zoom commands and all three amounts, and
		/// returns default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, Ion.Framework.PtzZoomCommand zoomCommands, int zoom)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// The nine-argument overload adds focus and iris. It neither calls nor is called by the
		/// five-argument form, and it returns default(PtzCommandBufferList) on its own.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, Ion.Framework.PtzZoomCommand zoomCommands, int zoom, Ion.Framework.PtzFocusCommand focusCommands, int focus, Ion.Framework.PtzIrisCommand irisCommands, int iris)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// JogInfo is a nested class, so default(JogInfo) is null. For example, ConvertToAnalog(1,
		/// 10, 0, 0, 0, 0) returns null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private JogInfo ConvertToAnalog(int zoomDir, int zoomSpeed, int focusDir, int focusSpeed, int irisDir, int irisSpeed)
		{
			return default(JogInfo);
		}

		/// <summary>
		/// Overrides the base MoveAnalog. It ignores id, direction and speed and returns
		/// default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override PtzCommandBufferList MoveAnalog(int id, PtzAnalogDirection direction, int speed)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Reads neither the iris command nor its amount.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList Iris(Ion.Framework.PtzIrisCommand irisCommand, int iris)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Reads neither the zoom command nor its amount, and does not call ZoomQueryResponse.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList Zoom(Ion.Framework.PtzZoomCommand zoomCommand, int zoom)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Ignores position and returns default(CommandBuffer) for every value, including negative
		/// ones.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer ZoomQueryResponse(int position)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Reads neither the focus command nor speed, and returns default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList Focus(Ion.Framework.PtzFocusCommand focusCommand, int speed)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Neither ref argument is assigned, so they come back exactly as passed. For example, 1
		/// and 64 stay 1 and 64. This differs from LowerPresetId and HigherPresetId, which read 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
		{
		}

		/// <summary>
		/// Ignores presetId, so it accepts any id, including 0 or negative values, without a check.
		/// It returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer GotoPreset(int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores presetId and returns default(CommandBuffer). It does not go through
		/// InternalSetPreset.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetPreset(int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores presetId and returns default(CommandBuffer). It does not go through
		/// InternalClearPreset.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer ClearPreset(int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The list is not read, so a null or empty keypadCommands raises nothing here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// The command string is not parsed, so null, empty and non-empty input all give
		/// default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer RawCommand(string command)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores cameraType and returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetCameraType(Ion.Framework.PtzCameraType cameraType)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(PtzCommandBufferList), the same as AutoFocus below. No code here makes
		/// the two differ.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList TriggerAutoFocus()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList AutoFocus()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(PtzCommandBufferList). The value of AutoIrisMode is unaffected.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList AutoIris()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(PtzCommandBufferList). AutoFocusMode still reads its default afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList AutoFocusOff()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PtzCommandBufferList AutoIrisOff()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(CommandBuffer). It does not call InternalSensorStatusJog.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer QuerySensorPosition()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Virtual, so subclasses can replace it. Here it returns default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual PtzCommandBufferList QueryPosition()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(CommandBuffer). It does not call InternalStatus.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer GetStatus()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Reads neither data nor dataLen, so a null array or a dataLen larger than the array's
		/// length raises nothing here. decodedMessages is set to null, not to an empty list, so
		/// callers must check for null before iterating it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
		{
			decodedMessages = default(List<IPtzControlDriverMessage>);
		}

		/// <summary>
		/// A private message type with no fields. Each getter returns its type's default, so every
		/// instance reads the same.
		/// </summary>
		private class Ptcr1000ControlerMessage : IPtzControlDriverMessage
		{

			/// <summary>
			/// Returns default(IPtzControlDriverMessageType).
			/// </summary>
			public IPtzControlDriverMessageType MessageType
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return default(IPtzControlDriverMessageType);
				}
			}

			/// <summary>
			/// Returns default(DateTime), which is DateTime.MinValue, not the time the instance was
			/// created.
			/// </summary>
			public DateTime TimeStamp
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return default(DateTime);
				}
			}

			/// <summary>
			/// Virtual and returns null. A subclass can override it to carry a payload.
			/// </summary>
			public virtual object Value
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				get
				{
					return default(object);
				}
			}

			/// <summary>
			/// The constructor body is empty, so construction has no side effect.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public Ptcr1000ControlerMessage()
			{
			}
		}

		/// <summary>
		/// Virtual. The Values dictionary is not read, so a null, empty or partial dictionary gives
		/// the same result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Returns default(PtzCommandBufferList). It does not call InternalQueryVersion.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual PtzCommandBufferList QueryVersion()
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Overrides the base BootstrapMessage and returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override IPtzCommandBuffer BootstrapMessage()
		{
			return default(CommandBuffer);
		}
		/// <summary>
		/// Overrides the base PostInitilizationMessage and returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override IPtzCommandBuffer PostInitilizationMessage()
		{
			return default(CommandBuffer);
		}
		/// <summary>
		/// Overrides the base InitilizationMessage and returns default(CommandBuffer). None of
		/// these three overrides depends on the others having run.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override IPtzCommandBuffer InitilizationMessage()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer). It does not route through InternalSetNorth.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetNorth()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer). It does not route through InternalClearNorth.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer ClearNorth()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Sets both out values to 0 and returns false. A caller that tests the result first will
		/// not use the zeros as limits.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
		{
			LeftLimit = default(int);
			RigthLimit = default(int);
			return default(bool);
		}

		/// <summary>
		/// Sets UpLimit and DownLimit to 0 and returns false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool GetTiltLimits(out int UpLimit, out int DownLimit)
		{
			UpLimit = default(int);
			DownLimit = default(int);
			return default(bool);
		}

		/// <summary>
		/// Sets PanStep and TiltStep to 0 and returns false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool GetStepAngle(out int PanStep, out int TiltStep)
		{
			PanStep = default(int);
			TiltStep = default(int);
			return default(bool);
		}

		/// <summary>
		/// Returns 0 whatever lens or device state exists.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int GetIrisTimeout()
		{
			return default(int);
		}

		/// <summary>
		/// Ignores id, setAuxiliary and persist. For example, Auxiliary(5, true, true) and
		/// Auxiliary(0, false, false) give the same default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Overrides the base AutoFocusMode and returns default(LensFeatureMode). AutoFocus and
		/// AutoFocusOff do not change it.
		/// </summary>
		public override LensFeatureMode AutoFocusMode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(LensFeatureMode);
			}
		}

		/// <summary>
		/// Overrides the base AutoIrisMode and returns default(LensFeatureMode) regardless of
		/// AutoIris or AutoIrisOff calls.
		/// </summary>
		public override LensFeatureMode AutoIrisMode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(LensFeatureMode);
			}
		}

		/// <summary>
		/// Returns null, not an empty list, so reading Count or enumerating it without a null check
		/// throws NullReferenceException.
		/// </summary>
		public override List<LensFeatureMode> SupportedFocusModes
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(List<LensFeatureMode>);
			}
		}

		/// <summary>
		/// Returns null for the same reason as SupportedFocusModes.
		/// </summary>
		public override List<LensFeatureMode> SupportedIrisModes
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return default(List<LensFeatureMode>);
			}
		}

		/// <summary>
		/// Ignores payloadId and presetId and returns default(CommandBuffer). It does not call
		/// InternalGetPayloadPresetLabel.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer GetPayloadPresetLabel(int payloadId, int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The label is not read, so null and empty labels are accepted alike.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetPayloadPresetLabel(int payloadId, int presetId, string label)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids and returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer CallPayloadPreset(int payloadId, int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores payloadId and parameterId and returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer GetPayloadParameterLabel(int payloadId, int parameterId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Neither id nor label is read, and no length limit is applied to label.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetPayloadParameterLabel(int payloadId, int parameterId, string label)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids and returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer GetPayloadParameterValue(int payloadId, int parameterId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The ushort parameter type limits value to 0 through 65535 at the call site. The body
		/// then ignores it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IPtzCommandBuffer SetPayloadParameterValue(int payloadId, int parameterId, ushort value)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Args is not read and WaitTimeMs is not assigned. A caller passing 500 gets 500 back.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList GearSpeed(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Like GearSpeed, it leaves WaitTimeMs as passed and returns
		/// default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList PtzReset(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Args is not read and WaitTimeMs keeps the caller's value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList FovJog(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Does not call InternalSetCameraSettingsAsInitial. It returns
		/// default(PtzCommandBufferList) and leaves WaitTimeMs unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList CameraSaveAsInitial(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Args is not read and WaitTimeMs is unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList SoftLimitOverride(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Does not call InternalSetSoftLimits. It returns default(PtzCommandBufferList) and leaves
		/// WaitTimeMs as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList SetSoftLimit(Dictionary<string, string> Args, ref int WaitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// Does not call InternalInitializePtzPresetTable. waitTimeMs keeps its incoming value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList InitializePtzPresetTable(Dictionary<string, string> args, ref int waitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// args is not read and waitTimeMs is not assigned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList SyncPayloadPresets(Dictionary<string, string> args, ref int waitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// args is not read and waitTimeMs is not assigned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList SyncPayloadParameters(Dictionary<string, string> args, ref int waitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// args is not read and waitTimeMs is unchanged. It returns default(PtzCommandBufferList).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PtzCommandBufferList InitializePtzFeature(Dictionary<string, string> args, ref int waitTimeMs)
		{
			return default(PtzCommandBufferList);
		}

		/// <summary>
		/// The Values dictionary is not read. It returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalMoveToPanTilt(Dictionary<PtzPositionElement, int> Values)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The dictionary overload is separate from the five-int InternalMoveTo below, and neither
		/// calls the other.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalMoveTo(Dictionary<PtzPositionElement, int> Values)
		{
			return default(CommandBuffer);
		}
		/// <summary>
		/// Internal, so other types in the assembly can call it. It returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal IPtzCommandBuffer InternalStatus()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The internal overload takes no arguments and returns default(CommandBuffer) without
		/// building or passing a JogInfo.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal IPtzCommandBuffer InternalStatusJog()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The private overload that takes a JogInfo. A call such as InternalStatusJog(null) binds
		/// here, because it is the only one-argument overload. jogInfo is not read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalStatusJog(JogInfo jogInfo)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSensorStatusJog()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Id is not read, so any value gives default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalGotoPreset(int Id)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalGotoHome()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Id is not read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetPreset(int Id)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Id is not read.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalClearPreset(int Id)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The five-int overload ignores Pan, Tilt, Zoom, Focus and Iris alike.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalMoveTo(int Pan, int Tilt, int Zoom, int Focus, int Iris)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalMoveNoMove()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalQueryVersion()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores payloadId and presetId.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalGetPayloadPresetLabel(int payloadId, int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores all three arguments, so a null label is accepted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetPayloadPresetLabel(int payloadId, int presetId, string label)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalGetPayloadParameterLabel(int payloadId, int parameterId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids and the label.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetPayloadParameterLabel(int payloadId, int parameterId, string label)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalGetPayloadParameterValue(int payloadId, int parameterId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids and value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetPayloadParameterValue(int payloadId, int parameterId, ushort value)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores both ids.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalCallPayloadPreset(int payloadId, int presetId)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalAuxiliariesStatus()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores id, setAuxiliary and persist, in the same way as the public Auxiliary.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalAuxiliary(int id, bool setAuxiliary, bool persist)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSupportedFunctions()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// None of FeatureNum, Query, Set, UseVal or Value is read. A null Value array therefore
		/// raises nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSpecialFeature(int FeatureNum, bool Query, bool Set, bool UseVal, byte[] Value)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetCameraSettingsAsInitial()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Ignores Query and Axis, so any axis number gives the same result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetSoftLimits(bool Query, int Axis)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalInitializePtzPresetTable()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalInitializePayloadPresetLabels()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalSetNorth()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private IPtzCommandBuffer InternalClearNorth()
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// Returns default(CommandBuffer), not the Message it was given, so the input is neither
		/// wrapped nor passed back.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal IPtzCommandBuffer FormatMessage(IPtzCommandBuffer Message)
		{
			return default(CommandBuffer);
		}

		/// <summary>
		/// The ref list is not assigned, so the caller's reference, null or not, stays as it was.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ProcessMessage(ref List<IPtzControlDriverMessage> message)
		{
		}

		/// <summary>
		/// Leaves the Message reference and its contents as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParseMoveStatus(ref List<IPtzControlDriverMessage> Message)
		{
		}

		/// <summary>
		/// Leaves the Message reference as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParseStatus(ref List<IPtzControlDriverMessage> Message)
		{
		}

		/// <summary>
		/// Takes no arguments and touches no field, so calling it changes nothing observable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeAnalogPosition()
		{
		}

		/// <summary>
		/// Leaves the Message reference as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParseSoftLimits(ref List<IPtzControlDriverMessage> Message)
		{
		}

		/// <summary>
		/// Leaves the Message reference as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParseVersion(ref List<IPtzControlDriverMessage> Message)
		{
		}

		/// <summary>
		/// Leaves the message reference as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParsePayloadPresetParameterLabel(ref List<IPtzControlDriverMessage> message)
		{
		}
		/// <summary>
		/// Leaves the Message reference as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParsePayloadParameterValue(ref List<IPtzControlDriverMessage> Message)
		{
		}
		/// <summary>
		/// Leaves the Message reference as passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParseSupportedFunctions(ref List<IPtzControlDriverMessage> Message)
		{
		}

		/// <summary>
		/// Has no parameters and no effect on any state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void FilterMessage()
		{
		}

		/// <summary>
		/// A reference type with only a parameterless constructor. Because it is a class,
		/// default(JogInfo) elsewhere in this class is null.
		/// </summary>
		private class JogInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public JogInfo()
			{
			}
		}

		/// <summary>
		/// Unlike ProcessIncommingData, it has no out list and returns nothing. It reads neither
		/// data nor dataLen.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ProcessIncomingNetData(byte[] data, uint dataLen)
		{
		}

		/// <summary>
		/// Returns the concrete CommandBuffer type rather than IPtzCommandBuffer. The value is
		/// default(CommandBuffer) on every call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CommandBuffer GetMessageData()
		{
			return default(CommandBuffer);
		}

	}

}

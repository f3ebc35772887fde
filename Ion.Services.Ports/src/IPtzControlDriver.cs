/*
 * Contract for a PTZ protocol driver. It builds device commands as IPtzCommandBuffer or
 * PtzCommandBufferList values for moves, presets, lens control, queries and custom commands. It
 * decodes incoming serial bytes or CAN messages into IPtzControlDriverMessage lists. Capability
 * properties report limits and supported features, and extra messages are raised through
 * OnNewVirtualMessages.
 */
using System;
using System.Collections.Generic;

using Ion.Services.Media.Common;
using Ion.Framework;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;

namespace Ion.Services.Ports
{
	public interface IPtzControlDriver : IImagingFeatures
	{
		void Initialize(int ptzId, int ptzSubId);
		void Shutdown();

		Int32 LogLevel { set; }

		/// <summary>
		/// These flags pair with the BootstrapMessage, InitilizationMessage and
		/// PostInitilizationMessage builders below.
		/// </summary>
		bool BootstrapComplete { get; }
		bool RequireBootstrap { get; }
	    bool RequireInitialization { get; }
		bool RequirePostInitialization { get; }
		bool RequirePosition { get; }
		bool SupportsCustomCommands { get; }

		DateTime LastIncomingPtzCommunication
		{
			get;
		}

		PtzProtocol Protocol { get; }
		int PtzId { get; }
		int PtzSubId { get; }
		String Addon { get; }

		int HighestProgrammablePresetId { get; }
		int MaximumNumberOfPresets { get; }
		int MaximumNumberOfPresetTours { get; }
		bool HomePositionSupported { get; }
		bool SupportsPositionQuerying { get; }
		bool SupportsInstantaneousMovement { get; }
		PtzInterface InterfaceUsed { get; }

		bool IsPtzFaulty { get; }

		int MaxPanSpeed { get; set; }
		int MaxTiltSpeed { get; set; }
		int MaxZoomSpeed { get; }
		int MaxFocusSpeed { get; }

		int LowerPresetId { get; }
		int HigherPresetId { get; }
		bool EFlipSupported { get; }
		bool ReverseSupported { get; }

		bool AuxiliarySupported { get; }
		int MaximumNumberOfAuxiliary { get; }

        IPtzCommandBuffer SetHomePosition();
        IPtzCommandBuffer MoveToHomePosition();

        PtzPositionInfo LastPtzPositionInfo { get; }

		/// <summary>
		/// The short overload covers pan, tilt and zoom; the long one adds focus and iris commands,
		/// each with its own speed.
		/// </summary>
		PtzCommandBufferList Move(PtzMoveCommand moveCommands, int panSpeed, int tiltSpeed, PtzZoomCommand zoomCommand, int zoomSpeed);
		PtzCommandBufferList Move(PtzMoveCommand moveCommands, Int32 panSpeed, Int32 tiltSpeed, PtzZoomCommand zoomCommand, Int32 zoomSpeed, PtzFocusCommand focusCommand, Int32 focusSpeed, PtzIrisCommand irisCommand, Int32 irisSpeed);

		PtzCommandBufferList MoveAnalog(Int32 id, PtzAnalogDirection direction, Int32 speed);

		PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int speed);

		PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, Int32 speed);
        IPtzCommandBuffer ZoomQueryResponse(int position);

		PtzCommandBufferList Focus(PtzFocusCommand focusCommand, Int32 speed);

		PtzCommandBufferList TriggerAutoFocus();

		PtzCommandBufferList AutoFocus();
		PtzCommandBufferList AutoIris();
		PtzCommandBufferList AutoFocusOff();
		PtzCommandBufferList AutoIrisOff();

		/// <summary>
		/// Both bounds are passed by ref, so the driver can update the caller's variables.
		/// </summary>
		void PresetRange(ref int lowerPresetId, ref int higherPresetId);

		IPtzCommandBuffer GotoPreset(int presetId);
		IPtzCommandBuffer GotoPresetInstantaneous(int presetId, System.Collections.Generic.Dictionary<PtzPositionElement, int> Values);

		IPtzCommandBuffer SetPreset(int presetId);
		IPtzCommandBuffer ClearPreset(int presetId);

		PtzCommandBufferList SendKeyPadCommand(System.Collections.Generic.List<PtzKeyPadCommand> keypadCommands);

		IPtzCommandBuffer RawCommand(String command);

		IPtzCommandBuffer SetCameraType(PtzCameraType cameraType);

		PtzCommandBufferList QueryPosition();
		IPtzCommandBuffer QuerySensorPosition();
		IPtzCommandBuffer GetStatus();

		/// <summary>
		/// Both overloads return decoded messages through an out list: one decodes raw bytes with
		/// their valid length, the other a CAN receive message.
		/// </summary>
		void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages);
		void ProcessIncomingData(ICanBusRxMessage rxMessage, out List<IPtzControlDriverMessage> decodedMessages);

		PtzCommandBufferList GotoPosition(System.Collections.Generic.Dictionary<PtzPositionElement, int> Values);

		PtzCommandBufferList GotoPositionInstantaneous(Dictionary<PtzPositionElement, Int32> Values);

		PtzCommandBufferList QueryVersion();

	    IPtzCommandBuffer SetNorth();
		IPtzCommandBuffer ClearNorth();

		IPtzCommandBuffer BootstrapMessage();

		IPtzCommandBuffer InitilizationMessage();

		IPtzCommandBuffer PostInitilizationMessage();

        IPtzCommandBuffer Heartbeat();

        /// <summary>
        /// These return a bool and set their limits through out parameters, which C# requires to be
        /// assigned even when the result is false.
        /// </summary>
        bool GetPanLimits(out int LeftLimit, out int RigthLimit);
        bool GetTiltLimits(out int UpLimit, out int DownLimit);
		bool GetStepAngle(out int PanStep, out int TiltStep);

		int GetIrisTimeout();

		/// <summary>
		/// RequiredArgs is passed by ref so the driver can fill in the arguments a supported
		/// command needs.
		/// </summary>
		bool CustomCommandSupported(String Command, ref List<IPtzCustomCommandArg> RequiredArgs);
		bool CustomQuerySupported(String Query);

		Dictionary<String, IPtzCustomCommand> ListCustomCommands();
		Dictionary<String, IPtzCustomQuery> ListCustomQueries();

		IPtzCustomQuery GetQueryInfo(String Query);

		/// <summary>
		/// MessageWaitTime is passed by ref so the driver can change the caller's wait value.
		/// </summary>
		PtzCommandBufferList CustomCommand(String Command, Dictionary<String, String> Args, ref int MessageWaitTime);

		PtzCommandBufferList CustomQuery(String Query);
        IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist);
		
		LensFeatureMode AutoFocusMode { get; }
		LensFeatureMode AutoIrisMode { get; }
		List<LensFeatureMode> SupportedFocusModes { get; }
		List<LensFeatureMode> SupportedIrisModes { get; }

		int DefaultFocusSpeed { get; set; }

		/// <summary>
		/// Raised with a list of messages the driver produces outside ProcessIncomingData.
		/// </summary>
		event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;

		void OverrideMaximumNumberOfProgrammablePresets(int maximumNumberOfProgrammablePresets);
	}
}

/*
 * Drives a lens that only zooms and focuses, over a serial link. Focus and absolute-position
 * requests become 12-byte command frames built in pooled buffers and returned in pooled lists for
 * the caller to send. Zoom in, out and stop requests are instead put on a queue for a background
 * thread started by Initialize. Every 100 ms that thread writes zoom frames itself through
 * SendDataToSerialAction and, once the lens stops moving, steps the video sensor's precise zoom.
 * Incoming bytes are assembled into 14-byte responses, checksum-checked and decoded into position
 * messages. Decoding also stores the zoom position that the thread compares to detect a stall.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Ports.Ptz;

namespace Ion.Services.Ports.Ptz
{
	/// <summary>
	/// Only zoom and focus are supported. Most other driver operations return null, zero or false.
	/// </summary>
	public class Ophir : BasePtzControlDriver, IPtzControlDriver, IImagingFeatures
	{
		#region Constructors

		/// <summary>
		/// The thread manager is captured here because Initialize needs it to create the zoom
		/// worker.
		/// </summary>
		public Ophir(string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
		: base("ptz.ophir", source, BufferListPool, BufferPool)
		{
			m_ThreadManager = ThreadManager.GetInstance();

			AddPropertyRegInfo("HighestProgrammablePresetId");
			AddPropertyRegInfo("MaximumNumberOfPresets");
			AddPropertyRegInfo("MaximumNumberOfPresetTours");
			AddPropertyRegInfo("MaxZoomSpeed");
			AddPropertyRegInfo("MaxFocusSpeed");
			AddPropertyRegInfo("MaxPanSpeed");
			AddPropertyRegInfo("MaxTiltSpeed");
			AddPropertyRegInfo("LowerPresetId");
			AddPropertyRegInfo("HigherPresetId");
			AddPropertyRegInfo("HomePositionSupported");
			AddPropertyRegInfo("EFlipSupported");
			AddPropertyRegInfo("ReverseSupported");
			AddPropertyRegInfo("AuxiliarySupported");
			AddPropertyRegInfo("MaximumNumberOfAuxiliary");
			AddPropertyRegInfo("AnalogTypes");
			AddPropertyRegInfo("SupportsInstantaneousMovement");
			AddPropertyRegInfo("SupportsPositionQuerying");
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Stores the id and starts the zoom worker at most once, guarded by
		/// m_OphirZoomThreadRunning. ptzSubId is ignored. Convert.ToUInt32 throws OverflowException
		/// for a negative ptzId.
		/// </summary>
		public void Initialize(int ptzId, int ptzSubId)
		{
			m_PtzId = Convert.ToUInt32(ptzId);
			if (m_OphirZoomThreadRunning == false)
			{
				m_OphirZoomThreadId = m_ThreadManager.GetPoolThread(m_ThreadManager.SystemThreadPoolId, "OphirZoomThread", OphirZoomThread, false, StopOphirZoomHandler);
				// The flag is raised before StartThread because OphirZoomThread's loop exits at
				// once if it reads false. It is lowered again if the start fails, so a later call
				// can retry.
				m_OphirZoomThreadRunning = true;
				if (m_ThreadManager.StartThread(m_OphirZoomThreadId))
				{
					IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.INFO, "OphirZoom::Initialize: OphirZoom Thread successfully launched");
				}
				else
				{
					m_OphirZoomThreadRunning = false;
					IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.ERROR, "OphirZoom::Initialize: Failed to start the OphirZoom Thread");
				}
			}
		}

		/// <summary>
		/// Clears the running flag first, then queues a None command. The worker may be blocked in
		/// Take, and the queued item wakes it so it can re-test the flag and leave its loop before
		/// StopThread's 5000 wait runs out.
		/// </summary>
		public override void Shutdown()
		{
			if (m_OphirZoomThreadRunning)
			{
				m_OphirZoomThreadRunning = false;
				m_ZoomCommandQueue.Add(new OphirZoomCommand(OphirZoom.None));
				m_ThreadManager.StopThread(m_OphirZoomThreadId, 5000);
				m_OphirZoomThreadId = -1;

				IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.INFO, "OphirZoom::Shutdown: OphirZoom Thread successfully stopped");
			}
			else
			{
				IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.WARN, "OphirZoom::Shutdown: m_OphirZoomThreadRunning wasn't true");
			}
		}

		/// <summary>
		/// Only the zoom and focus axes are advertised. Speed values passed to Zoom and Focus are
		/// accepted but not used.
		/// </summary>
		public override PtzFeatures SupportedPtzFeatures { get { return PtzFeatures.Zoom | PtzFeatures.Focus; } }
		public override PtzMoveOptions SupportedPtzMoveOptions { get { return PtzMoveOptions.ZOOM | PtzMoveOptions.ZOOM_SPEED | PtzMoveOptions.FOCUS | PtzMoveOptions.FOCUS_SPEED; } }
		public override ImagingFeatures SupportedImagingFeatures
		{
			get { return ImagingFeatures.FOCUS | ImagingFeatures.PRECISEFOCUS;}
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			get { return ImagingMoveOptions.FOCUS | ImagingMoveOptions.FOCUS_SPEED | ImagingMoveOptions.PRECISEFOCUS; }
		}

		public ICommonVideoSensor VideoSensor { get; set; }

		public PtzProtocol Protocol
		{
			get { return PtzProtocol.ophir; }
		}

		public int PtzId
		{
			get { return (int) m_PtzId; }
		}

		public int PtzSubId { get { return 0; } }

		public string Addon
		{
			get { return string.Empty; }
		}

		public Action<string, byte[], int> SendDataToSerialAction { get; set; }

		#region properties

		/// <summary>
		/// The absolute zoom range 16002–25513 is exposed to callers. GotoZoom does not clamp to
		/// it.
		/// </summary>
		public static ushort MinZoomValue
		{
			get { return MIN_ABSOLUTE_ZOOM_VALUE; }
		}

		public static ushort MaxZoomValue
		{
			get { return MAX_ABSOLUTE_ZOOM_VALUE; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int HighestProgrammablePresetId
		{
			get { return 0; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresets", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaximumNumberOfPresets
		{
			get { return 0; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.maxnumberofpresettours", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaximumNumberOfPresetTours
		{
			get { return 0; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.maxzoomspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaxZoomSpeed
		{
			get { return 4; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.maxfocusspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaxFocusSpeed
		{
			get { return 4; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.lowerpresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int LowerPresetId { get { return 0; } }

		[PropertyAttribute(ComponentAttributeName = "#.higherpresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int HigherPresetId { get { return 0; } }

		[PropertyAttribute(ComponentAttributeName = "#.homesupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public bool HomePositionSupported { get { return false; } }

		[PropertyAttribute(ComponentAttributeName = "#.eflipsupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public bool EFlipSupported { get { return false; } }

		[PropertyAttribute(ComponentAttributeName = "#.reversesupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public bool ReverseSupported { get { return false; } }

		[PropertyAttribute(ComponentAttributeName = "#.auxiliarysupported", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public bool AuxiliarySupported { get { return false; } }

		[PropertyAttribute(ComponentAttributeName = "#.auxiliarycount", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaximumNumberOfAuxiliary { get { return 0; } }

		[PropertyAttribute(ComponentAttributeName = "#.supportspositionquerying", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public bool SupportsPositionQuerying { get { return m_GotPositionMessage; } }

		[PropertyAttribute(ComponentAttributeName = "#.interfaceused", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public virtual PtzInterface InterfaceUsed { get { return PtzInterface.serialport; } }


		[PropertyAttribute(ComponentAttributeName = "#.maxpanspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaxPanSpeed { get { return 0; } set{} }

		[PropertyAttribute(ComponentAttributeName = "#.maxtiltspeed", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public int MaxTiltSpeed { get { return 0; } set { } }
		#endregion properties

		/// <summary>
		/// Unsupported operations return null rather than a buffer, so callers must check for null
		/// before sending.
		/// </summary>
		public IPtzCommandBuffer SetHomePosition()
		{
			return null;
		}

		public IPtzCommandBuffer MoveToHomePosition()
		{
			return null;
		}

		public IPtzCommandBuffer GotoPreset(int presetId)
		{
			return null;
		}

		public IPtzCommandBuffer SetPreset(int presetId)
		{
			return null;
		}

		public IPtzCommandBuffer ClearPreset(int presetId)
		{
			return null;
		}

		public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
		{
			return null;
		}

		public IPtzCommandBuffer RawCommand(string command)
		{
			return null;
		}

		public IPtzCommandBuffer QuerySensorPosition()
		{
			return null;
		}

		public IPtzCommandBuffer GetStatus()
		{
			return null;
		}

		public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
		{
			return null;
		}

		public PtzCommandBufferList TriggerAutoFocus()
		{
			return null;
		}

		public PtzCommandBufferList AutoFocus()
		{
			return null;
		}

		public PtzCommandBufferList AutoFocusOff()
		{
			return null;
		}

		public PtzCommandBufferList AutoIris()
		{
			return null;
		}

		public PtzCommandBufferList AutoIrisOff()
		{
			return null;
		}

		public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
		{
			return null;
		}

		/// <summary>
		/// Pan and tilt are ignored. The result is Zoom's list, which is always empty because zoom
		/// frames are sent by the worker thread.
		/// </summary>
		public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int panSpeed, int tiltSpeed, PtzZoomCommand zoomCommand, int zoomSpeed)
		{
			DebugConsole("Zoom: " + zoomCommand.ToString());

			return Zoom(zoomCommand, zoomSpeed);
		}

		/// <summary>
		/// Copies the buffers produced by Zoom and Focus into one fresh pooled list. Zoom
		/// contributes nothing, so the list holds at most one focus frame. The iris arguments are
		/// ignored.
		/// </summary>
		public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int panSpeed, int tiltSpeed, PtzZoomCommand zoomCommand, int zoomSpeed,
			PtzFocusCommand focusCommand, int focusSpeed, PtzIrisCommand irisCommand, int irisSpeed)
		{
			PtzCommandBufferList commandsList = m_CmdListPool.Checkout();

			DebugConsole("Zoom: " + zoomCommand.ToString() + ", Focus: " + focusCommand.ToString());

			foreach (IPtzCommandBuffer command in Zoom(zoomCommand, zoomSpeed))
			{
				commandsList.Add(command);
			}
			foreach (IPtzCommandBuffer command in Focus(focusCommand, focusSpeed))
			{
				commandsList.Add(command);
			}

			return commandsList;
		}

		/// <summary>
		/// Produces no bytes. The request is only queued for OphirZoomThread, and an empty pooled
		/// list is returned. IN is tested first, so a value carrying both IN and OUT zooms in. A
		/// value with none of the tested flags queues nothing.
		/// </summary>
		public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoomSpeed)
		{
			DebugConsole("Zoom: " + zoomCommand.ToString());

			if (zoomCommand.HasFlag(PtzZoomCommand.IN))
			{
				m_ZoomCommandQueue.Add(new OphirZoomCommand(OphirZoom.Narrow));
			}
			else if (zoomCommand.HasFlag(PtzZoomCommand.OUT))
			{
				m_ZoomCommandQueue.Add(new OphirZoomCommand(OphirZoom.Wide));
			}
			else if (zoomCommand.HasFlag(PtzZoomCommand.END) || zoomCommand.HasFlag(PtzZoomCommand.RELEASE))
			{
				m_ZoomCommandQueue.Add(new OphirZoomCommand(OphirZoom.None));
			}

			return m_CmdListPool.Checkout();
		}

		/// <summary>
		/// Builds the focus frame directly. FAR wins over NEAR, and END or RELEASE sends the
		/// all-zero stop frame. Any other value yields an empty list.
		/// </summary>
		public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int focusSpeed)
		{
			PtzCommandBufferList commandsList = m_CmdListPool.Checkout();

			DebugConsole("Focus: " + focusCommand.ToString());
			if (focusCommand.HasFlag(PtzFocusCommand.FAR))
			{
				commandsList.Add(CameraFocus(OphirFocus.Far));
			}
			else if (focusCommand.HasFlag(PtzFocusCommand.NEAR))
			{
				commandsList.Add(CameraFocus(OphirFocus.Near));
			}
			else if (focusCommand.HasFlag(PtzFocusCommand.END) || focusCommand.HasFlag(PtzFocusCommand.RELEASE))
			{
				commandsList.Add(CameraStop());
			}

			return commandsList;
		}

		/// <summary>
		/// The position argument is ignored; a blank command frame is returned.
		/// </summary>
		public IPtzCommandBuffer ZoomQueryResponse(int position)
		{
			return GetEmptyMessage();
		}

		public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
		{
			lowerPresetId = LowerPresetId;
			higherPresetId = HigherPresetId;
		}


		/// <summary>
		/// The query is a blank command frame. Position values only arrive through responses
		/// decoded by ProcessIncomingData.
		/// </summary>
		public PtzCommandBufferList QueryPosition()
		{
			PtzCommandBufferList commandsList = m_CmdListPool.Checkout();
			commandsList.Add(GetEmptyMessage());
			return commandsList;
		}

		/// <summary>
		/// A byte-level parser whose partial frame survives between calls in m_IncomingData and
		/// m_UsedIncomingData. The first two bytes of a frame must be 0xE5, and any other byte in
		/// those slots resets the count and is dropped. For the input E5 00 E5 E5 followed by 12
		/// bytes, the 00 discards the first E5, and the frame starts at the second E5.
		/// decodedMessages stays null when no full, valid frame was decoded. dataLen must not
		/// exceed data.Length.
		/// </summary>
		public void ProcessIncomingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
		{
			decodedMessages = null;
			List<IPtzControlDriverMessage> messageList = new List<IPtzControlDriverMessage>();

			uint index;
			for (index = 0; index < dataLen; ++index)
			{
				if (m_UsedIncomingData == 0 || m_UsedIncomingData == 1)
				{
					//Check for 0xE5 and 0xE5
					if (data[index] != COMMAND_RESPONSE)
					{
						m_UsedIncomingData = 0;
						continue;
					}
				}

				// Past the two header slots, any byte value is stored, including 0xE5.
				m_IncomingData[m_UsedIncomingData] = data[index];
				++m_UsedIncomingData;

				// At 14 bytes, TryProcessMessage validates and decodes the frame and always resets
				// the count to 0.
				if (m_UsedIncomingData == RESPONSE_MESSAGE_LENGTH)
				{
					TryProcessMessage(ref messageList);
				}
			}

			if (messageList.Count > 0)
			{
				decodedMessages = messageList;
			}
		}

		/// <summary>
		/// Zoom and focus each get their own frame, and a missing key simply omits that frame. An
		/// empty dictionary returns an empty list. The int is cast to uint and only its low 16 bits
		/// are sent, so a negative value wraps.
		/// </summary>
		public PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
		{
			PtzCommandBufferList commandsList = m_CmdListPool.Checkout();

			int position;
			if (Values.TryGetValue(PtzPositionElement.ZOOM, out position))
			{
				commandsList.Add(GotoZoom((uint)position));
			}

			if(Values.TryGetValue(PtzPositionElement.FOCUS, out position))
			{
				commandsList.Add(GotoFocus((uint)position));
			}

			return commandsList;
		}

		/// <summary>
		/// A blank frame is sent. The byte reported as DEVICE_TYPE and logged as the version comes
		/// from decoded responses.
		/// </summary>
		public PtzCommandBufferList QueryVersion()
		{
			PtzCommandBufferList commandsList = m_CmdListPool.Checkout();
			commandsList.Add(GetEmptyMessage());
			return commandsList;
		}

		public IPtzCommandBuffer SetNorth()
		{
			return null;
		}

		public IPtzCommandBuffer ClearNorth()
		{
			return null;
		}

		/// <summary>
		/// No limits are available, so the out values are zero and false is returned. The tilt and
		/// step-angle methods below do the same.
		/// </summary>
		public bool GetPanLimits(out int LeftLimit, out int RigthLimit)
		{
			LeftLimit = 0;
			RigthLimit = 0;
			return false;
		}

		public bool GetTiltLimits(out int UpLimit, out int DownLimit)
		{
			UpLimit = 0;
			DownLimit = 0;
			return false;
		}

		public bool GetStepAngle(out int PanStep, out int TiltStep)
		{
			PanStep = 0;
			TiltStep = 0;
			return false;
		}

		public int GetIrisTimeout()
		{
			return 0;
		}

		public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
		{
			return null;
		}

		#endregion

		#region Utility functions

		/* Send a message with goto zoom command */
		private IPtzCommandBuffer GotoZoom(uint zoom)
		{
			IPtzCommandBuffer returnBuffer = m_BufferPool.Checkout();
			// For example, a zoom of 20000 (0x4E20) gives low byte 0x20 and high byte 0x4E.
			byte uiZoomValue_Lo = (byte)((zoom & 0x00FF));
			byte uiZoomValue_Hi = (byte)((zoom & 0xFF00) >> 8);
			// The target goes in the zoom LSB/MSB slots (bytes 7–8). 0x98 equals OphirCmdResp |
			// OphirFixZoomCmd | OphirFixZoom.
			Message.GetMessage(0x00, 0x98, 0x00, 0x00, uiZoomValue_Lo, uiZoomValue_Hi, ref returnBuffer);
			return returnBuffer;
		}

		/* Send a message with goto focus command */
		private IPtzCommandBuffer GotoFocus(uint focus)
		{
			IPtzCommandBuffer returnBuffer = m_BufferPool.Checkout();
			byte uiFocusValue_Lo = (byte)((focus & 0x00FF));
			byte uiFocusValue_Hi = (byte)((focus & 0xFF00) >> 8);
			// The target goes in the focus LSB/MSB slots (bytes 5–6). 0xE0 equals OphirCmdResp |
			// OphirFixFocusCmd | OphirFixFocus.
			Message.GetMessage(0x00, 0xE0, uiFocusValue_Lo, uiFocusValue_Hi, 0x00, 0x00, ref returnBuffer);
			return returnBuffer;
		}

		/* Send a message with a movement command */
		private IPtzCommandBuffer CameraFocus(OphirFocus action)
		{
			IPtzCommandBuffer returnBuffer = m_BufferPool.Checkout();
			// The enum value becomes command byte 1: Far is 0x20 and Near is 0x40, matching
			// OphirFocusFar and OphirFocusNear.
			Message.GetMessage((byte)action, 0x00, 0x00, 0x00, 0x00, 0x00, ref returnBuffer);
			return returnBuffer;
		}

		/* Send a message with a zoom command */
		private IPtzCommandBuffer CameraZoom(OphirZoom action)
		{
			IPtzCommandBuffer returnBuffer = m_BufferPool.Checkout();
			// Called only from OphirZoomThread, which writes the frame out itself through
			// SendSerialCommand.
			Message.GetMessage((byte)action, 0x00, 0x00, 0x00, 0x00, 0x00, ref returnBuffer);
			return returnBuffer;
		}

		/* Send a message with a zero command */
		private IPtzCommandBuffer CameraStop()
		{
			// Stopping is expressed as a frame with every command and value byte zero.
			return GetEmptyMessage();
		}

		/* Send a message with a blank command */
		private IPtzCommandBuffer GetEmptyMessage()
		{
			IPtzCommandBuffer returnBuffer = m_BufferPool.Checkout();
			// With only the header and length bytes non-zero, the checksum is (0xE6*2 + 12) % 256
			// = 472 % 256 = 0xD8. The frame is therefore E6 E6 0C, then eight zero bytes, then D8.
			Message.GetMessage(0x00, 0x00, 0x00, 0x00, 0x00, 0x00, ref returnBuffer);
			return returnBuffer;
		}

		enum OphirFocus
		{
			Near = 0x40,
			Far = 0x20
		}

		enum OphirZoom
		{
			None = 0x00,
			Wide = 0x02,
			Narrow = 0x01
		}

		public struct Message
		{
			/// <summary>
			/// Fills an already checked-out buffer in place. The layout is header twice, length 12,
			/// two command bytes, focus LSB/MSB, zoom LSB/MSB, two zero bytes and a checksum. The
			/// buffer must hold at least 12 bytes.
			/// </summary>
			public static void GetMessage(byte command1, byte command2, byte fixFocusLSB, byte fixFocusMSB, byte fixZoomLSB, byte fixZoomMSB, ref IPtzCommandBuffer FormatedMessage)
			{
				// The checksum is the byte sum of positions 0–10 modulo 256; the two zero bytes
				// add nothing. For GotoZoom(20000): 472 + 0x98 + 0x20 + 0x4E = 734, and 734 % 256
				// = 0xDE.
				byte command3 = (byte)((Ophir.COMMAND_HEADER * 2 + COMMAND_MESSAGE_LENGTH + command1 + command2 + fixFocusLSB + fixFocusMSB + fixZoomLSB + fixZoomMSB) % 256);

				FormatedMessage.Buffer[0] = Ophir.COMMAND_HEADER;
				FormatedMessage.Buffer[1] = Ophir.COMMAND_HEADER;
				FormatedMessage.Buffer[2] = Ophir.COMMAND_MESSAGE_LENGTH;
				FormatedMessage.Buffer[3] = command1;
				FormatedMessage.Buffer[4] = command2;
				FormatedMessage.Buffer[5] = fixFocusLSB;
				FormatedMessage.Buffer[6] = fixFocusMSB;
				FormatedMessage.Buffer[7] = fixZoomLSB;
				FormatedMessage.Buffer[8] = fixZoomMSB;
				FormatedMessage.Buffer[9] = 0x00;
				FormatedMessage.Buffer[10] = 0x00;
				FormatedMessage.Buffer[11] = command3;
				FormatedMessage.ValidSize = COMMAND_MESSAGE_LENGTH;
			}
		}
		#endregion

		#region - Class attributes -
		/// <summary>
		/// Holds the response frame being assembled. Between calls m_UsedIncomingData stays in
		/// 0–13, because reaching 14 always triggers a reset.
		/// </summary>
		private readonly byte[] m_IncomingData = new byte[RESPONSE_MESSAGE_LENGTH];
		private int m_UsedIncomingData;

		/// <summary>
		/// The fields are filled by ProcessResponse and exposed read-only through the interface
		/// properties.
		/// </summary>
		protected class OphirControlerMessage : IPtzControlDriverMessage
		{
			public IPtzControlDriverMessageType m_MessageType;
			public DateTime m_Timestamp;
			public object m_Value;

			public IPtzControlDriverMessageType MessageType { get { return m_MessageType; } }
			public DateTime TimeStamp { get { return m_Timestamp; } }
			public object Value { get { return m_Value; } }
		}

		/// <summary>
		/// Stays 1 until Initialize replaces it.
		/// </summary>
		private uint m_PtzId = 0x01;

		private bool m_GotPositionMessage;

		#endregion

		#region  - OphirZoom -
		private readonly IThreadManager m_ThreadManager;
		/// <summary>
		/// Bit values for the command bytes. The 0x98 and 0xE0 used in GotoZoom and GotoFocus are
		/// combinations of them.
		/// </summary>
		private const byte OphirZoomIn = 0x01;
		private const byte OphirZoomOut = 0x02;
		private const byte OphirFocusFar = 0x20;
		private const byte OphirFocusNear = 0x40;
		private const byte OphirFixZoom = 0x08;
		private const byte OphirFixZoomCmd = 0x10;
		private const byte OphirFixFocus = 0x20;
		private const byte OphirFixFocusCmd = 0x40;
		private const byte OphirCmdResp = 0x80;
		private bool m_OphirZoomThreadRunning;
		private int m_OphirZoomThreadId = -1;
		/// <summary>
		/// Zoom and Shutdown produce into this unbounded queue, and OphirZoomThread is the only
		/// consumer.
		/// </summary>
		private readonly BlockingCollection<OphirZoomCommand> m_ZoomCommandQueue = new BlockingCollection<OphirZoomCommand>();
		private const ushort MIN_ABSOLUTE_ZOOM_VALUE = 16002;					
		private const ushort MAX_ABSOLUTE_ZOOM_VALUE = 25513;					
		/// <summary>
		/// In milliseconds, used both for the idle pause after a None and as the period between
		/// repeated zoom steps.
		/// </summary>
		private const int THREAD_WAIT_PERIOD = 100;

		/// <summary>
		/// default(OphirZoomCommand).Zoom is OphirZoom.None (0), which is what a failed TryTake
		/// leaves in the worker.
		/// </summary>
		private readonly struct OphirZoomCommand
		{
			public OphirZoomCommand(OphirZoom zoom)
			{
				Zoom = zoom;
			}

			public OphirZoom Zoom { get; }
		}

		/// <summary>
		/// maxZoom selects the wait mode. When it is false, the loop blocks on Take for the next
		/// request. When it is true, the loop polls with TryTake and repeats the last command every
		/// 100 ms until the sensor or lens reaches its end. VideoSensor and SendDataToSerialAction
		/// must be assigned before any non-None command arrives, since every such pass reads or
		/// calls them.
		/// </summary>
		private void OphirZoomThread()
		{
			bool newData;
			bool maxZoomIn = false;
			bool maxZoomOut = false;
			bool maxZoom = false;
			int cantZoomIn = 0;
			int cantZoomOut = 0;
			int prevZoomPosition = 0;

			OphirZoomCommand ophirZoomCommand = default(OphirZoomCommand);

			while (m_OphirZoomThreadRunning)
			{
				OphirZoomCommand ophirZoomCommandTemp;

				if (!maxZoom)
				{
					ophirZoomCommandTemp = m_ZoomCommandQueue.Take();
					newData = true;
				}
				else
				{
					newData = m_ZoomCommandQueue.TryTake(out ophirZoomCommandTemp);
				}

				// A None taken while idle only resets the stall state; no stop frame is sent. A
				// None arriving while repeating, with maxZoom true, reaches the switch's default
				// case and sends the stop frame.
				if (ophirZoomCommandTemp.Zoom == OphirZoom.None && maxZoom == false)
				{
					Thread.Sleep(THREAD_WAIT_PERIOD);
					maxZoomIn = false;
					maxZoomOut = false;
					cantZoomIn = 0;
					cantZoomOut = 0;
					continue;
				}

				// When TryTake finds nothing, newData is false, and the previous command keeps
				// being repeated.
				if (newData)
				{
					DebugConsole(string.Format("PtzManager::OphirZoomThread: Received new data! Zoom Direction: {0}",
						ophirZoomCommandTemp.Zoom));
					ophirZoomCommand = ophirZoomCommandTemp;
				}

				switch (ophirZoomCommand.Zoom)
				{
					case OphirZoom.Narrow:

						if (maxZoomOut == false)
						{
							// The stall test uses the zoom position stored by ProcessResponse. The
							// counter is post-incremented, so the fourth step whose position
							// matches the previous one since the last reset sets maxZoomOut. Steps
							// with a changed position do not clear the counter.
							if (prevZoomPosition == m_PtzPositionInfo.ZoomPosition)
							{
								if (cantZoomIn++ >= 3)
								{
									maxZoomOut = true;
									cantZoomIn = 0;
								}
							}
							SendSerialCommand(CameraZoom(OphirZoom.Narrow));
							maxZoomIn = false;
						}
						else
						{
							// Once the lens has stalled, each Narrow step adds 8191 to the
							// sensor's precise zoom, capped at 65535. For example, 0 goes to 8191,
							// 16382 and so on until 65528, and the next step gives 65535.
							int preciseZoom = (VideoSensor.PreciseZoom + 8191) < 65535 ? (VideoSensor.PreciseZoom + 8191) : 65535;
							VideoSensor.GotoPosition(false, new Dictionary<VideoSensorCommand, int>() { { VideoSensorCommand.ZOOM, preciseZoom } });
						}
						break;

					case OphirZoom.Wide:

						// Zooming out first undoes precise zoom in steps of 8191, floored at 0.
						// The lens is driven wide only when the precise zoom is already 0.
						int preciseZoomValue = VideoSensor.PreciseZoom;

						if (preciseZoomValue > 0)
						{
							int preciseZoom = (preciseZoomValue - 8191) > 0 ? (preciseZoomValue - 8191) : 0;
							VideoSensor.GotoPosition(false, new Dictionary<VideoSensorCommand, int>() { { VideoSensorCommand.ZOOM, preciseZoom } });
						}
						else
						{
							if (prevZoomPosition == m_PtzPositionInfo.ZoomPosition)
							{
								if (cantZoomOut++ >= 3)
								{
									maxZoomIn = true;
									cantZoomOut = 0;
								}
							}

							SendSerialCommand(CameraZoom(OphirZoom.Wide));
							// Driving the lens wide clears maxZoomOut, so the next Narrow request
							// drives the lens again before touching the sensor.
							maxZoomOut = false;
						}

						break;
					default:
						// Reached for None while repeating, including a None queued by Shutdown,
						// and sends the all-zero stop frame.
						SendSerialCommand(CameraStop());
						break;
				}
				prevZoomPosition = m_PtzPositionInfo.ZoomPosition;

				// Because && binds tighter than ||, Narrow keeps repeating while PreciseZoom is
				// below 65535. Wide keeps repeating until a lens stall sets maxZoomIn. Any other
				// command returns the loop to blocking.
				maxZoom = (VideoSensor.PreciseZoom < 65535 && (ophirZoomCommand.Zoom == OphirZoom.Narrow) || (!maxZoomIn && ophirZoomCommand.Zoom == OphirZoom.Wide));

				Thread.Sleep(THREAD_WAIT_PERIOD);
			}
		}

		/// <summary>
		/// Returns true once Shutdown has cleared the running flag, and false while the worker is
		/// meant to run.
		/// </summary>
		private bool StopOphirZoomHandler(int threadId, Exception exception)
		{
			return !m_OphirZoomThreadRunning;
		}

		private void DebugConsole(string message)
		{
			// Debug text is logged only when m_LogLevel is above 0.
			if (m_LogLevel > 0)
			{
				IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.INFO, "Ophir : {0}", message);
			}
		}

		/// <summary>
		/// Writes the frame straight to the serial action using m_Source, bypassing the
		/// command-list path used by the public methods.
		/// </summary>
		private void SendSerialCommand(IPtzCommandBuffer msg)
		{
			DebugConsole("Send Zoom message: " + BitConverter.ToString(msg.Buffer, 0, msg.ValidSize));
			SendDataToSerialAction.Invoke(m_Source, msg.Buffer, msg.ValidSize);
		}

		#endregion - OphirZoom -


		protected void ProcessResponse(ref List<IPtzControlDriverMessage> messageList)
		{
			// Zoom is little-endian in bytes 3 (low) and 4 (high). For example, 0x20 and 0x4E give
			// 20000. The stored value feeds the zoom thread's stall test.
			uint uiResult = (uint)(m_IncomingData[4] << 8 | m_IncomingData[3]);
			messageList.Add(new OphirControlerMessage() { m_MessageType = IPtzControlDriverMessageType.ZOOM_POSITION, m_Timestamp = DateTime.UtcNow, m_Value = uiResult });
			m_PtzPositionInfo.ZoomPosition = (int)uiResult;

			uiResult = (uint)(m_IncomingData[6] << 8 | m_IncomingData[5]);
			messageList.Add(new OphirControlerMessage() { m_MessageType = IPtzControlDriverMessageType.FOCUS_POSITION, m_Timestamp = DateTime.UtcNow, m_Value = uiResult });
			m_PtzPositionInfo.FocusPosition = (int)uiResult;
			
			// Byte 12 is reported as DEVICE_TYPE and logged as the software version. Pan and tilt
			// are always reported as 0.
			uiResult = m_IncomingData[12];
			messageList.Add(new OphirControlerMessage() { m_MessageType = IPtzControlDriverMessageType.PAN_POSITION, m_Timestamp = DateTime.UtcNow, m_Value = 0 });
			messageList.Add(new OphirControlerMessage() { m_MessageType = IPtzControlDriverMessageType.TILT_POSITION, m_Timestamp = DateTime.UtcNow, m_Value = 0 });
			messageList.Add(new OphirControlerMessage() { m_MessageType = IPtzControlDriverMessageType.DEVICE_TYPE, m_Timestamp = DateTime.UtcNow, m_Value = uiResult });


			DebugConsole("\n\nNew position : Zoom = " + m_PtzPositionInfo.ZoomPosition
								+ ", Focus = " + m_PtzPositionInfo.FocusPosition
								+ ", Ophir sw version = " + uiResult + "\n");

			m_GotPositionMessage = true;
		}

		/// <summary>
		/// The checksum is the low byte of the sum of bytes 0–12, compared with byte 13. With a bad
		/// header or checksum the frame is dropped and logged only when m_LogLevel is above 0. The
		/// count is reset in every case, so the next byte starts a new frame.
		/// </summary>
		private void TryProcessMessage(ref List<IPtzControlDriverMessage> messageList)
		{
			if (m_IncomingData[0] == COMMAND_RESPONSE && m_IncomingData[1] == COMMAND_RESPONSE)
			{
				int uiCheckSum = 0x0000;
				for (int index = 0; index < (RESPONSE_MESSAGE_LENGTH - 1); index++)
				{
					uiCheckSum += m_IncomingData[index];
				}
				if ((uiCheckSum & 0x00FF) == m_IncomingData[RESPONSE_MESSAGE_LENGTH - 1])
				{
					ProcessResponse(ref messageList);
				}
				else
				{
					if (m_LogLevel > 0)
					{
						IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.INFO, "Invalid Checksum {0:X2} != {1:X2}",
							uiCheckSum, m_IncomingData[RESPONSE_MESSAGE_LENGTH - 1]);
					}
				}
			}
			else
			{
				if (m_LogLevel > 0)
				{
					IonLogger.GetInstance().Log(TraceModule.PTZ_SERVICE, TraceLevel.INFO, "Invalid Header for Response {0:X2} != {1:X2} or {2:X2} != {3:X2}",
						m_IncomingData[0], COMMAND_RESPONSE, m_IncomingData[1], COMMAND_RESPONSE);
				}
			}
			m_UsedIncomingData = 0;
		}

		/// <summary>
		/// Outgoing frames start with 0xE6 and incoming ones with 0xE5. Command frames are 12 bytes
		/// and responses are 14.
		/// </summary>
		private const byte COMMAND_HEADER = 0xE6;
		private const byte COMMAND_RESPONSE = 0xE5;
		private const int COMMAND_MESSAGE_LENGTH = 12;
		private const int RESPONSE_MESSAGE_LENGTH = 14;

		public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;
	}

	/// <summary>
	/// A DranetiaD variant whose constructor sets m_HigherPresetId to 254 and which overrides the
	/// highest programmable preset id.
	/// </summary>
	public class ValladexDranetiaD : DranetiaD
	{
		public ValladexDranetiaD(string source, SimpleObjectPool<PtzCommandBufferList> BufferListPool, SimpleObjectPool<IPtzCommandBuffer> BufferPool)
			: base(source, BufferListPool, BufferPool)
		{
			m_HigherPresetId = 254;
		}

		[PropertyAttribute(ComponentAttributeName = "#.highestprogrammablepresetid", IsPublic = true, ReadOnly = true, ReadAccess = IonRole.User, HttpServiceName = "io", ServiceName = "PtzManager", IsExportable = false)]
		public override int HighestProgrammablePresetId
		{
			get
			{
				// When m_OverridedNumberOfProgrammablePresets is set (not -1), the highest id is
				// that value minus one; for example, 64 gives 63. Otherwise the result is 31.
				if (m_OverridedNumberOfProgrammablePresets != -1) return m_OverridedNumberOfProgrammablePresets - 1;

				return 31;
			}
		}
	}
}

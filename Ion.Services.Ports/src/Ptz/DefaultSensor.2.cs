/*
 * Serves as a sensor driver that builds no commands and reports no capabilities. Every read-only
 * getter yields 0, false or null. Every command builder returns null or its type's default value,
 * and the limit queries return false with zeroed outputs. The only state it keeps is MaxPanSpeed
 * and MaxTiltSpeed, settable auto-properties that start at 0. SupportsPositionQuerying,
 * QueryPosition, ProcessIncommingData, GotoPosition and QueryVersion are virtual, so a derived
 * sensor can replace just those.
 */
using Ion.Services.Ports.Common;
using Ion.Framework;
using System;
using System.Collections.Generic;
using Ion.Services;
using Ion.Services.Ports;
using Ion.Services.Media;
using Ion.Protocols;

#pragma warning disable CS1591
#pragma warning disable CS0649

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// The members implement IPtzControlDriver directly rather than overriding base members. A
    /// derived class can override only the ones marked virtual.
    /// </summary>
    public class DefaultSensor: BasePtzControlDriver, IPtzControlDriver
	{
		public event Action<List<IPtzControlDriverMessage>> OnNewVirtualMessages;
		/// <summary>
		/// Both ids are ignored, so PtzId and PtzSubId still read 0 after initialization, whatever
		/// values were passed.
		/// </summary>
		public void Initialize(int ptzId,int ptzSubId)
		{
        }
        /// <summary>
        /// Yields null, so code that reads members of Protocol has to check for null first.
        /// </summary>
        public PtzProtocol Protocol
        {
            get {
                return null;
            }
        }
        public int PtzId
		{
			get { return default(int); }
		}
		public int PtzSubId
		{
			get { return default(int); }
		}
        public string Addon
		{
			get { return null; }
		}
        /// <summary>
        /// Every Property attribute in this class publishes its value to the PtzManager service
        /// under the io HTTP service with viewer-level read access. Each one uses a different
        /// component attribute name.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.highestprogrammablepresetid", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int HighestProgrammablePresetId
        {
			get { return default(int); }
		}
        /// <summary>
        /// Reports 0 presets. LowerPresetId and HigherPresetId below also read 0, as do the preset
        /// tour and auxiliary counts.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.maxnumberofpresets", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int MaximumNumberOfPresets
        {
			get { return default(int); }
		}
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.maxnumberofpresettours", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int MaximumNumberOfPresetTours
        {
			get { return default(int); }
		}
        /// <summary>
        /// Unlike the other capability values, this one and MaxTiltSpeed are auto-properties with
        /// setters. They read 0 until an outside caller assigns them, since nothing in this class
        /// does.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.maxpanspeed", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int MaxPanSpeed
        {
			get; set;
		}
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.maxtiltspeed", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int MaxTiltSpeed
        {
			get; set;
		}
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.maxzoomspeed", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int MaxZoomSpeed
        {
			get { return default(int); }
		}
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.maxfocusspeed", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public int MaxFocusSpeed
        {
			get { return default(int); }
		}
		[Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.lowerpresetid", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
		public int LowerPresetId
		{
			get { return default(int); }
		}
		[Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.higherpresetid", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
		public int HigherPresetId
		{
			get { return default(int); }
		}
        /// <summary>
        /// All four support flags, this one and EFlip, Reverse and Auxiliary, read false.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.homesupported", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public bool HomePositionSupported
        {
			get { return default(bool); }
		}
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.eflipsupported", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public bool EFlipSupported
        {
			get { return default(bool); }
		}
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.reversesupported", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public bool ReverseSupported
        {
			get { return default(bool); }
		}
		[Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.auxiliarysupported", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
		public bool AuxiliarySupported
		{
			get { return default(bool); }
		}
		[Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.auxiliarycount", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
		public int MaximumNumberOfAuxiliary
		{
			get { return default(int); }
		}
        /// <summary>
        /// Virtual and false here. A derived sensor that supports position queries would override
        /// this together with QueryPosition.
        /// </summary>
        [Property(HttpServiceName = "io", ServiceName = "PtzManager", ComponentAttributeName = "#.supportspositionquerying", IsCodeDefined = true, IsExportable = false, IsPublic = true, ReadAccess = AccessLevels.ViewerLevel)]
        public virtual bool SupportsPositionQuerying
        {
            get { return default(bool); }
        }
        public IPtzCommandBuffer SetHomePosition()
        {
            return default(IPtzCommandBuffer);
        }
        public IPtzCommandBuffer MoveToHomePosition()
        {
            return default(IPtzCommandBuffer);
        }
        /// <summary>
        /// Both Move overloads ignore every argument. That includes the focus and iris commands and
        /// values taken by the longer overload.
        /// </summary>
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom)
        {
            return default(PtzCommandBufferList);
        }
        public PtzCommandBufferList Move(PtzMoveCommand moveCommands, int pan, int tilt, PtzZoomCommand zoomCommands, int zoom, PtzFocusCommand focusCommands, int focus, PtzIrisCommand irisCommand, int iris)
        {
            return default(PtzCommandBufferList);
        }
        public PtzCommandBufferList Iris(PtzIrisCommand irisCommand, int iris)
		{
			return default(PtzCommandBufferList);
		}
		public PtzCommandBufferList Zoom(PtzZoomCommand zoomCommand, int zoom)
		{
			return default(PtzCommandBufferList);
		}
		/// <summary>
		/// The position argument is not read, and no buffer is produced.
		/// </summary>
		public IPtzCommandBuffer ZoomQueryResponse(int position)
		{
			return null;
		}
		public PtzCommandBufferList Focus(PtzFocusCommand focusCommand, int speed)
		{
			return default(PtzCommandBufferList);
		}
		/// <summary>
		/// Assigns neither ref argument, so the caller gets back exactly what it passed in. For
		/// example, passing 1 and 64 leaves 1 and 64.
		/// </summary>
		public void PresetRange(ref int lowerPresetId, ref int higherPresetId)
		{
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
        /// <summary>
        /// The keypad list is never read, so an empty list and a null list give the same result.
        /// </summary>
        public PtzCommandBufferList SendKeyPadCommand(List<PtzKeyPadCommand> keypadCommands)
		{
			return default(PtzCommandBufferList);
		}
		/// <summary>
		/// The command string is not parsed or sent. The result is the default IPtzCommandBuffer.
		/// </summary>
		public IPtzCommandBuffer RawCommand(string command)
		{
			return default(IPtzCommandBuffer);
		}
		public IPtzCommandBuffer SetCameraType(PtzCameraType cameraType)
		{
			return default(IPtzCommandBuffer);
		}
		/// <summary>
		/// TriggerAutoFocus and the four auto focus and iris switches each return the default
		/// PtzCommandBufferList.
		/// </summary>
		public PtzCommandBufferList TriggerAutoFocus()
		{
			return default(PtzCommandBufferList);
		}
        public PtzCommandBufferList AutoFocus()
		{
			return default(PtzCommandBufferList);
		}
        public PtzCommandBufferList AutoIris()
		{
			return default(PtzCommandBufferList);
		}
		public PtzCommandBufferList AutoFocusOff()
		{
			return default(PtzCommandBufferList);
		}
		public PtzCommandBufferList AutoIrisOff()
		{
			return default(PtzCommandBufferList);
		}
		public IPtzCommandBuffer GetStatus()
		{
			return default(IPtzCommandBuffer);
		}
        public virtual PtzCommandBufferList QueryPosition()
        {
            return default(PtzCommandBufferList);
        }
        public IPtzCommandBuffer QuerySensorPosition()
		{
			return null;
		}
        /// <summary>
        /// Neither data nor dataLen is read. decodedMessages comes back null rather than an empty
        /// list, so a caller iterating it needs a null check.
        /// </summary>
        public virtual void ProcessIncommingData(byte[] data, uint dataLen, out List<IPtzControlDriverMessage> decodedMessages)
		{
			decodedMessages = null;
		}
        /// <summary>
        /// The Values dictionary is not read. Any mix of position elements gives the default
        /// command list.
        /// </summary>
        public virtual PtzCommandBufferList GotoPosition(Dictionary<PtzPositionElement, int> Values)
		{
			return default(PtzCommandBufferList);
		}
		public virtual PtzCommandBufferList QueryVersion()
		{
			return default(PtzCommandBufferList);
		}
		public IPtzCommandBuffer SetNorth()
		{
			return default(IPtzCommandBuffer);
		}
		public IPtzCommandBuffer ClearNorth()
		{
			return default(IPtzCommandBuffer);
		}
		/// <summary>
		/// C# requires every out parameter to be assigned before returning, which is why both
		/// limits are set to 0 even though false is returned. GetTiltLimits and GetStepAngle follow
		/// the same rule.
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
		/// <summary>
		/// An iris timeout of 0 is returned regardless of state.
		/// </summary>
		public int GetIrisTimeout()
		{
			return default(int);
		}
        /// <summary>
        /// The id and both flags are ignored. Setting and clearing any auxiliary gives the same
        /// default buffer.
        /// </summary>
        public IPtzCommandBuffer Auxiliary(int id, bool setAuxiliary, bool persist)
        {
            return default(IPtzCommandBuffer);
        }
    }
}

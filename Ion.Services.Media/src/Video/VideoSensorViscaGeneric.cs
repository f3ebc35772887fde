/*
 * Drives a camera sensor by forwarding zoom, focus, autofocus and configuration to the shared
 * m_base object as named values. Zoom and Focus with a speed, and Move, turn each command and
 * speed into a UInt32 step through ProcessZoom and ProcessFocus, which carry direction in the
 * sign. The steps are collected in one dictionary and sent in a single SendCommandsToDestination
 * call. Any manual focus step with a non-zero speed first switches autofocus off, both in the
 * stored value and in the same batch. Configuration goes out through
 * m_base.SetConfigToDestination, with AutoFocus as the only default property.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using Ion.Framework;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Generic VISCA sensor
    /// </summary>
    public class VideoSensorViscaGeneric : VideoSensorCommon
    {
        /// <summary>
        /// Shared by all instances and handed to the base constructor as a read-only wrapper; it
        /// lists the pan/tilt commands and stop, with no zoom or focus command types.
        /// </summary>
        protected static readonly List<PtzCommandType> m_SupportedPtzCommands = new List<PtzCommandType>
        {
            PtzCommandType.PtzAbsolutePanTilt,
            PtzCommandType.PtzRelativePanTilt,
            PtzCommandType.PtzContinuousPanTilt,
            PtzCommandType.PtzStop
        };

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="videoSensorBase"></param>
        public VideoSensorViscaGeneric(VideoSensorBase videoSensorBase)
            : base(videoSensorBase, m_SupportedPtzCommands.AsReadOnly())
        {}

        #endregion // Constructor

        /// <summary>
        /// SupportedImagingFeatures
        /// </summary>
        public override ImagingFeatures SupportedImagingFeatures
        {
            // Reports only white balance and sharpen, without combining anything from the base
            // class.
            get { return ImagingFeatures.WhiteBalance | ImagingFeatures.Sharpen; }
        }

        /// <summary>
        /// SupportedImagingMoveOptions
        /// </summary>
        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get { return ImagingMoveOptions.Zoom | ImagingMoveOptions.Shutter | ImagingMoveOptions.Gain | ImagingMoveOptions.Focus; }
        }

        /// <summary>
        /// SensorFormatPossibleValues
        /// </summary>
        public override string SensorFormatPossibleValues
        {
            // Offers whatever formats the referenced video input lists; this class applies no
            // filtering.
            get { return m_base.ReferencedVideoInput().DigitalInputFormatValues; }
        }

        #region Local properties

        /// <summary>
        /// AutoFocus
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.autofocus", ReadAccess = IonRole.Poweruser, WriteAccess = IonRole.Poweruser, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual bool AutoFocus
        {
            get { return m_base.AutoFocus; }
            set { m_base.AutoFocus = value; }
        }

        /// <summary>
        /// UseForPtz
        /// </summary>
        public override bool UseForPtz
        {
            get { return true; }
        }


        /// <summary>
        /// UseTransparentSerialPort
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.usetransparentserialport", ReadAccess = IonRole.Poweruser, WriteAccess = IonRole.Poweruser, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ExportOrder = 10)]
        public virtual bool UseTransparentSerialPort
        {
            get { return m_base.UseTransparentSerialPort; }
            set { m_base.UseTransparentSerialPort = value; }
        }

        /// <summary>
        /// TransparentSerialPortInstance
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.transparentserialportinstance", ReadAccess = IonRole.Poweruser, WriteAccess = IonRole.Poweruser, HttpServiceName = "media", ServiceName = "VideoInputManagerService")]
        public virtual string TransparentSerialPortInstance
        {
            // There is no setter, so the value comes only from m_base.
            get { return m_base.TransparentSerialPortInstance; }
        }

        #endregion // Local properties

        /// <summary>
        /// CurrentAutoFocus
        /// </summary>
        public override bool CurrentAutoFocus { get { return AutoFocus; } }
        /// <summary>
        /// CurrentAutoIris
        /// </summary>
        public override bool CurrentAutoIris { get { return false; } }

        #region Config

        /// <summary>
        /// GetConfigFromDestination
        /// </summary>
        /// <param name="valuesList"></param>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }

        /// <summary>
        /// SetConfigToDestination
        /// </summary>
        /// <param name="propNameList"></param>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // With no list, AutoFocus is the only property sent.
            if (propNameList == null)
            {
                propNameList = new PropertyNameList();

                propNameList.AddPropertyName("AutoFocus");
            }

            // The list goes straight to m_base rather than to the base class method.
            m_base.SetConfigToDestination(propNameList);
        }

        #endregion // Config

        #region PTZ

        /// <summary>
        /// Zoom
        /// </summary>
        /// <param name="Command"></param>
        public override void Zoom(PtzZoomCommand Command)
        {
            // Fixed-speed zoom works as follows: stop-like commands send 0, Tele sends 1 and Wide
            // sends UInt32.MaxValue, which is the unsigned form of -1. Any other command sends 0.
            UInt32 iSpeed = 0;
            switch (Command)
            {
                case PtzZoomCommand.PtzZoomStop:
                case PtzZoomCommand.PtzRelativeZoom:
                case PtzZoomCommand.PtzFocalLengthAbsolute:
                    iSpeed = 0;
                    break;
                case PtzZoomCommand.PtzZoomTele:
                    iSpeed = 1;
                    break;
                case PtzZoomCommand.PtzZoomWide:
                    iSpeed = UInt32.MaxValue;
                    break;
                default:
                    break;
            }

            // This overload sends the value under the key "Zoom", while the speed overloads use
            // "Zoom_W_Speed".
            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            Cmds.Add("Zoom", iSpeed);
            m_base.SendCommandsToDestination(Cmds);
        }

        /// <summary>
        /// Zoom
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Speed"></param>
        public override void Zoom(PtzZoomCommand Command, Int32 Speed)
        {
            // Unlike the single-argument overload, a relative zoom adds no entry here, so an empty
            // dictionary is sent.
            Dictionary<string, object> pCmds = new Dictionary<string, object>();
            ProcessZoom(Command, Speed, ref pCmds);
            m_base.SendCommandsToDestination(pCmds);
        }


        /// <summary>
        /// Focus
        /// </summary>
        /// <param name="Command"></param>
        public override void Focus(PtzFocusCommand Command)
        {
            UInt32 iSpeed = 0;
            Dictionary<string, object> Cmds = new Dictionary<string, object>();

            // Before any focus step, autofocus is cleared on m_base through the property, and the
            // false value is queued so it reaches the destination in the same send as the step.
            if (AutoFocus)
            {
                AutoFocus = false;
                Cmds.Add("AutoFocus", AutoFocus);
            }

            // Near sends 1, Far sends UInt32.MaxValue, and stop-like or unlisted commands send 0,
            // all under the key "Focus".
            switch (Command)
            {
                case PtzFocusCommand.PtzFocusStop:
                case PtzFocusCommand.PtzRelativeFocus:
                case PtzFocusCommand.PtzFocalLengthAbsolute:
                    iSpeed = 0;
                    break;
                case PtzFocusCommand.PtzFocusNear:
                    iSpeed = 1;
                    break;
                case PtzFocusCommand.PtzFocusFar:
                    iSpeed = UInt32.MaxValue;
                    break;
                default:
                    break;
            }

            Cmds.Add("Focus", iSpeed);
            m_base.SendCommandsToDestination(Cmds);
        }

        /// <summary>
        /// Focus
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="Speed"></param>
        public override void Focus(PtzFocusCommand Command, Int32 Speed)
        {
            Dictionary<string, object> pCmds = new Dictionary<string, object>();
            ProcessFocus(Command, Speed, ref pCmds);
            m_base.SendCommandsToDestination(pCmds);
        }

        /// <summary>
        /// Move
        /// </summary>
        /// <param name="ZoomCommand"></param>
        /// <param name="ZoomSpeed"></param>
        /// <param name="FocusCommand"></param>
        /// <param name="FocusSpeed"></param>
        /// <param name="IrisCommand"></param>
        public override void Move(PtzZoomCommand ZoomCommand, Int32 ZoomSpeed, PtzFocusCommand FocusCommand, Int32 FocusSpeed, PtzIrisCommand IrisCommand)
        {
            // Both helpers fill one dictionary. Their keys ("Zoom_W_Speed", "AutoFocus",
            // "Focus_W_Speed") never overlap, so Add does not throw, and zoom and focus reach the
            // destination in one send.
            Dictionary<string, object> Cmds = new Dictionary<string, object>();
            ProcessZoom(ZoomCommand, ZoomSpeed, ref Cmds);
            ProcessFocus(FocusCommand, FocusSpeed, ref Cmds);
            m_base.SendCommandsToDestination(Cmds);
        }
#endregion // PTZ

#region Local methods

        /// <summary>
        /// SetAutoFocus
        /// </summary>
        /// <param name="On"></param>
        public override void SetAutoFocus(bool On)
        {
            // Nothing is sent or persisted when the requested state already matches; otherwise
            // only AutoFocus is pushed to the destination and then passed to Persist.
            if (AutoFocus != On)
            {
                AutoFocus = On;
                PropertyNameList propNameList = new PropertyNameList();
                propNameList.AddPropertyName("AutoFocus");
                SetConfigToDestination(propNameList);
                Persist(new PropertyNameList("AutoFocus"));
            }
        }

        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            // The reset request goes out first and the default list from
            // SetConfigToDestination(null) follows, so the stored configuration is sent again
            // after the reset.
            PropertyNameList propNameList = new PropertyNameList();
            propNameList.AddPropertyName("Reset");
            SetConfigToDestination(propNameList);
            SetConfigToDestination(null);

            // Set the privacy properties too
            foreach (IVideoPtzPrivacy privacy in m_base.ReferencedVideoInput().Base.VideoPtzPrivacyList)
            {
                // Each privacy entry of the referenced video input is asked, in list order, to
                // send its configuration with a null list.
                privacy.SetConfigToDestination(null);
            }
        }

        #endregion // Local methods

        #region Processing

        private void ProcessZoom(PtzZoomCommand Command, Int32 Speed, ref Dictionary<string, object> Cmds)
        {
            UInt32 iSpeed = 0;

            // A relative zoom adds no entry at all; every other command adds exactly one
            // "Zoom_W_Speed" value, which is 0 when Speed is 0.
            if (Command != PtzZoomCommand.PtzRelativeZoom)
            {
                if (Speed == 0)
                {
                    iSpeed = 0;
                }
                else
                {
                    switch (Command)
                    {
                        case PtzZoomCommand.PtzZoomStop:
                        case PtzZoomCommand.PtzFocalLengthAbsolute:
                        case PtzZoomCommand.PtzRelativeZoom:
                            iSpeed = 0;
                            break;
                        case PtzZoomCommand.PtzZoomTele:
                            // Maps the magnitude of Speed to a step of (|Speed| * 8 + 92) / 100
                            // with integer division: 1 gives 1, 50 gives 492 / 100 = 4 and 100
                            // gives 892 / 100 = 8. Math.Abs throws OverflowException for
                            // Int32.MinValue.
                            iSpeed = (UInt32)((Math.Abs(Speed) * 8 + 92) / 100);
                            break;
                        case PtzZoomCommand.PtzZoomWide:
                            // Wide negates the step, and the cast wraps it to the top of the
                            // UInt32 range: a step of 4 becomes UInt32.MaxValue - 3. This matches
                            // the sign convention of the fixed-speed overload.
                            iSpeed = (UInt32)(0 - (Math.Abs(Speed) * 8 + 92) / 100);
                            break;
                        default:
                            break;
                    }
                }

                Cmds.Add("Zoom_W_Speed", iSpeed);
            }
        }

        private void ProcessFocus(PtzFocusCommand Command, Int32 Speed, ref Dictionary<string, object> Cmds)
        {
            UInt32 iSpeed = 0;

            if (Command != PtzFocusCommand.PtzRelativeFocus)
            {
                if (Speed == 0)
                {
                    iSpeed = 0;
                }
                else
                {
                    // Autofocus is cleared only for a non-zero speed on a non-relative command, so
                    // a call with Speed 0 leaves it on.
                    if (AutoFocus)
                    {
                        AutoFocus = false;
                        Cmds.Add("AutoFocus", AutoFocus);
                    }

                    switch (Command)
                    {
                        case PtzFocusCommand.PtzFocusStop:
                        case PtzFocusCommand.PtzRelativeFocus:
                        case PtzFocusCommand.PtzFocalLengthAbsolute:
                            iSpeed = 0;
                            break;
                        case PtzFocusCommand.PtzFocusNear:
                            // Uses the same step formula as ProcessZoom: Near with Speed 100 gives
                            // 8, and Far gives the wrapped negative value UInt32.MaxValue - 7.
                            iSpeed = (UInt32)((Math.Abs(Speed) * 8 + 92) / 100);
                            break;
                        case PtzFocusCommand.PtzFocusFar:
                            iSpeed = (UInt32)(0 - (Math.Abs(Speed) * 8 + 92) / 100);
                            break;
                        default:
                            break;
                    }
                }

                // The value is added under "Focus_W_Speed", which differs from the "Focus" key
                // used by the fixed-speed Focus overload.
                Cmds.Add("Focus_W_Speed", iSpeed);
            }
        }

        private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object> Cmds)
        {
        }

        #endregion // Processing
    }
}

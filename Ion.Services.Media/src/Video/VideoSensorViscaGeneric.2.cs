/*
 * Turns zoom, focus, iris, autofocus and reset requests for a camera sensor into dictionaries of
 * worker command strings and passes them to CreatePtzCommand. Each public PTZ method builds a
 * fresh dictionary, seeds it with AddToSupportedPtzCmdDict under its command key, and lets the
 * private Process helpers write the actual command lines before dispatch. The static constructor
 * fixes which PTZ command types the class lists as supported. The autofocus flag is shared: the
 * AutoFocus setter and SetAutoFocus both write it, and AutoFocus and CurrentAutoFocus both read it
 * back.
 */
using Ion.Common;
using Ion.Common.Generics;
using Ion.Framework;
using Ion.Framework.Diagnostics.Tracing;
using Ion.Framework.Enum;
using Ion.Framework.Extensions;
using Ion.Framework.Logging;
using System.Collections.Generic;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Imaging features, move options and sensor format values all come back as null here, so
    /// callers reading them must handle null.
    /// </summary>
    public class VideoSensorViscaGeneric : VideoSensorCommon 
    {
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                return null;
            }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                return null;
            }
        }

        static VideoSensorViscaGeneric()
        {
            // Assigned once, when the type is first used, and not changed anywhere in this class.
            m_SupportedPtzCommands = new List<PtzCommandType> { PtzCommandType.ZOOM, PtzCommandType.FOCUS, PtzCommandType.AUTOFOCUSSTART, PtzCommandType.RESET };
        }

        public override string SensorFormatPossibleValues
        {
            get
            {
                return null;
            }
        }


        [Property(
            ComponentAttributeName = "#.autofocus",
            ReadAccess = Privilege.Service,
            WriteAccess = Privilege.Service,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true
            )]
        public virtual bool AutoFocus
        {
            get
            {
                return m_AutoFocus;
            }
            set
            {
                m_AutoFocus = value;
            }
        }

        public override bool UseForPtz
        {
            get
            {
                return m_UseForPtz;
            }
        }

        [Property(
            ComponentAttributeName = "#.usetransparentserialport",
            ReadAccess = Privilege.Service,
            WriteAccess = Privilege.Service,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            ExportOrder = 10
            )]
        public virtual bool UseTransparentSerialPort
        {
            get
            {
                return m_UseTransparentSerialPort;
            }
            set
            {
                m_UseTransparentSerialPort = value;
            }
        }

        [Property(
            ComponentAttributeName = "#.transparentserialportinstance",
            ReadAccess = Privilege.Service,
            WriteAccess = Privilege.Service,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true
            )]
        public virtual string TransparentSerialPortInstance
        {
            get
            {
                return m_TransparentSerialPortInstance;
            }
        }

        /// <summary>
        /// Reports the stored flag, not a value read back from the device, so it reflects whichever
        /// of AutoFocus or SetAutoFocus last wrote it.
        /// </summary>
        public override bool CurrentAutoFocus
        {
            get
            {
                return m_AutoFocus;
            }
        }

        public override bool CurrentAutoIris
        {
            get
            {
                return m_AutoIris;
            }
        }


        /// <summary>
        /// Adds nothing to valuesList, so the caller gets back the dictionary it passed in,
        /// unchanged.
        /// </summary>
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }

		public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		}

		/// <summary>
		/// Uses m_DefaultZoomSpeed; with ZoomIn and a default of 3 the "zoom" entry becomes "worker
		/// -setzoomtele -px 3".
		/// </summary>
		public override void Zoom(PtzZoomCommand Command)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
			PtzCommandType commandType = PtzCommandType.ZOOM;
			commandType.AddToSupportedPtzCmdDict("zoom", ref dict);

            ProcessZoom(Command, m_DefaultZoomSpeed, ref dict);
            CreatePtzCommand(dict);
        }

        public override void Zoom(PtzZoomCommand Command, int Speed)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            PtzCommandType commandType = PtzCommandType.ZOOM;
            commandType.AddToSupportedPtzCmdDict("zoom", ref dict);

            ProcessZoom(Command, Speed, ref dict);
            CreatePtzCommand(dict);
        }

        public override void Focus(PtzFocusCommand Command)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            PtzCommandType commandType = PtzCommandType.FOCUS;
            commandType.AddToSupportedPtzCmdDict("focus", ref dict);

            ProcessFocus(Command, m_DefaultFocusSpeed, ref dict);
            CreatePtzCommand(dict);
        }

        public override void Focus(PtzFocusCommand Command, int Speed)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            PtzCommandType commandType = PtzCommandType.FOCUS;
            commandType.AddToSupportedPtzCmdDict("focus", ref dict);

            ProcessFocus(Command, Speed, ref dict);
            CreatePtzCommand(dict);
        }

        /// <summary>
        /// Zoom, focus and iris write to separate keys, so all three can travel in one dictionary
        /// without overwriting each other.
        /// </summary>
        public override void Move(PtzZoomCommand ZoomCommand, int ZoomSpeed, PtzFocusCommand FocusCommand, int FocusSpeed, PtzIrisCommand IrisCommand)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            PtzCommandType commandType = PtzCommandType.MOVE;
			commandType.AddToSupportedPtzCmdDict("move", ref dict);

            ProcessZoom(ZoomCommand, ZoomSpeed, ref dict);
            ProcessFocus(FocusCommand, FocusSpeed, ref dict);
            ProcessIris(IrisCommand, ref dict);
            // CreatePtzCommand is called only if the dictionary holds at least one entry.
            if (dict.Count > 0)
            {
                CreatePtzCommand(dict);
            }
        }
        
        /// <summary>
        /// The flag is stored before the branch, so even SetAutoFocus(false) updates
        /// CurrentAutoFocus, though only true sends an AUTOFOCUSSTART command.
        /// </summary>
        public override void SetAutoFocus(bool On)
        {
            m_AutoFocus = On;

            if (On)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                PtzCommandType commandType = PtzCommandType.AUTOFOCUSSTART;
				commandType.AddToSupportedPtzCmdDict("autofocusstart", ref dict);
                CreatePtzCommand(dict);
            }
        }

        public override void Reset()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            PtzCommandType commandType = PtzCommandType.RESET;
			commandType.AddToSupportedPtzCmdDict("reset", ref dict);
            CreatePtzCommand(dict);
        }
        

        /// <summary>
        /// The indexer assignment replaces any existing "zoom" entry instead of throwing on a
        /// duplicate key as Add would; values not matched below leave the dictionary untouched.
        /// </summary>
        private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            switch (Command)
            {
                case PtzZoomCommand.ZoomIn:
                    // Speed is appended as its decimal text, so a speed of 5 gives "worker
                    // -setzoomtele -px 5".
                    Cmds["zoom"] = "worker -setzoomtele -px " + Speed;
                    break;
                case PtzZoomCommand.ZoomOut:
                    Cmds["zoom"] = "worker -setzoomwide -px " + Speed;
                    break;
                case PtzZoomCommand.ZoomStop:
                    // Stop takes no speed argument, so the Speed parameter is ignored for this
                    // case.
                    Cmds["zoom"] = "worker -setzoomstop";
                    break;
            }
        }

        private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
        {
            // FocusIn sends the far command and FocusOut the near command; a maintainer changing
            // the mapping must keep both overloads of Focus and Move in mind, as all three use
            // this method.
            switch (Command)
            {
                case PtzFocusCommand.FocusIn:
                    Cmds["focus"] = "worker -setfocusfar -px " + Speed;
                    break;
                case PtzFocusCommand.FocusOut:
                    Cmds["focus"] = "worker -setfocusnear -px " + Speed;
                    break;

                case PtzFocusCommand.FocusStop:
                    // As with zoom, stopping focus carries no speed.
                    Cmds["focus"] = "worker -setfocusstop";
                    break;
            }
        }

        /// <summary>
        /// Iris commands have no speed parameter, and only Move calls this method.
        /// </summary>
        private void ProcessIris(PtzIrisCommand Command, ref Dictionary<string, object> Cmds)
        {
            switch (Command)
            {
                case PtzIrisCommand.Close:
                    Cmds["iris"] = "worker -setirisdown";
                    break;
                case PtzIrisCommand.Open:
                    Cmds["iris"] = "worker -setirisup";
                    break;
                // Stop writes no "iris" entry, so in a Move call an iris stop adds nothing to the
                // dispatched dictionary.
                case PtzIrisCommand.Stop:
                    break;

            }
        }
    }
}

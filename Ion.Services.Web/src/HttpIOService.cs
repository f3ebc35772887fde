/*
 * Exposes device I/O over HTTP. Requests reach handler methods by name through VTable. Each
 * handler checks the product feature and the relevant manager, validates arguments taken from the
 * query string or an XML body, calls the PTZ, I2C or other managers, and returns the response as a
 * string, mostly XML fragments. Rejected input is raised as IonException, mostly with status 400.
 * Manager references are fetched once in the constructor and shared by every handler, and a null
 * manager means the device lacks that service. Configuration requests go through Execute, which
 * groups the request's components by name prefix into one transaction per family. OnEventFired
 * turns manager events into HTTP event messages, and only Ptz, PtzVersion and PtzTest run under
 * the shared service lock.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Representations.Integrators.Xml;
using Ion.Common;
using Ion.Services.Core.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Media;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO.Pipelines;
using System.Linq;
using System.Net;
using System.Text;
using System.Transactions;
using System.Xml.Linq;

namespace Ion.Services.Web
{
    /// <summary>
    /// Serves the "io" HTTP endpoints: PTZ control, presets and queries, raw I2C register access,
    /// configuration of serial ports, relays, input pins, PWM, PTZ keyboards, payloads, CAN and I2C
    /// buses, and relays device events to HTTP clients.
    /// </summary>
    [DisplayName("Http Serial Port Service")]
    [Description("Http Serial Port Service")]
    [ServiceIdentifier("io")]
    public class HttpIOService : HttpService
    {
        /// <summary>
        /// Shared logger instance, used for verbose traces in PtzVersion and PtzTest, debug traces
        /// for position queries, and for custom command bodies that fail to parse as XML.
        /// </summary>
        private ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Manager references are set once by the constructor and are not reassigned anywhere in
        /// this class; any of them can be null.
        /// </summary>
        private ISerialPortManager m_SerialPortManager;
        private IIOManager m_IOManager;
        private IPwmManager m_PwmManager;
        private IInputPinManager m_IPManager;
        /// <summary>
        /// Also cast to IImagingControl for the iris, focus and auto commands and to IService for
        /// validation and events, so the object behind it must implement both or those casts throw
        /// InvalidCastException.
        /// </summary>
        private IPtzControl m_PtzManager;
        private IPtzKeyboardManager m_PtzKeyboardManager;
        /// <summary>
        /// Used by PtzPreset to enumerate video input names when the source is "*", and passed to
        /// ValidateService by QueryPtzPosition, PtzQuery and PtzOptions.
        /// </summary>
        private IVideoInputManager m_VideoInputManager;
        /// <summary>
        /// Consulted by ValidateSource for names beginning with "payload_", and by the preset
        /// listing when the source is "*".
        /// </summary>
        private IPayloadManager m_PayloadManager;
        private ICanBusManager m_CanBusManager;
        private II2cBusManager m_I2cBusManager;

        /// <summary>
        /// Values of the command parameter in Ptz. They are matched with string.Compare without
        /// ignoreCase, so matching is case-sensitive, and e.g. "Zoom" falls through to the custom
        /// command branch.
        /// </summary>
        readonly string m_PtzZoom = "zoom";
        readonly string m_PtzIris = "iris";
        readonly string m_PtzFocus = "focus";
        readonly string m_PtzMove = "move";
        readonly string m_PtzKeyPad = "keypad";
        readonly string m_PtzRaw = "raw";

        /// <summary>
        /// sethomeposition and gotohomeposition serve Ptz; the three preset names that follow serve
        /// the command parameter of PtzPreset.
        /// </summary>
        readonly string m_PtzSetHome = "sethomeposition";
        readonly string m_PtzGotoHome = "gotohomeposition";
        readonly string m_PtzGotoPreset = "gotopreset";
        readonly string m_PtzSetPreset = "setpreset";
        readonly string m_PtzClearPreset = "clearpreset";
        readonly string m_PtzStatus = "status";
        readonly string m_PtzCameraType = "cameratype";
        readonly string m_PtzTriggerFocus = "triggerfocus";
        readonly string m_PtzAutoFocusOn = "autofocuson";
        readonly string m_PtzAutoFocusOff = "autofocusoff";
        readonly string m_PtzAutoIrisOn = "autoirison";
        readonly string m_PtzAutoIrisOff = "autoirisoff";
        readonly string m_PtzGotoPosition = "gotoposition";
        readonly string m_PtzSetNorth = "setnorth";
        readonly string m_PtzClearNorth = "clearnorth";
        readonly string m_PtzStartTour = "starttour";
        readonly string m_PtzStopTour = "stoptour";
        readonly string m_PtzAuxiliary = "auxiliary";
        readonly string m_PtzAnalog = "analog";
        /// <summary>
        /// Values of the query parameter in PtzQuery. They are tested before the request falls back
        /// to a custom query for the source.
        /// </summary>
        readonly string m_PtzQueryPosition = "position";
        readonly string m_PtzQueryCustomCommands = "customcommands";
        readonly string m_PtzQueryCustomQueries = "customqueries";

        /// <summary>
        /// Handlers are registered by request name and the managers are looked up once here; any
        /// manager may come back null when the device lacks that service, so every user of a
        /// manager checks it or calls ValidateService first.
        /// </summary>
        public HttpIOService()
        {
            // Only these eight request names are registered here. Each handler takes the context
            // and the parsed request arguments and returns its response as a string.
            VTable.Add("ptz", Ptz);
            VTable.Add("ptzpreset", PtzPreset);
            VTable.Add("ptzversion", PtzVersion);
            VTable.Add("ptztest", PtzTest);
            VTable.Add("queryptzposition", QueryPtzPosition);
            VTable.Add("ptzquery", PtzQuery);
            VTable.Add("i2cwriteregister", I2cWriteRegister);
            VTable.Add("i2creadregister", I2cReadRegister);


            // Each lookup uses a direct cast. A null result stays null, but a service registered
            // under that name with another type would fail construction with InvalidCastException.
            m_SerialPortManager = (ISerialPortManager)ServiceManager.GetInstance().GetService("SerialPortManager");
            m_IOManager = (IIOManager)ServiceManager.GetInstance().GetService("IOManager");
            m_PwmManager = (IPwmManager)ServiceManager.GetInstance().GetService("PwmManager");
            m_IPManager = (IInputPinManager)ServiceManager.GetInstance().GetService("InputPinManager");
            m_PtzManager = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
            m_PtzKeyboardManager = (IPtzKeyboardManager)ServiceManager.GetInstance().GetService("PtzKeyboardManager");
            m_VideoInputManager = (IVideoInputManager)ServiceManager.GetInstance().GetService("VideoInputManagerService");
            m_PayloadManager = (IPayloadManager)ServiceManager.GetInstance().GetService("PayloadManager");
            m_CanBusManager = (ICanBusManager)ServiceManager.GetInstance().GetService("CanBusManager");
            m_I2cBusManager = (II2cBusManager)ServiceManager.GetInstance().GetService("I2cBusManager");
        }

        /// <summary>
        /// Reports a configuration component as unsupported only when its backing manager is
        /// absent; names not listed here are always reported as supported.
        /// </summary>
        public override bool IsConfigurationComponentSupported(string name)
        {
            // Names are matched whole and case-insensitively here, unlike the case-insensitive
            // prefix matching the ExecuteFor methods use. For example "SerialPort" is checked
            // against the serial port manager, while "serialport1" skips every branch and reaches
            // the final true.
            if (string.Compare(name, "serialport", true) == 0)
            {
                if (m_SerialPortManager == null)
                    return false;
            }
            else if (string.Compare(name, "outputrelay", true) == 0)
            {
                if (m_IOManager == null)
                    return false;
            }
            else if (string.Compare(name, "pwmoutput", true) == 0)
            {
                if (m_PwmManager == null)
                    return false;
            }
            else if (string.Compare(name, "inputpin", true) == 0)
            {
                if (m_IPManager == null)
                    return false;
            }
            else if (string.Compare(name, "payload", true) == 0)
            {
                if (m_PayloadManager == null)
                    return false;
            }
            else if (string.Compare(name, "canbus", true) == 0)
            {
                if (m_CanBusManager == null)
                    return false;
            }
            else if (string.Compare(name, "i2cbus", true) == 0)
            {
                if (m_I2cBusManager == null)
                    return false;
            }
            else if (string.Compare(name, "ptzkeyboard", true) == 0)
            {
                if (m_PtzKeyboardManager == null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Dispatches a PTZ command for one source under the service lock, so commands from
        /// concurrent requests reach the PTZ manager one at a time. Unknown commands fall through
        /// to the camera's custom command set.
        /// </summary>
        public string Ptz(HttpContext context, HttpRequestArgs args)
        {
            // Out targets for the enum parses below; only the one belonging to the chosen command
            // gets filled.
            PtzMoveCommand moveCommand = default(PtzMoveCommand);
            PtzIrisCommand irisCommand = default(PtzIrisCommand);
            PtzFocusCommand focusCommand = default(PtzFocusCommand);
            PtzZoomCommand zoomCommand = default(PtzZoomCommand);
            PtzKeyPadCommand keyPadValue = default(PtzKeyPadCommand);
            PtzCameraType cameraType = default(PtzCameraType);
            PtzAnalogDirection direction = default(PtzAnalogDirection);

            // Only the custom command branch appends to this builder. The status command returns
            // its own literal, and every other successful command ends with an empty string.
            StringBuilder returnValue = new StringBuilder();

            // The lock covers validation, stopping tours and tests, and the command itself, so a
            // slow call into the PTZ manager also holds up PtzVersion and PtzTest, which take the
            // same lock.
            lock (m_LockService)
            {
                // When the product has no PTZ feature the request quietly returns an empty body
                // rather than an error.
                if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                    return string.Empty;

                // Validation runs in a fixed order: the service, the User role, then the source
                // and command tokens. The feature check above comes first, so a product without
                // PTZ never reaches these calls.
                ValidateService((IService)m_PtzManager);
                ValidateSecurity(args, IonRole.User);
                ValidateToken("source", args);
                ValidateToken("command", args);

                // This null check comes after ValidateService; a null manager that gets this far
                // is answered as an invalid query string with status 400.
                if (m_PtzManager == null)
                    throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                // Every manager call below, and ValidateSource, receives the value returned by
                // GetComponentName rather than the raw source argument.
                string sourceName = AltetixProtocolHandler.GetComponentName(args["source"]);

                //source needs to be validated only if the command is not a move command trying to stop all
                if (((string.Compare(sourceName, "*") != 0) || (string.Compare(args["command"], m_PtzMove) != 0)) && (!ValidateSource(sourceName)))
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

                // Any running test pattern and any tour on this source are stopped before every
                // command, so a manual command always takes over from automatic motion, even a
                // status or query style command.
                m_PtzManager.StopTest();
                // For a stop-all move with source "*", StopTour also receives "*".
                m_PtzManager.StopTour(sourceName);

                if (string.Compare(args["command"], m_PtzMove) == 0)
                {
                    // Each axis carries a "given" flag because an omitted axis must send no
                    // direction bit at all, while an explicit 0 sends a stop for that axis.
                    int pan = 0;
                    bool panGiven = false;
                    int tilt = 0;
                    bool tiltGiven = false;
                    int zoom = 0;
                    // duration defaults to 0 when absent, has no sign handling, and is passed to
                    // Move unchanged in both move modes.
                    int duration = 0;
                    bool zoomGiven = false;

                    if (args["pan"] != null)
                    {
                        pan = Convert.ToInt32(args["pan"]);
                        panGiven = true;
                    }
                    if (args["tilt"] != null)
                    {
                        tilt = Convert.ToInt32(args["tilt"]);
                        tiltGiven = true;
                    }
                    if (args["zoom"] != null)
                    {
                        zoom = Convert.ToInt32(args["zoom"]);
                        zoomGiven = true;
                    }
                    if (args["duration"] != null)
                    {
                        duration = Convert.ToInt32(args["duration"]);
                    }

                    // Without a subcommand, signed pan, tilt and zoom values give both direction
                    // and speed; with a subcommand, the named move flags are combined and the
                    // numeric values are passed through unchanged.
                    if (args["subcommand"] == null)
                    {
                        // Both commands start empty, so an omitted axis adds no flag. With pan,
                        // tilt and zoom all omitted, Move receives empty commands and zero speeds.
                        PtzMoveCommand command = 0;
                        PtzZoomCommand zoomcommand = 0;

                        if (panGiven == true)
                        {
                            // The sign picks the direction and the magnitude is kept as the speed,
                            // e.g. pan=-30 becomes Left with speed 30 and pan=0 becomes PanStop.
                            if (pan > 0) command |= PtzMoveCommand.RightStart;
                            else if (pan < 0)
                            {
                                command |= PtzMoveCommand.LeftStart;
                                pan = pan * -1;
                            }
                            else command |= PtzMoveCommand.LeftStop | PtzMoveCommand.RightStop;
                        }
                        if (tiltGiven == true)
                        {
                            // Same sign rule as pan: tilt=-15 sends DownStart with speed 15, and
                            // tilt=0 sends both tilt stop flags.
                            if (tilt > 0) command |= PtzMoveCommand.UpStart;
                            else if (tilt < 0)
                            {
                                command |= PtzMoveCommand.DownStart;
                                tilt = tilt * -1;
                            }
                            else command |= PtzMoveCommand.UpStop | PtzMoveCommand.DownStop;
                        }
                        if (zoomGiven == true)
                        {
                            // Zoom builds a separate PtzZoomCommand: zoom=5 gives In at 5, zoom=-5
                            // gives Out at 5, and zoom=0 gives ZoomStop.
                            if (zoom > 0) zoomcommand |= PtzZoomCommand.In;
                            else if (zoom < 0)
                            {
                                zoomcommand |= PtzZoomCommand.Out;
                                zoom = zoom * -1;
                            }
                            else zoomcommand |= PtzZoomCommand.ZoomStop;
                        }

                        // pan, tilt and zoom now hold magnitudes because the negative branches
                        // flipped their signs; the directions travel only in the two command
                        // values.
                        m_PtzManager.Move(sourceName, command, pan, tilt, duration, zoomcommand, zoom);
                    }
                    else
                    {
                        PtzMoveCommand command = PtzMoveCommand.None;
                        // Subcommand flags may be separated by commas or spaces and are OR-ed
                        // together; one unknown name rejects the whole request before anything
                        // moves.
                        foreach (string val in args["subcommand"].Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (EnumUtil.EnumTryParse<PtzMoveCommand>(val, out moveCommand) == true)
                                command |= moveCommand;
                            else
                                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                        }

                        // In this mode zoom is never sent, and pan and tilt go through with their
                        // sign as given, since the flags alone carry direction; e.g.
                        // subcommand=LeftStart,UpStart with pan=20 and tilt=10.
                        m_PtzManager.Move(sourceName, command, pan, tilt, duration, PtzZoomCommand.none, 0);
                    }
                }
                else if (string.Compare(args["command"], m_PtzSetHome) == 0)
                {
                    m_PtzManager.SetHomePosition(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzGotoHome) == 0)
                {
                    m_PtzManager.MoveToHomePosition(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzIris) == 0)
                {
                    // The iris subcommand has no ValidateToken call; a failed enum parse is
                    // rejected with status 400 before the imaging interface is used.
                    if (EnumUtil.EnumTryParse<PtzIrisCommand>(args["subcommand"], out irisCommand) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    ((IImagingControl)m_PtzManager).Iris(sourceName, irisCommand);
                }
                else if (string.Compare(args["command"], m_PtzFocus) == 0)
                {
                    // The focus subcommand is parsed before the focus amount is read, so a bad
                    // subcommand fails even when the focus value itself is valid.
                    if (EnumUtil.EnumTryParse<PtzFocusCommand>(args["subcommand"], out focusCommand) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    int focus = 0;
                    // An explicit focus value wins over speed; with neither present the focus
                    // amount is 0.
                    if (args["focus"] != null)
                    {
                        focus = Convert.ToInt32(args["focus"]);
                    }
                    else if (args["speed"] != null)
                    {
                        focus = Convert.ToInt32(args["speed"]);
                    }
                    ((IImagingControl)m_PtzManager).Focus(sourceName, focusCommand, focus);
                }
                else if (string.Compare(args["command"], m_PtzZoom) == 0)
                {
                    // The variable is named focus but carries the zoom amount passed to Zoom.
                    int focus = 0;
                    // Unlike focus, the zoom amount is read before the subcommand is parsed, and
                    // there is no fallback to a speed parameter.
                    if (args["zoom"] != null)
                    {
                        focus = Convert.ToInt32(args["zoom"]);
                    }
                    if (EnumUtil.EnumTryParse<PtzZoomCommand>(args["subcommand"], out zoomCommand) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    // Zoom is called on the PTZ control interface itself, not through
                    // IImagingControl like iris and focus.
                    m_PtzManager.Zoom(sourceName, zoomCommand, focus);
                }
                else if (string.Compare(args["command"], m_PtzAutoFocusOn) == 0)
                {
                    ((IImagingControl)m_PtzManager).AutoFocusOn(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzAutoFocusOff) == 0)
                {
                    ((IImagingControl)m_PtzManager).AutoFocusOff(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzTriggerFocus) == 0)
                {
                    ((IImagingControl)m_PtzManager).TriggerFocus(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzAutoIrisOn) == 0)
                {
                    ((IImagingControl)m_PtzManager).AutoIrisOn(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzAutoIrisOff) == 0)
                {
                    ((IImagingControl)m_PtzManager).AutoIrisOff(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzKeyPad) == 0)
                {
                    // The keypad, raw, camera type, auxiliary, analog and tour branches call
                    // ValidateToken on their extra parameters, while iris, focus and zoom rely on
                    // the enum parse alone.
                    ValidateToken("subcommand", args);

                    // Keys are kept in request order and sent as one list; an unrecognised key
                    // rejects the request before any key is sent.
                    List<PtzKeyPadCommand> keyInput = new List<PtzKeyPadCommand>();

                    foreach (string val in args["subcommand"].Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (EnumUtil.EnumTryParse<PtzKeyPadCommand>(val, out keyPadValue) == true)
                            keyInput.Add(keyPadValue);
                        else
                            throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    }
                    m_PtzManager.SendKeyPadCommand(sourceName, keyInput);
                }
                else if (string.Compare(args["command"], m_PtzRaw) == 0)
                {
                    ValidateToken("subcommand", args);

                    // The subcommand text is passed on exactly as received, with no parsing or
                    // splitting here.
                    m_PtzManager.SendRawCommand(sourceName, args["subcommand"]);
                }
                else if (string.Compare(args["command"], m_PtzStatus) == 0)
                {
                    // Status always answers absolute positioning and sends nothing to the camera.
                    return "<Absolute/>";
                }
                else if (string.Compare(args["command"], m_PtzCameraType) == 0)
                {
                    ValidateToken("subcommand", args);

                    if (EnumUtil.EnumTryParse<PtzCameraType>(args["subcommand"], out cameraType) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    m_PtzManager.SetCameraType(sourceName, cameraType);
                }
                else if (string.Compare(args["command"], m_PtzGotoPosition) == 0)
                {
                    // The type starts unset and is fixed by the first position argument parsed;
                    // after that every position argument must use the same mode, absolute or
                    // signed relative.
                    PtzPositionType type = 0;
                    // Keyed by element, so each axis, lens setting and speed appears at most once,
                    // and GotoPosition receives only the parts the request supplied.
                    Dictionary<PtzPositionElement, int> PositionInformation = new Dictionary<PtzPositionElement, int>();

                    // For gotoposition an empty string counts as absent, through the IsNullOrEmpty
                    // checks below, whereas the move command only checks for null.
                    string pan = args["pan"];
                    string tilt = args["tilt"];
                    string zoom = args["zoom"];
                    string focus = args["focus"];
                    string iris = args["iris"];

                    string panspeed = args["panspeed"];
                    string tiltspeed = args["tiltspeed"];
                    string zoomspeed = args["zoomspeed"];
                    // Pan and tilt are given in degrees with up to two decimals and stored in
                    // hundredths, so absolute values run 0 to 359.99 degrees (0..35999) and
                    // relative moves run -179.99 to +180 degrees.
                    PtzGotoLimits posLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 35999,
                        RelativeMin = -17999,
                        RelativeMax = 18000
                    };

                    // Zoom, focus and iris are plain integers with no scaling: 0..65535 when
                    // absolute and -65535..65535 when relative; e.g. zoom=-100 is a relative value
                    // of -100.
                    PtzGotoLimits zoomLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 65535,
                        RelativeMin = -65535,
                        RelativeMax = 65535
                    };

                    PtzGotoLimits focusLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 65535,
                        RelativeMin = -65535,
                        RelativeMax = 65535
                    };

                    PtzGotoLimits irisLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 65535,
                        RelativeMin = -65535,
                        RelativeMax = 65535
                    };

                    // Speed limits only bound the value; speeds never take part in choosing
                    // absolute or relative mode.
                    PtzGotoLimits panSpeedLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 65535,
                        RelativeMin = 0,
                        RelativeMax = 65535
                    };

                    PtzGotoLimits tiltSpeedLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 65535,
                        RelativeMin = 0,
                        RelativeMax = 65535
                    };

                    PtzGotoLimits zoomSpeedLimits = new PtzGotoLimits
                    {
                        AbsoluteMin = 0,
                        AbsoluteMax = 65535,
                        RelativeMin = 0,
                        RelativeMax = 65535
                    };

                    // Parse order fixes the mode: pan is parsed first, so pan=+10 with zoom=500
                    // fails at zoom, because pan has already set the type to Relative.
                    if (string.IsNullOrEmpty(pan) == false)
                    {
                        ParseGotoArgument(pan, ref type, true, posLimits, PtzPositionElement.Pan, PositionInformation);
                    }

                    if (string.IsNullOrEmpty(tilt) == false)
                    {
                        ParseGotoArgument(tilt, ref type, true, posLimits , PtzPositionElement.Tilt, PositionInformation);
                    }

                    if (string.IsNullOrEmpty(zoom) == false)
                    {
                        ParseGotoArgument(zoom, ref type, false, zoomLimits, PtzPositionElement.Zoom, PositionInformation);
                    }

                    if (string.IsNullOrEmpty(focus) == false)
                    {
                        ParseGotoArgument(focus, ref type, false, focusLimits, PtzPositionElement.Focus, PositionInformation);
                    }

                    if (string.IsNullOrEmpty(iris) == false)
                    {
                        ParseGotoArgument(iris, ref type, false, irisLimits, PtzPositionElement.Iris, PositionInformation);
                    }

                    // Speeds are parsed after the positions and never touch type, so a request
                    // with speeds only reaches GotoPosition with type still at its initial value
                    // 0.
                    if (string.IsNullOrEmpty(panspeed) == false)
                    {
                        ParseOptionalSpeedArgument(panspeed, panSpeedLimits, PtzPositionElement.PanSpeed, PositionInformation);
                    }

                    if (string.IsNullOrEmpty(tiltspeed) == false)
                    {
                        ParseOptionalSpeedArgument(tiltspeed, tiltSpeedLimits, PtzPositionElement.TiltSpeed, PositionInformation);
                    }

                    if (string.IsNullOrEmpty(zoomspeed) == false)
                    {
                        ParseOptionalSpeedArgument(zoomspeed, zoomSpeedLimits, PtzPositionElement.ZoomSpeed, PositionInformation);
                    }

                    // A goto with no position and no speed argument is rejected rather than sent
                    // to the camera as an empty move.
                    if (PositionInformation.Count == 0)
                    {
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    }

                    m_PtzManager.GotoPosition(sourceName, type, PositionInformation);
                }
                else if (string.Compare(args["command"], m_PtzSetNorth) == 0)
                {
                    m_PtzManager.SetNorth(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzClearNorth) == 0)
                {
                    m_PtzManager.ClearNorth(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzStartTour) == 0)
                {
                    ValidateToken("tour", args);

                    // int.TryParse rejects non-numeric and out-of-range text; any int, negative
                    // ones included, is passed to StartTour.
                    int tour = -1;
                    if (int.TryParse(args["tour"], out tour) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    m_PtzManager.StartTour(sourceName, tour);
                }
                else if (string.Compare(args["command"], m_PtzStopTour) == 0)
                {
                    m_PtzManager.StopTour(sourceName);
                }
                else if (string.Compare(args["command"], m_PtzAuxiliary) == 0)
                {
                    ValidateToken("id", args);
                    ValidateToken("subcommand", args);

                    // Auxiliary state persists unless persist=false is given; any value other than
                    // true or false is rejected.
                    bool persist = true;

                    if (args["persist"] != null)
                    {
                        if (!bool.TryParse(args["persist"], out persist))
                            throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    }

                    int auxiliaryId = -1;

                    // id only has to parse as an int; no range is enforced here.
                    if (int.TryParse(args["id"], out auxiliaryId) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    bool on = false;

                    // Only the exact subcommand "set" turns the auxiliary on; every other
                    // subcommand value turns it off.
                    if (args["subcommand"] == "set")
                        on = true;

                    m_PtzManager.Auxiliary(sourceName, auxiliaryId, on, persist);
                }
                else if (string.Compare(args["command"], m_PtzAnalog) == 0)
                {
                    ValidateToken("id", args);
                    ValidateToken("direction", args);
                    ValidateToken("speed", args);

                    int id = -1;
                    int speed = 0;

                    // All three values are parsed before any call is made, so one bad value means
                    // nothing is sent. speed may be any int and keeps its sign.
                    if (EnumUtil.EnumTryParse<PtzAnalogDirection>(args["direction"], out direction) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    if (int.TryParse(args["id"], out id) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    if (int.TryParse(args["speed"], out speed) == false)
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    m_PtzManager.Analog(sourceName, id, direction, speed);
                }
                else
                {
                    // Every query string parameter is copied for the custom command; XML elements
                    // in the body only overwrite parameters already present in the query string
                    // and never add new ones.
                    Dictionary<string, string> args2 = args.ParameterNames.ToDictionary(x => x, x => args[x]);

                    // Parse POST body for XML data
                    if (!string.IsNullOrWhiteSpace(args.Payload))
                    {
                        // An empty or whitespace-only body skips XML parsing entirely, and the try
                        // only guards the parse and the copy loop.
                        try
                        {
                            // Only direct children of the root are read, by local name, so
                            // namespaces are ignored and deeper elements are not seen; e.g.
                            // <x><speed>5</speed></x> replaces speed only when speed is also in
                            // the query string.
                            var msgDoc = XDocument.Parse(args.Payload);

                            foreach (var arg in msgDoc.Root.Elements())
                            {
                                if (args2.ContainsKey(arg.Name.LocalName))
                                    args2[arg.Name.LocalName] = arg.Value;
                            }
                        }
                        catch (Exception err)
                        {
                            // A body that is not valid XML is logged and ignored, and the command
                            // runs with the query string values alone.
                            m_Logger.Log(TraceModule.Service, err);
                        }
                    }

                    // The whole args2 dictionary, command and source included, goes to the
                    // manager; a false result is answered with status 400 and nothing is written
                    // to the response.
                    if (m_PtzManager.CustomPtzCommand(sourceName, args["command"], args2))
                    {
                        // Command and source are escaped because both come from the request and
                        // are written into an XML attribute.
                        returnValue.AppendFormat("<custom.command command=\"{0}\" source=\"{1}\" />", System.Security.SecurityElement.Escape(args["command"]), System.Security.SecurityElement.Escape(sourceName));
                    }
                    else
                    {
                        throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    }
                }
            }
			
            // Reached by every command except status; the result is empty unless the custom
            // command branch appended its confirmation element.
            return returnValue.ToString();
        }

        /// <summary>
        /// Handles goto, set and clear preset, and otherwise lists presets. Unlike Ptz it runs
        /// without the service lock and stops no tour or test first.
        /// </summary>
        public string PtzPreset(HttpContext context, HttpRequestArgs args)
        {
            // The feature check comes before any validation, so a product without PTZ gets an
            // empty body even for a malformed request.
            if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                return string.Empty;

            ValidateService((IService)m_PtzManager);
            ValidateSecurity(args, IonRole.User);
            ValidateToken("source", args);

            if (m_PtzManager == null)
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            // The command parameter is optional here: an absent value, or any value other than the
            // three preset commands, lists presets instead.
            string sourceName = AltetixProtocolHandler.GetComponentName(args["source"]);

            if ((args["command"] != null) && (string.Compare(args["command"], m_PtzGotoPreset) == 0))
            {
                // Only speeds can accompany a preset goto. They share the 0..65535 range, and the
                // dictionary stays empty when none are given, whereas gotoposition in Ptz rejects
                // an empty dictionary.
                Dictionary<PtzPositionElement, int> PositionInformation = new Dictionary<PtzPositionElement, int>();
                // The source and the presetid token are checked before any speed is parsed, so a
                // bad source is reported ahead of a bad speed.
                if (!ValidateSource(sourceName))
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

                ValidateToken("presetid", args);

                string panSpeed = args["panspeed"];
                string tiltSpeed = args["tiltspeed"];
                string zoomSpeed = args["zoomspeed"];

                PtzGotoLimits panSpeedLimits = new PtzGotoLimits
                {
                    AbsoluteMin = 0,
                    AbsoluteMax = 65535,
                    RelativeMin = 0,
                    RelativeMax = 65535
                };

                PtzGotoLimits tiltSpeedLimits = new PtzGotoLimits
                {
                    AbsoluteMin = 0,
                    AbsoluteMax = 65535,
                    RelativeMin = 0,
                    RelativeMax = 65535
                };

                PtzGotoLimits zoomSpeedLimits = new PtzGotoLimits
                {
                    AbsoluteMin = 0,
                    AbsoluteMax = 65535,
                    RelativeMin = 0,
                    RelativeMax = 65535
                };

                if (string.IsNullOrEmpty(panSpeed) == false)
                {
                    ParseOptionalSpeedArgument(panSpeed, panSpeedLimits, PtzPositionElement.PanSpeed, PositionInformation);
                }

                if (string.IsNullOrEmpty(tiltSpeed) == false)
                {
                    ParseOptionalSpeedArgument(tiltSpeed, tiltSpeedLimits, PtzPositionElement.TiltSpeed, PositionInformation);
                }

                if (string.IsNullOrEmpty(zoomSpeed) == false)
                {
                    ParseOptionalSpeedArgument(zoomSpeed, zoomSpeedLimits, PtzPositionElement.ZoomSpeed, PositionInformation);
                }

                // presetid is converted with Convert.ToInt32 and reaches GotoPreset together with
                // whatever speeds were parsed.
                m_PtzManager.GotoPreset(sourceName, Convert.ToInt32(args["presetid"]), PositionInformation);
            }
            else if ((args["command"] != null) && (string.Compare(args["command"], m_PtzSetPreset) == 0))
            {
                if (!ValidateSource(sourceName))
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

                // The fullest matching set of parameters wins: id, name and override data; id and
                // name; id only; or name only, which returns the value SetPreset gives back.
                if ((args["presetid"] != null) &&
                    (args["presetname"] != null) &&
                    (args["overridepresetid"] != null) &&
                    (args["overridepresetsource"] != null))
                {
                    // Override id and source are passed only in this branch; the next branch
                    // passes -1 and an empty string in their place.
                    m_PtzManager.SetPreset(sourceName, Convert.ToInt32(args["presetid"]), Convert.ToInt32(args["overridepresetid"]), Convert.ToString(args["overridepresetsource"]), Convert.ToString(args["presetname"]));
                }
                else if ((args["presetid"] != null) && (args["presetname"] != null))
                {
                    m_PtzManager.SetPreset(sourceName, Convert.ToInt32(args["presetid"]), -1, string.Empty, Convert.ToString(args["presetname"]));
                }
                else if (args["presetid"] != null)
                {
                    m_PtzManager.SetPreset(sourceName, Convert.ToInt32(args["presetid"]));
                }
                else if (args["presetname"] != null)
                {
                    // This is the only set form that returns early. Its response is the ToString
                    // of SetPreset's result rather than XML, while the other set forms fall
                    // through to the empty string at the end.
                    return m_PtzManager.SetPreset(sourceName, Convert.ToString(args["presetname"])).ToString();
                }
                else
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);
            }
            else if ((args["command"] != null) && (string.Compare(args["command"], m_PtzClearPreset) == 0))
            {
                if (!ValidateSource(sourceName))
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);
                ValidateToken("presetid", args);
                m_PtzManager.ClearPreset(sourceName, Convert.ToInt32(args["presetid"]));
            }
            else
            {
                // With no recognised command the presets are listed; source "*" covers every
                // registered PTZ video input plus every payload.
                List<string> sources = new List<string>();
                // Compared with ==, so only the exact string "*" lists every source.
                if (sourceName == "*")
                {
                    m_VideoInputManager.VideoInputNameList.ForEach(x =>
                    {
                        // Video inputs without a registered PTZ are skipped, while payloads are
                        // added with no such check, under their ToString names.
                        if (m_PtzManager.IsPtzRegistered(x))
                            sources.Add(x);
                    });
                    if (m_PayloadManager != null)
                    {
                        foreach (IPayload payload in m_PayloadManager.GetPayloads())
                        {
                            sources.Add(payload.ToString());
                        }
                    }
                }
                else
                    sources.Add(sourceName);

                StringBuilder returnValue = new StringBuilder();

                // Sources are written in list order, video inputs before payloads, each in its own
                // presets element; with no sources the response is empty.
                sources.ForEach(x =>
                {
                    List<IPtzPreset> presets = m_PtzManager.GetPresets(x);
                    // The protocol is taken from the first preset, and a source with no presets
                    // reports "none".
                    returnValue.AppendFormat("<presets protocol=\"{0}\" source=\"{1}\">{2}", presets.Count > 0 ? presets[0].Protocol.ToString() : "none", System.Security.SecurityElement.Escape(x), Environment.NewLine);
                    foreach (IPtzPreset preset in presets)
                    {
                        // The format arguments are not in placeholder order: {4} is the override
                        // source and {1} the override id. In this element only the preset name
                        // goes through StringUtility.ToXml.
                        returnValue.AppendFormat("<preset id=\"{0}\" override.source=\"{4}\" override.id=\"{1}\" is.configured=\"{2}\">{3}</preset>{5}", preset.PresetId, preset.OverridePresetId, preset.IsConfigured, StringUtility.ToXml(preset.PresetName), preset.OverridePresetSource, Environment.NewLine);
                    }
                    returnValue.AppendLine("</presets>");
                });

                return returnValue.ToString();
            }

            // Reached after goto, set by id or by id and name, and clear; the listing and the
            // name-only set return earlier.
            return string.Empty;
        }

        /// <summary>
        /// Runs the same feature, service, role, token and source checks as the other PTZ handlers
        /// and then answers with an empty body; nothing is sent to the PTZ manager beyond the
        /// registration lookup in ValidateSource.
        /// </summary>
        public string PtzStatus(HttpContext context, HttpRequestArgs args)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                return string.Empty;

            ValidateService((IService)m_PtzManager);
            ValidateSecurity(args, IonRole.User);
            ValidateToken("source", args);

            if (m_PtzManager == null)
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            string sourceName = AltetixProtocolHandler.GetComponentName(args["source"]);

            if (!ValidateSource(sourceName))
                throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

            return string.Empty;
        }

        /// <summary>
        /// Returns one element per item that GetPtzVersion fills in for the source, under the
        /// service lock; a false return is reported as an invalid argument.
        /// </summary>
        public string PtzVersion(HttpContext context, HttpRequestArgs args)
        {
            StringBuilder returnValue = new StringBuilder();

            lock (m_LockService)
            {
                if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                    return string.Empty;

                ValidateService((IService)m_PtzManager);
                ValidateSecurity(args, IonRole.User);
                ValidateToken("source", args);

                if (m_PtzManager == null)
                    throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                string sourceName = AltetixProtocolHandler.GetComponentName(args["source"]);

                // Logged before the source check, so rejected sources are traced as well.
                m_Logger.Log(TraceModule.Service, TraceLevel.Verbose, "Ptz source {0}", sourceName);
                if (!ValidateSource(sourceName))
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

                Dictionary<string, string> items = new Dictionary<string, string>();
                if (m_PtzManager.GetPtzVersion(sourceName, ref items) == false)
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

                // Items are written in the dictionary's enumeration order, each key as the element
                // name and its value as the content; e.g. key firmware with value 2 gives
                // <firmware>2</firmware>.
                foreach (string key in items.Keys)
                    returnValue.AppendFormat("<{0}>{1}</{0}>", key, items[key]);
            }

            return returnValue.ToString();
        }

        /// <summary>
        /// Turns the PTZ test on or off for the manager as a whole, since no source argument is
        /// taken, under the service lock.
        /// </summary>
        public string PtzTest(HttpContext context, HttpRequestArgs args)
        {
            StringBuilder returnValue = new StringBuilder();

            lock (m_LockService)
            {
                if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                    return string.Empty;

                ValidateService((IService)m_PtzManager);
                ValidateSecurity(args, IonRole.User);
                ValidateToken("mode", args);

                if (m_PtzManager == null)
                    throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                // mode goes through the same GetComponentName call used for source names before
                // the on/off comparison.
                string mode = AltetixProtocolHandler.GetComponentName(args["mode"]);

                // Mode must be exactly "on" or "off", compared case-sensitively.
                if ((string.Compare("on", mode) != 0) && (string.Compare("off", mode) != 0))
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

                m_Logger.Log(TraceModule.Service, TraceLevel.Verbose, "Ptz Test");
                // true is passed only for "on". A false return from PtzTest is reported as an
                // invalid argument, and on success the response stays empty.
                if (m_PtzManager.PtzTest(string.Compare("on", mode) == 0) == false)
                    throw new IonException(LocalizableResourceConstants.E_INVALID_ARGUMENT);

            }

            return returnValue.ToString();
        }

        /// <summary>
        /// Returns the current position of one source as sibling pan, tilt, zoom and focus elements
        /// with no wrapper element; the source is not passed through ValidateSource here.
        /// </summary>
        public string QueryPtzPosition(HttpContext context, HttpRequestArgs args)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                return string.Empty;

            // ValidateService is given the video input manager here, and the PTZ manager is then
            // required by the null check below.
            ValidateService((IService)m_VideoInputManager);
            ValidateSecurity(args, IonRole.User);
            ValidateToken("source", args);

            if (m_PtzManager == null)
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            string sourceName = AltetixProtocolHandler.GetComponentName(args["source"]);

            m_Logger.Log(TraceModule.Network, TraceLevel.Debug, "Ptz Position request for input: " + sourceName + " has been requested");

            StringBuilder returnValue = new StringBuilder();

            IPtzPositionInformation ptzPosition = m_PtzManager.QueryPtzPosition(sourceName);
            // A missing position or one with no elements present is reported as a bad request
            // rather than an empty answer.
            if ((ptzPosition == null) || (ptzPosition.Present == PtzPositionInformationElements.None))
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            // Each value is written only when it is non-null, using the value's own ToString; e.g.
            // a camera reporting only pan and tilt gives just <pan> and <tilt>.
            if (ptzPosition.Pan != null)
                returnValue.AppendFormat("<pan>{0}</pan>", ptzPosition.Pan.ToString());

            if (ptzPosition.Tilt != null)
                returnValue.AppendFormat("<tilt>{0}</tilt>", ptzPosition.Tilt.ToString());

            if (ptzPosition.Zoom != null)
                returnValue.AppendFormat("<zoom>{0}</zoom>", ptzPosition.Zoom.ToString());

            if (ptzPosition.Focus != null)
                returnValue.AppendFormat("<focus>{0}</focus>", ptzPosition.Focus.ToString());

            return returnValue.ToString();
        }

        /// <summary>
        /// Answers a named query for one source inside an element named after the query. The query
        /// can be position, customcommands, customqueries, or any custom query the manager supports
        /// for that source.
        /// </summary>
        public string PtzQuery(HttpContext context, HttpRequestArgs args)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                return string.Empty;

            ValidateService((IService)m_VideoInputManager);
            ValidateService((IService)m_PtzManager);
            ValidateSecurity(args, IonRole.User);
            ValidateToken("source", args);
            ValidateToken("query", args);

            if (m_PtzManager == null)
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            // An empty source is rejected here, after ValidateToken and before GetComponentName
            // runs.
            if (string.IsNullOrEmpty(args["source"]))
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            string sourceName = AltetixProtocolHandler.GetComponentName(args["source"]);

            StringBuilder returnValue = new StringBuilder();
            
            // Built-in custom commands are listed only when the PTZ manager is set to include
            // them.
            bool showHidden = m_PtzManager.IncludeBuiltInCustomCommands;

            m_Logger.Log(TraceModule.Network, TraceLevel.Debug, "Ptz Query: " + sourceName + " has been requested");
            // The query name comes from the request and becomes an element name, so it is encoded
            // into a valid XML name and the same encoded name closes the element.
            string queryElementName = System.Xml.XmlConvert.EncodeName(args["query"]);
            // The wrapper's source attribute holds the raw source argument, escaped, while the
            // queries below use the converted sourceName.
            returnValue.AppendFormat("<{0} source=\"{1}\">", queryElementName, System.Security.SecurityElement.Escape(args["source"]));

            // Unlike QueryPtzPosition, a null position here yields an empty wrapper element
            // instead of an error.
            if (string.Compare(args["query"], m_PtzQueryPosition) == 0)
            {
                IPtzPositionInformation ptzPosition = m_PtzManager.QueryPtzPosition(sourceName);
                if (ptzPosition != null)
                {
                    if (ptzPosition.Pan != null)
                        returnValue.AppendFormat("<pan>{0}</pan>", ptzPosition.Pan.ToString());

                    if (ptzPosition.Tilt != null)
                        returnValue.AppendFormat("<tilt>{0}</tilt>", ptzPosition.Tilt.ToString());

                    if (ptzPosition.Zoom != null)
                        returnValue.AppendFormat("<zoom>{0}</zoom>", ptzPosition.Zoom.ToString());

                    if (ptzPosition.Focus != null)
                        returnValue.AppendFormat("<focus>{0}</focus>", ptzPosition.Focus.ToString());
                }
            }

            else if (string.Compare(args["query"], m_PtzQueryCustomCommands) == 0)
            {
                // A null dictionary yields an empty wrapper. Otherwise the keys are copied to a
                // list and each command is read back by key.
                Dictionary<string, IPtzCustomCommand> customCommands = m_PtzManager.ListCustomPtzCommands(sourceName);

                if (customCommands != null)
                {
                    List<string> keyList = new List<string>(customCommands.Keys);

                    for (int i = 0; i < keyList.Count; i++)
                    {
                        IPtzCustomCommand customCommand = customCommands[keyList[i]];

                        if (!showHidden && customCommand.BuiltIn)
                            continue;

                        // LINQ to XML escapes attribute values, and the bool values come out as
                        // "true" or "false"; hasupdates carries the command's Updates value.
                        XElement element = new XElement("command",
                                                        new XAttribute("name", customCommand.Name),
                                                        new XAttribute("category", customCommand.Category),
                                                        new XAttribute("confirmation", customCommand.NeedConfirmation),
                                                        new XAttribute("builtin", customCommand.BuiltIn),
                                                        new XAttribute("friendlyname", customCommand.FriendlyName),
                                                        new XAttribute("hasupdates", customCommand.Updates));
                        IList<IPtzCustomCommandArg> argList = customCommand.ArgumentList;
                        if (argList != null)
                        {
                            for (int j = 0; j < argList.Count; j++)
                            {
                                XElement argElement = new XElement("argument",
                                                                    new XAttribute("name", argList[j].ArgName),
                                                                    new XAttribute("type", argList[j].ArgType),
                                                                    new XAttribute("valueOpt", argList[j].ValueOption));
                                // Arguments become child elements of their command in list order.
                                element.Add(argElement);
                            }
                        }
                        returnValue.Append(element.ToString());
                    }
                }
            }

            else if (string.Compare(args["query"], m_PtzQueryCustomQueries) == 0)
            {
                Dictionary<string, IPtzCustomQuery> customQueries = m_PtzManager.ListCustomPtzQueries(sourceName);
                if (customQueries != null)
                {
                    List<string> keyList = new List<string>(customQueries.Keys);
                    for (int i = 0; i < keyList.Count; i++)
                    {
                        IPtzCustomQuery query = customQueries[keyList[i]];
                        // One self-closing query element is written per entry, following the order
                        // of the copied key list.
                        returnValue.AppendFormat("<query name=\"{0}\" category=\"{1}\" type=\"{2}\"  friendlyname=\"{3}\"/>",
                            query.Name, query.Category, query.Type, query.FriendlyName);
                    }
                }
            }

            else if (m_PtzManager.CustomPtzQuerySupported(sourceName, args["query"]))
            {
                // Reached only when the manager reports the query as supported. Any other name, a
                // misspelt built-in one included, ends in the 400 below, and the partly built
                // wrapper is discarded.
                object val = m_PtzManager.CustomPtzQuery(sourceName, args["query"]);
                if (val != null)
                {
                    returnValue.AppendFormat("<value>");
                    returnValue.Append(val.ToString());
                    returnValue.AppendFormat("</value>");
                }
                else
                {
                    // A supported custom query that returns null writes the plain text "Failed"
                    // inside the wrapper element instead of a value element.
                    returnValue.Append("Failed\n");
                }
            }

            else
            {
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }

            returnValue.AppendFormat("</{0}>", queryElementName);

            return returnValue.ToString();
        }

        /// <summary>
        /// Lists the supported PTZ features and move options for a source as two lists, one element
        /// for each comma-separated part of each result's string form.
        /// </summary>
        public string PtzOptions(HttpContext context, HttpRequestArgs args)
        {
            if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                return string.Empty;

            ValidateService((IService)m_VideoInputManager);
            ValidateService((IService)m_PtzManager);
            ValidateSecurity(args, IonRole.User);
            ValidateToken("source", args);

            if (m_PtzManager == null)
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            if (string.IsNullOrEmpty(args["source"]))
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

            StringBuilder returnValue = new StringBuilder();

            // Both calls take the raw source argument, not a name from GetComponentName, and the
            // source is not checked by ValidateSource.
            var features = m_PtzManager.SupportedPtzFeatures(args["source"]);
            var moves = m_PtzManager.SupportedPtzMoveOptions(args["source"]);

            returnValue.AppendLine("<features>");
            // Empty parts are dropped, and each remaining part is written into the name attribute
            // exactly as it appears.
            features.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(x => returnValue.AppendLine("<feature name=\"" + x + "\"/>"));
            returnValue.AppendLine("</features>");

            returnValue.AppendLine("<moves>");
            moves.ToString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().ForEach(x => returnValue.AppendLine("<move name=\"" + x + "\"/>"));
            returnValue.AppendLine("</moves>");
            return returnValue.ToString();
        }

        /// <summary>
        /// Any parse failure turns into a bad request. ByteConverter reads decimal, and also
        /// hexadecimal with a "0x" prefix, e.g. "0x1A" is 26; values above 255 are rejected.
        /// </summary>
        private byte ParseStringToByte(string str)
        {
            try
            {
                // ConvertFromString returns a boxed byte, so the cast unboxes it; out-of-range
                // text such as "300" throws inside the converter and is caught below.
                return (byte)new ByteConverter().ConvertFromString(str);
            }
            catch
            {
                // The catch has no filter, so every exception type turns into the same status 400.
                throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Same rule as ParseStringToByte over 0..65535.
        /// </summary>
        private ushort ParseStringToUint16(string str)
        {
            try
            {
                return (ushort)new UInt16Converter().ConvertFromString(str);
            }
            catch
            {
                throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Shared checks for the I2C register endpoints: the bus must exist, the slave address must
        /// fit in one byte, and the body must be XML whose optional io.ion/config/datasize is 8 or
        /// 16, selecting 16-bit registers; without it registers are 8-bit.
        /// </summary>
        private void I2cBusValidateAccess(HttpRequestArgs args, out XDocument xDoc,
            out II2cBus bus, out byte slaveAdd, out bool reg16bits)
        {
            // Checks run in order: service, role, bus token, bus lookup, then slave, so an unknown
            // bus is reported before the slave address is read.
            ValidateService(m_I2cBusManager);
            ValidateSecurity(args, IonRole.User);
            ValidateToken("busId", args);

            // The bus name comes from the busid argument through GetComponentName; a name the
            // manager does not resolve gives null and a 400.
            string busId = AltetixProtocolHandler.GetComponentName(args["busid"]);
            bus = m_I2cBusManager.GetI2cBus(busId);
            if (bus == null)
            {
                throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }
            ValidateToken("slave", args);
            // e.g. slave=0x50 and slave=80 give the same address, and any value of 256 or more is
            // rejected.
            slaveAdd = ParseStringToByte(args["slave"]);

            // Assigned before the try because out parameters must be set on every normal return
            // path.
            xDoc = new XDocument();
            reg16bits = false;
            // Any failure here, including an empty or malformed body, surfaces as one bad request
            // error.
            try
            {
                xDoc = XDocument.Parse(args.Payload);
                // If io.ion, config or datasize is missing, dataSize stays null and the registers
                // remain 8-bit.
                XElement dataSize = xDoc?.Element("io.ion")?.Element("config")?.Element("datasize");
                // IsEmpty is also false for <datasize></datasize>; its empty value then fails the
                // byte parse and ends in a 400.
                if (dataSize?.IsEmpty == false)
                {
                    byte size = ParseStringToByte(dataSize.Value);
                    if (size != 8 && size != 16)
                        throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    reg16bits = (size == 16);
                }
            }
            catch
            {
                // This also replaces the IonException from the size check with a new one carrying
                // the same code and status.
                throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }
        }

        /// <summary>
        /// Writes the registers listed in the body as reg elements with offset and data attributes
        /// under io.ion/regs, using the 8- or 16-bit width decided by I2cBusValidateAccess, and
        /// returns an empty body on success.
        /// </summary>
        public string I2cWriteRegister(HttpContext context, HttpRequestArgs args)
        {
            XDocument xml;
            II2cBus bus;
            byte slaveAdd;
            bool reg16bits;
            I2cBusValidateAccess(args, out xml, out bus, out slaveAdd, out reg16bits);

            // Registers are written in document order and the first failure stops the loop, so
            // registers written before it stay written.
            var regs = xml?.Element("io.ion")?.Element("regs")?.Descendants("reg");
            // Descendants finds reg elements at any depth under regs. Without a regs element
            // nothing is written and the call still succeeds.
            if (regs != null)
            {
                foreach (var reg in regs)
                {
                    // Both attributes are required; a reg missing either one stops the loop at
                    // that point.
                    if (reg.Attribute("offset") == null || reg.Attribute("data") == null)
                        throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    // Offsets are one byte, so offset="0x10" is register 16 and anything above 255
                    // is rejected.
                    byte regNum = ParseStringToByte(reg.Attribute("offset").Value);
                    IonResult ret;

                    if (reg16bits)
                    {
                        // Data is a comma-separated list, e.g. data="0x12,0x34" writes two values
                        // starting at the offset; each value must fit 16 bits here and 8 bits in
                        // the other branch.
                        var datalist = new List<ushort>(reg.Attribute("data").Value.Split(new char[] { ',' }).Select(s => ParseStringToUint16(s)));
                        // The whole data list is parsed before WriteRegister is called, so a bad
                        // value anywhere in data writes nothing for that reg.
                        ret = bus.WriteRegister(slaveAdd, regNum, datalist);
                    }
                    else
                    {
                        var datalist = new List<byte>(reg.Attribute("data").Value.Split(new char[] { ',' }).Select(s => ParseStringToByte(s)));
                        ret = bus.WriteRegister(slaveAdd, regNum, datalist);
                    }
                    
                    // InvalidValue maps to an invalid query string and any other non-OK result to
                    // a communication error, both with status 400.
                    if (ret == IonResult.InvalidValue)
                    {
                        throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    }
                    else if (ret != IonResult.OK)
                    {
                        throw new IonException(LocalizableResourceConstants.E_COMMUNICATION_ERROR, HttpStatusCode.BadRequest);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the registers listed in the body and answers with a regs element that holds one
        /// reg per request, with offset and data in hexadecimal.
        /// </summary>
        public string I2cReadRegister(HttpContext context, HttpRequestArgs args)
        {
            XDocument xml;
            II2cBus bus;
            byte slaveAdd;
            bool reg16bits;
            I2cBusValidateAccess(args, out xml, out bus, out slaveAdd, out reg16bits);

            StringBuilder ret = new StringBuilder();
            // With no reg elements the answer is only the opening and closing regs lines.
            ret.AppendLine("<regs>");
            var regs = xml?.Element("io.ion")?.Element("regs")?.Descendants("reg");
            if (regs != null)
            {
                foreach (var reg in regs)
                {
                    if (reg.Attribute("offset") == null)
                        throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);

                    byte regNum = ParseStringToByte(reg.Attribute("offset").Value);
                    // Without a count attribute one register is read; count is limited to 0..255
                    // by the byte parse.
                    byte count = 1;
                    if (reg.Attribute("count") != null)
                        count = ParseStringToByte(reg.Attribute("count").Value);

                    string contentBlock = string.Empty;
                    IonResult rRes;
                    if (reg16bits)
                    {
                        List<ushort> regContent = null;
                        // count values are read starting at regNum and joined with commas, e.g.
                        // 0x00AB,0x1234 in 16-bit mode.
                        rRes = bus.ReadRegister(slaveAdd, regNum, count, out regContent);
                        contentBlock = string.Join(",", regContent.ToArray().Select(s => "0x" + s.ToString("X4")));
                    }
                    else
                    {
                        List<byte> regContent = null;
                        rRes = bus.ReadRegister(slaveAdd, regNum, count, out regContent);
                        // In 8-bit mode each value is two hex digits, e.g. 0x0A,0xFF.
                        contentBlock = string.Join(",", regContent.ToArray().Select(s => "0x" + s.ToString("X2")));
                    }

                    // The result is checked after the content has been formatted. NotImplemented
                    // has its own reserved hardware error here, which the write path does not
                    // have.
                    if (rRes == IonResult.InvalidValue)
                        throw new IonException(LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                    else if (rRes == IonResult.NotImplemented)
                        throw new IonException(LocalizableResourceConstants.E_REQUEST_RESERVED_HARDWARE, HttpStatusCode.BadRequest);
                    else if (rRes != IonResult.OK)
                        throw new IonException(LocalizableResourceConstants.E_COMMUNICATION_ERROR, HttpStatusCode.BadRequest);

                    // Offsets and data are reported in hexadecimal, two digits per byte and four
                    // per 16-bit value, e.g. offset 10 is "0x0A".
                    ret.AppendFormat("<reg offset=\"{0}\" data=\"{1}\"/>{2}", "0x" + regNum.ToString("X2"), contentBlock, Environment.NewLine);
                }
            }
            ret.AppendLine("</regs>");

            return ret.ToString();
        }

        /// <summary>
        /// The four configuration overrides differ only in the action constant they pass to
        /// Execute.
        /// </summary>
        public override string ParamList(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        public override string SetParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        public override string ReloadParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        public override string SaveParams(HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// Subscribes or unsubscribes the same shared handler on every present manager that raises
        /// events, so calling with false undoes exactly what true added.
        /// </summary>
        public override void ProcessEventRegistration(bool register)
        {
            // Only these four managers are handled here, each skipped when null; calling with true
            // twice adds the handler twice, as += on an event does.
            if (m_IOManager != null)
            {
                if (register)
                    m_IOManager.OnEventFired += m_GenericEventHandler;
                else
                    m_IOManager.OnEventFired -= m_GenericEventHandler;
            }

            if (m_IPManager != null)
            {
                if (register)
                    m_IPManager.OnEventFired += m_GenericEventHandler;
                else
                    m_IPManager.OnEventFired -= m_GenericEventHandler;
            }

            if (m_PtzManager != null)
            {
                // The PTZ manager's event is reached through IService, so that cast must succeed
                // whenever the manager is present.
                if (register)
                    ((IService)m_PtzManager).OnEventFired += m_GenericEventHandler;
                else
                    ((IService)m_PtzManager).OnEventFired -= m_GenericEventHandler;
            }

            if (m_PtzKeyboardManager != null)
            {
                if (register)
                    m_PtzKeyboardManager.OnEventFired += m_GenericEventHandler;
                else
                    m_PtzKeyboardManager.OnEventFired -= m_GenericEventHandler;
            }
        }

        public override void OnEventFired(string sender, string topic, EventArgs e)
        {
            // Every event is expected to carry EventManagerArgs with a string-keyed dictionary
            // holding the key read for its topic; topics not listed are dropped.
            EventManagerArgs args = (EventManagerArgs)e;

            // Topics are compared case-insensitively, and the names passed to SendEvent are fixed
            // lowercase strings; the original event args always go along as the last argument.
            if (string.Compare(topic, "InputPin/StateChange", true) == 0)
            {
                // The state value is sent as the text Convert.ToString gives for it.
                HttpEventManager.GetInstance().SendEvent(topic, "statechange", Convert.ToString(args.Args["state"]), e);
            }
            else if (string.Compare(topic, "OutputRelay/StateChange", true) == 0)
            {
                HttpEventManager.GetInstance().SendEvent(topic, "outputrelaystatechange", Convert.ToString(args.Args["state"]), e);

                // After the HTTP event is sent, the same relay change also goes to the ONVIF
                // helper, with the event's source.
                OnVifHelper.GetIoInstance().SendOutputRelayTriggerEvent(args.Source);
            }
            else if (string.Compare(topic, "Ptz/DataChanged", true) == 0)
            {
                // PTZ data changes are sent with the source set to "System" rather than the
                // sending component.
                args.Source = "System";
                // Source is changed on the args object itself, which is the same object passed to
                // SendEvent as e.
                HttpEventManager.GetInstance().SendEvent(topic, "ptzdatachanged", Convert.ToString(args.Args["datatype"]), e);
            }
            else if (string.Compare(topic, "Ptz/CommandProgress", true) == 0)
            {
                // e.g. command x with progress 50 becomes <progress command="x">50</progress>,
                // sent as the event value.
                var progressElement = new XElement("progress",
                    new XAttribute("command", args.Args["command"]), args.Args["progress"]);
                HttpEventManager.GetInstance().SendEvent(topic, "ptzcommandprogress", progressElement.ToString(), e);
            }
            else if (string.Compare(topic, "Ptz/StatusChanged", true) == 0)
            {
                // The registration state becomes the element text and the video input the source
                // attribute, e.g. <ptzregistration source="cam1">true</ptzregistration>.
                XElement ptzRegistrationElement = new XElement("ptzregistration",
                    new XAttribute("source", args.Args["videoinput"]), args.Args["register"]);
                HttpEventManager.GetInstance().SendEvent(topic, "ptzregistrationchanged", ptzRegistrationElement.ToString(), e);
            }
            else if (string.Compare(topic, "Ptz/KeyboardConnectionStateChanged", true) == 0)
            {
                // Lowercased so that a boolean True or False arrives as true or false.
                HttpEventManager.GetInstance().SendEvent(topic, "ptzkeyboardconnectionstatechanged", Convert.ToString(args.Args["Connected"]).ToLower(), e);
            }
        }

        /// <summary>
        /// Runs the configuration action for each component family in a fixed order and joins their
        /// output; each family runs its components as its own transaction.
        /// </summary>
        string Execute(HttpContext context, HttpRequestArgs args, string action)
        {
            // Families run one after another; an exception thrown by one propagates and skips
            // every family after it.
            StringBuilder returnValue = new StringBuilder();

            // The response follows this order, with serial port output first and I2C bus output
            // last.
            returnValue.Append(ExecuteForSerialPort(context, args, action));
            returnValue.Append(ExecuteForOutputRelay(context, args, action));
            returnValue.Append(ExecuteForInputPin(context, args, action));
            returnValue.Append(ExecuteForPwm(context, args, action));
            returnValue.Append(ExecuteForPtz(context, args, action));
            returnValue.Append(ExecuteForPtzKeyboard(context, args, action));
            returnValue.Append(ExecuteForPayload(context, args, action));
            returnValue.Append(ExecuteForCanBus(context, args, action));
            returnValue.Append(ExecuteForI2cBus(context, args, action));

            return returnValue.ToString();
        }

        /// <summary>
        /// Collects the components whose names start with serialport, case-insensitively, into one
        /// transaction and applies the action to them through the serial port manager.
        /// </summary>
        string ExecuteForSerialPort(HttpContext context, HttpRequestArgs args, string action)
        {
            // Every ExecuteFor method scans this same list, so one component is picked up by more
            // than one family when prefixes overlap.
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("serialport", true, CultureInfo.InvariantCulture))
                {
                    // When the feature is missing the whole serial port part is skipped with no
                    // output, even if other components were already enlisted.
                    if (ProductManager.GetInstance().IsFeatureSupported("serial.port").GetValueOrDefault() == false)
                        return string.Empty;

                    ValidateService(m_SerialPortManager);

                    // One transaction per family is created only when a matching component exists,
                    // so families absent from the request do nothing.
                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            // The transaction's output becomes this family's part of Execute's joined response.
            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_SerialPortManager);

            return string.Empty;
        }

        /// <summary>
        /// Same pattern as the serial port family with the prefix payload, but without a product
        /// feature check.
        /// </summary>
        string ExecuteForPayload(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("payload", true, CultureInfo.InvariantCulture))
                {
                    ValidateService((IService)m_PayloadManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, (IService)m_PayloadManager);

            return string.Empty;
        }

        /// <summary>
        /// Same pattern, gated by the output.relay feature and applied through the I/O manager.
        /// </summary>
        string ExecuteForOutputRelay(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("outputrelay", true, CultureInfo.InvariantCulture))
                {
                    // The feature check sits inside the loop, so it only runs when at least one
                    // matching component is present.
                    if (ProductManager.GetInstance().IsFeatureSupported("output.relay").GetValueOrDefault() == false)
                        return string.Empty;

                    ValidateService(m_IOManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_IOManager);

            return string.Empty;
        }

        /// <summary>
        /// Same pattern, gated by the input.pin feature and applied through the input pin manager.
        /// </summary>
        string ExecuteForInputPin(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("inputpin", true, CultureInfo.InvariantCulture))
                {
                    if (ProductManager.GetInstance().IsFeatureSupported("input.pin").GetValueOrDefault() == false)
                        return string.Empty;

                    ValidateService(m_IPManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_IPManager);

            return string.Empty;
        }

        /// <summary>
        /// The prefix pwm also covers names such as pwmoutput; this family has no product feature
        /// check.
        /// </summary>
        string ExecuteForPwm(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("pwm", true, CultureInfo.InvariantCulture))
                {
                    ValidateService(m_PwmManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_PwmManager);

            return string.Empty;
        }

        /// <summary>
        /// Same pattern, gated by the ptz feature and applied through the PTZ manager as an
        /// IService.
        /// </summary>
        string ExecuteForPtz(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                // This prefix also matches "ptzkeyboard" components, so those are enlisted here as
                // well as in ExecuteForPtzKeyboard.
                if (component.Name.StartsWith("ptz", true, CultureInfo.InvariantCulture))
                {
                    if (ProductManager.GetInstance().IsFeatureSupported("ptz").GetValueOrDefault() == false)
                        return string.Empty;

                    ValidateService((IService)m_PtzManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, (IService)m_PtzManager);

            return string.Empty;
        }

        /// <summary>
        /// Same pattern, gated by the ptz.keyboard feature and applied through the keyboard
        /// manager.
        /// </summary>
        string ExecuteForPtzKeyboard(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("ptzkeyboard", true, CultureInfo.InvariantCulture))
                {
                    if (ProductManager.GetInstance().IsFeatureSupported("ptz.keyboard").GetValueOrDefault() == false)
                        return string.Empty;

                    ValidateService(m_PtzKeyboardManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_PtzKeyboardManager);

            return string.Empty;
        }

        /// <summary>
        /// No feature check here; a canbus component is enlisted once ValidateService accepts the
        /// CAN manager.
        /// </summary>
        string ExecuteForCanBus(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("canbus", true, CultureInfo.InvariantCulture))
                {
                    ValidateService(m_CanBusManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_CanBusManager);

            return string.Empty;
        }

        /// <summary>
        /// Same as the CAN family, for components whose names start with i2cbus and the I2C bus
        /// manager.
        /// </summary>
        string ExecuteForI2cBus(HttpContext context, HttpRequestArgs args, string action)
        {
            List<HttpComponent> components = args.HttpComponentList;
            HttpTransaction tx = null;

            foreach (HttpComponent component in components)
            {
                if (component.Name.StartsWith("i2cbus", true, CultureInfo.InvariantCulture))
                {
                    ValidateService(m_I2cBusManager);

                    if (tx == null)
                        tx = new HttpTransaction(args);

                    tx.Enlist(component);
                }
            }

            if (tx != null)
                return ExecuteTransactionalConfigurationAction(tx, action, m_I2cBusManager);

            return string.Empty;
        }

        /// <summary>
        /// Names starting with "payload_" must be known payloads; every other name must be a
        /// registered PTZ source.
        /// </summary>
        bool ValidateSource(string source)
        {
            // e.g. payload_1 is looked up by its full name in the payload manager, while cam1 must
            // be registered with the PTZ manager; the prefix test is case-sensitive.
            bool ret = false;

            if (source.StartsWith("payload_"))
            {
                if (m_PayloadManager.GetPayload(source) != null) ret = true;
            }
            else
            {
                if (m_PtzManager.IsPtzRegistered(source)) ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Parses one goto value into the dictionary. A leading "+" or "-" marks a relative move;
        /// the "+" is removed before parsing and the "-" kept as the sign. Decimal values are
        /// scaled to hundredths and truncated, e.g. "-12.345" becomes -1234.
        /// </summary>
        void ParseGotoArgument(string arg, ref PtzPositionType type, bool IsDecimal, PtzGotoLimits Limits, PtzPositionElement ElementType, Dictionary<PtzPositionElement, int> values)
        {
            int value = 0;
            bool isRelative = false;

            // A "-" stays in the text so the numeric parse yields a negative value: "+10" becomes
            // relative 10 and "-10" relative -10.
            if (arg.StartsWith("-") || arg.StartsWith("+"))
            {
                isRelative = true;

                if (arg.StartsWith("+"))
                {
                    arg = arg.Remove(0, 1);
                }
            }

            // Once type is Absolute a signed value is rejected, and once it is Relative an
            // unsigned one is.
            if (isRelative && type == PtzPositionType.Absolute)
            {
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }

            if (isRelative == false && type == PtzPositionType.Relative)
            {
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }

            // Set on every accepted call, so type always matches the mode of every value parsed so
            // far.
            type = (isRelative ? PtzPositionType.Relative : PtzPositionType.Absolute);

            if (IsDecimal)
            {
                decimal fValue = 0;
                // decimal.TryParse uses the current culture, so the decimal separator follows that
                // culture.
                if (decimal.TryParse(arg, out fValue) == false)
                {
                    throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                }

                // The cast truncates toward zero: "359.999" gives 35999 and "+180" gives 18000,
                // the largest relative pan or tilt.
                value = (int)(fValue * 100);
            }
            else
            {
                if (int.TryParse(arg, out value) == false)
                {
                    throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                }
            }

            // e.g. pan "-180" gives -18000, below -17999, and is rejected; absolute "360" gives
            // 36000 and is rejected too.
            if (isRelative)
            {
                if (value < Limits.RelativeMin || value > Limits.RelativeMax)
                {
                    throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
                }
            }
            else if (value < Limits.AbsoluteMin || value > Limits.AbsoluteMax)
            {
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }

            // Add throws if the same element is given twice, which cannot happen through the calls
            // in Ptz.
            values.Add(ElementType, value);
        }

        /// <summary>
        /// Speeds are plain integers checked against the absolute range only.
        /// </summary>
        void ParseOptionalSpeedArgument(string arg, PtzGotoLimits Limits, PtzPositionElement ElementType, Dictionary<PtzPositionElement, int> values)
        {
            int value = 0;

            // int.TryParse accepts a leading sign, so "+5" is 5, while "-5" fails the minimum of 0
            // below.
            if (int.TryParse(arg, out value) == false)
            {
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }

            if (value < Limits.AbsoluteMin || value > Limits.AbsoluteMax)
            {
                throw new IonException(Ion.Framework.LocalizableResourceConstants.E_REQUEST_INVALID_QUERYSTRING, HttpStatusCode.BadRequest);
            }

            // Each speed key is added at most once per request because every caller parses each
            // speed once.
            values.Add(ElementType, value);
        }
    }
}

/*
 * Adds thermal-camera setup commands to a Ptl11 controller. The constructor registers 27 named
 * custom commands and one polled query with the base controller, and ties each one to a launcher
 * method in this class and to its argument schema. When a command runs, its launcher reads the
 * string arguments and maps them to a numeric code and value. It builds a frame with one of the
 * inherited encoders SetCameraValue, SetExtendedValue or ChangeToggleFlag, has the controller's
 * FormatMessage wrap it, and returns it in a pooled list together with a wait time. The readsensor
 * query sends the controller's status jog, and ParseStatus turns a status reply into a
 * sensor-temperature message; iris and autofocus requests get null.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Ports.Common;
using Ion.Framework.Helpers;

namespace Ion.Services.Ports.Ptz
{
    /// <summary>
    /// Camera add-on for one camera slot on a Ptl11 controller. Every frame goes through the
    /// inherited m_BaseCtrl, and every result list is checked out of the inherited m_CmdListPool;
    /// both come through the base constructor call below.
    /// </summary>
    public class Ptl11Tau640CameraAddon : Ptl11BaseCameraAddon
    {
        #region Class Implementation
        /// <summary>
        /// Argument words accepted by the enum-typed commands. Launchers match them with
        /// string.Compare(...) == 0, which is case-sensitive, so callers must send exactly these
        /// spellings. manual is shared by agctype, ffcmode and gainmode, and auto by ffcmode,
        /// ddemode and gainmode.
        /// </summary>
        public const string ARG_VALUE_MANUAL            = "manual";
        public const string ARG_VALUE_LINEAR            = "linear";
        public const string ARG_VALUE_AUTO              = "auto";
        public const string ARG_VALUE_AUTO_BRIGHT       = "autobright";
        public const string ARG_VALUE_HISTOGRAM         = "histogram";

        /// <summary>
        /// Orientation words; VideoOrientation turns each one into a pair of flip flags, for
        /// example invertrevert sets both and normal clears both.
        /// </summary>
        public const string ARG_VALUE_NORMAL            = "normal";
        public const string ARG_VALUE_INVERT            = "invert";
        public const string ARG_VALUE_REVERT            = "revert";
        public const string ARG_VALUE_INVERT_REVERT     = "invertrevert";

        /// <summary>
        /// Gain words used only by gainmode, where each one becomes a pair of toggle flags together
        /// with auto and manual.
        /// </summary>
        public const string ARG_VALUE_LOW_GAIN          = "lowgain";
        public const string ARG_VALUE_HIGH_GAIN         = "highgain";

        private IPtzCommandBuffer m_FormatedCmdBuffer1  = new PtzCommandBuffer(32);
        private IPtzCommandBuffer m_FormatedCmdBuffer2  = new PtzCommandBuffer(32);
        private List<IPtzCommandBuffer> m_CmdList       = new List<IPtzCommandBuffer>();

        /// <summary>
        /// Registration runs once, here, so the command set is fixed for the life of the add-on.
        /// Each entry ties a command name to a launcher delegate and to the argument dictionary
        /// that launcher reads. The dictionary key has to match the key the launcher indexes (value
        /// or _action); otherwise Args[...] throws KeyNotFoundException when the command runs.
        /// </summary>
        public Ptl11Tau640CameraAddon(int Id, int CameraId, Ptl11 BaseCtrl, SimpleObjectPool<IPtzCommandBuffer> BufferPool, SimpleObjectPool<PtzCommandBufferList> CmdListPool) : base(Id, CameraId, BaseCtrl, BufferPool, CmdListPool)
        {
            // Brightness, contrast, brightnessbias and maxagcgain are integer settings declared
            // with the bounds 0 and 255 and sent through SetCameraValue. Their launchers do no
            // range check of their own.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "brightness", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = Brightness, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "contrast", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = Contrast, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "brightnessbias", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = BrightnessBias, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "maxagcgain", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = MaxAgcGain, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            // The enum list sets the words a caller may choose, and AgcType turns each chosen word
            // into a numeric mode that it sends under extended code 0x0e.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "agctype", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = AgcType, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { ARG_VALUE_MANUAL, ARG_VALUE_LINEAR, ARG_VALUE_AUTO_BRIGHT, ARG_VALUE_HISTOGRAM }) }
                }
            });

            // A plain on/off toggle; Isotherm treats every word other than on as off.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "isotherm", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = Isotherm, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { "on", "off" }) }
                }
            });

            // Uses the key _action rather than value, like videomode and doffc, because Shutter
            // reads Args["_action"]; the two names have to stay in step.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "shutter", 
                CmdCategory = PtzCustomCommandCategory.Setup, 
                GenerateDelegate = Shutter, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "_action", new PtzCustomArgEnum("_action", new List<string> { "open", "close" }) }
                }
            });

            // Builds two frames per call (y flip, then x flip), which is why its launcher sets a
            // 120 ms wait instead of 5.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "videoorientation", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = VideoOrientation, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { ARG_VALUE_NORMAL, ARG_VALUE_INVERT, ARG_VALUE_REVERT, ARG_VALUE_INVERT_REVERT }) }
                }
            });

            // Polarity is a single toggle: whitehot sets it and blackhot clears it.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "picturepolarity", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = PicturePolarity, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { "blackhot", "whitehot" }) }
                }
            });

            // videomode takes no value. Its direction word only chooses which toggle code is sent,
            // always with the flag set.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "videomode", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = VideoMode, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "_action", new PtzCustomArgEnum("_action", new List<string> { "increase", "decrease" }) }
                }
            });

            // ffcmode and ddemode both offer auto or manual, and each launcher sets its toggle
            // only for auto.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ffcmode", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = FFCMode, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { ARG_VALUE_AUTO, ARG_VALUE_MANUAL }) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "doffc", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = DoFfc, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "_action", new PtzCustomArgEnum("_action", new List<string> { "long", "short" }) }
                }
            });

            // Registered with an empty argument dictionary; CamReset never reads Args.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "camreset", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = CamReset,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "testpattern", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = TestPattern, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { "on", "off" }) }
                }
            });

            // The DDE integer settings go through SetExtendedValue. ddespacialthreshold is
            // declared with the narrower bounds 0 and 31, the others with 0 and 255.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ddegain", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = DdeGain, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ddemode", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = DdeMode, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { ARG_VALUE_AUTO, ARG_VALUE_MANUAL }) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ddethreshold", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = DdeThreshold, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ddespacialthreshold", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = DdeSpacialThreshold, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 31) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ffcwarningtime", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = FfcWarningTime, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "gainagcittfilter", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = GainAgcIttFilter, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "gainagcplateauvalue", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = GainAgcPlateauValue, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            // Four choices encoded as two toggles: auto gives (off, off), lowgain (on, off),
            // highgain (off, on) and manual (on, on).
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "gainmode", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = GainMode, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { ARG_VALUE_AUTO, ARG_VALUE_LOW_GAIN, ARG_VALUE_HIGH_GAIN, ARG_VALUE_MANUAL }) }
                }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "ittmidpoint", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = IttMidpoint, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 255) }
                }
            });

            // The video LUT index is declared with the bounds 0 and 12, which VideoLut passes
            // straight to extended code 0x08.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "videolut", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = VideoLut, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgInt("value", 0, 12) }
                }
            });

            // The command name campower is bound to Power, which sends toggle 0x0B; CamPower
            // builds the same frame.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "campower", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = Power, 
                Arguments = new Dictionary<string, IPtzCustomCommandArg>() 
                {
                    { "value", new PtzCustomArgEnum("value", new List<string> { "on", "off" }) }
                }
            });

            // Like camreset, it takes no arguments and sends a single toggle with the flag set.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "camresetfactory", 
                CmdCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = CamResetFactory,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
            });

            // The only integer command declared with the bounds 0 and 100; the name is registered
            // with a capital L.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "isothermthresholdLower",
                CmdCategory = PtzCustomCommandCategory.Setup,
                GenerateDelegate = IsothermThresholdLower,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                {
                    { "value", new PtzCustomArgInt("value", 0, 100) }
                }
            });

            // readsensor
            m_BaseCtrl.RegisterCustomQuery(new CustomPtzQueryInfo()
            {
                QueryName = "readsensor", 
                QueryCategory = PtzCustomCommandCategory.Setup,     
                GenerateDelegate = ReadSensor, 
                QueryType = PtzCustomQueryType.Poll,
                QueryMessageType = Ptl11Tau640CameraAddonMessageType.SensorTempPosition
            });
        }

        /// <summary>
        /// Fixed identifier for this add-on type, independent of Id or CameraId.
        /// </summary>
        public override string AddonName
        {
            get
            {
                return "Ptl11Tau640";
            }
        }

        /// <summary>
        /// SetIrisLevel, Iris, AutoIris and AutoFocus all return null instead of a command buffer,
        /// so this add-on builds no frame for those base operations, and callers of these overrides
        /// get null back.
        /// </summary>
        public override IPtzCommandBuffer SetIrisLevel(int level)
        {
            return null;
        }

        public override IPtzCommandBuffer Iris(PtzIrisCommand irisCommand)
        {
            return null;
        }

        public override IPtzCommandBuffer AutoIris(bool on)
        {
            return null;
        }

        public override IPtzCommandBuffer AutoFocus(bool on)
        {
            return null;
        }

        #region Event Handler
        /// <summary>
        /// Reads one byte of a status reply as the sensor temperature: byte 17 for camera 0, and
        /// byte 27 for every other camera id, negative ones included. The array must therefore hold
        /// at least 18 or 28 bytes, or indexing throws IndexOutOfRangeException. The byte widens to
        /// an int in the range 0 to 255 with no sign or scaling; for example, Status[27] = 0x2A on
        /// camera 1 gives 42. One message is appended per call to the list passed by ref, stamped
        /// with the caller's Timestamp.
        /// </summary>
        public override void ParseStatus(byte[] Status, DateTime Timestamp, ref List<IPtzControlDriverMessage> Message)
        {
            int temp = 0;
            if (m_CamId == 0)
            {
                temp = Status[17];
            }
            else
            {
                temp = Status[27];
            }
            // The message type is the same SensorTempPosition constant given as QueryMessageType
            // when readsensor was registered, and the int is boxed into m_Value.
            Message.Add(new Ptl11Tau640CameraAddonSensorTempPositionMessage { m_MessageType = Ptl11Tau640CameraAddonMessageType.SensorTempPosition, m_Timestamp = Timestamp, m_Value = temp });
        }
        #endregion

        #region Command Launchers
        /// <summary>
        /// Every launcher follows this pattern: check out a fresh list from the pool, set
        /// WaitTimeMs through the ref parameter, parse the argument, and add one formatted frame.
        /// Here the value goes out under camera-value code 0x1. A missing key throws
        /// KeyNotFoundException and non-numeric text throws FormatException from int.Parse, in both
        /// cases after the list has already been checked out.
        /// </summary>
        public PtzCommandBufferList Brightness(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetCameraValue(0x1, tmpValue)));
            return list;
        }

        /// <summary>
        /// Same as Brightness with camera-value code 0x2.
        /// </summary>
        public PtzCommandBufferList Contrast(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetCameraValue(0x2, tmpValue)));
            return list;
        }

        /// <summary>
        /// Same as Brightness with camera-value code 0x3.
        /// </summary>
        public PtzCommandBufferList BrightnessBias(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetCameraValue(0x3, tmpValue)));
            return list;
        }

        /// <summary>
        /// Same as Brightness with camera-value code 0x5.
        /// </summary>
        public PtzCommandBufferList MaxAgcGain(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetCameraValue(0x5, tmpValue)));
            return list;
        }

        /// <summary>
        /// Maps the AGC word to a mode number for extended code 0x0e: manual gives 0x3, linear 0x5,
        /// autobright 0x2 and histogram 0x0. Any word that matches none of these leaves tmpId at 0,
        /// so the frame sent is the same as for histogram.
        /// </summary>
        public PtzCommandBufferList AgcType(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpId = 0;
            string value = Args["value"];
            if(string.Compare(value, ARG_VALUE_MANUAL) == 0)
            {
                tmpId = 0x3;
            }
            else if(string.Compare(value, ARG_VALUE_LINEAR) == 0)
            {
                tmpId = 0x5;
            }
            else if(string.Compare(value, ARG_VALUE_AUTO_BRIGHT) == 0)
            {
                tmpId = 0x2;
            }
            else if(string.Compare(value, ARG_VALUE_HISTOGRAM) == 0)
            {
                tmpId = 0x0;
            }
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x0e, tmpId)));
            return list;
        }

        /// <summary>
        /// Only the exact lowercase word on sets toggle 0x04; off, On or any other text clears it.
        /// </summary>
        public PtzCommandBufferList Isotherm(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, "on") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x04, tmpToggle)));
            return list;
        }

        /// <summary>
        /// open sets toggle 0x5, and close or any other word clears it.
        /// </summary>
        public PtzCommandBufferList Shutter(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["_action"];
            if(string.Compare(value, "open") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x5, tmpToggle)));
            return list;
        }

        /// <summary>
        /// Turns the orientation word into two flip flags. invert sets only y, revert sets only x,
        /// and invertrevert sets both; normal and any unmatched word leave both false. Both frames
        /// are always sent, even when neither flag changes, and the 120 ms wait covers the pair.
        /// </summary>
        public PtzCommandBufferList VideoOrientation(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 120;
            bool yflipToggle = false;
            bool xflipToggle = false;
            string value = Args["value"];
            if (string.Compare(value, ARG_VALUE_NORMAL) == 0)
            {
                yflipToggle = false;
                xflipToggle = false;
            }
            else if(string.Compare(value, ARG_VALUE_INVERT) == 0)
            {
                yflipToggle = true;
                xflipToggle = false;
            }
            else if (string.Compare(value, ARG_VALUE_REVERT) == 0)
            {
                yflipToggle = false;
                xflipToggle = true;
            }
            else if (string.Compare(value, ARG_VALUE_INVERT_REVERT) == 0)
            {
                yflipToggle = true;
                xflipToggle = true;
            }
            // The y flag (toggle 0x6) goes first and the x flag (toggle 0x7) second, in the same
            // list.
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x6, yflipToggle)));
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x7, xflipToggle )));
            return list;
        }

        /// <summary>
        /// whitehot sets toggle 0x8; blackhot and every other word clear it.
        /// </summary>
        public PtzCommandBufferList PicturePolarity(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, "whitehot") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x8, tmpToggle)));
            return list;
        }

        /// <summary>
        /// The flag is always true and the word only picks the code: increase gives 0x09 and
        /// decrease gives 0x0A. An unmatched word keeps the initial 0x09, so it acts as increase.
        /// </summary>
        public PtzCommandBufferList VideoMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int cmdId = 0x09;
            string value = Args["_action"];
            if (string.Compare(value, "increase") == 0)
            {
                cmdId = 0x09;
            }
            else if (string.Compare(value, "decrease") == 0)
            {
                cmdId = 0x0A;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(cmdId, true)));
            return list;
        }

        /// <summary>
        /// Builds the same toggle 0x0B frame as Power: on sets it, and anything else clears it.
        /// </summary>
        public PtzCommandBufferList CamPower(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, "on") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x0B, tmpToggle)));
            return list;
        }

        /// <summary>
        /// auto sets toggle 0x12 and manual clears it; an unmatched word also clears it.
        /// </summary>
        public PtzCommandBufferList FFCMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, ARG_VALUE_AUTO) == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x12, tmpToggle)));
            return list;
        }

        /// <summary>
        /// long sets toggle 0x13, and short or any other word clears it.
        /// </summary>
        public PtzCommandBufferList DoFfc(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["_action"];
            if (string.Compare(value, "long") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x13, tmpToggle)));
            return list;
        }

        /// <summary>
        /// Ignores Args and always sends toggle 0x15 with the flag set.
        /// </summary>
        public PtzCommandBufferList CamReset(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = true;
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x15, tmpToggle)));
            return list;
        }

        /// <summary>
        /// on sets toggle 0x18, and off or any other word clears it.
        /// </summary>
        public PtzCommandBufferList TestPattern(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, "on") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x18, tmpToggle)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x01 without a range check.
        /// </summary>
        public PtzCommandBufferList DdeGain(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x01, tmpValue)));
            return list;
        }

        /// <summary>
        /// auto sets toggle 0x0D. The number 0x0D is also the extended code used by
        /// IsothermThresholdLower, so a code only means something together with the encoder it is
        /// passed to.
        /// </summary>
        public PtzCommandBufferList DdeMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, ARG_VALUE_AUTO) == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x0D, tmpToggle)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x04; the only bounds stated for it are 0 and
        /// 31, at registration.
        /// </summary>
        public PtzCommandBufferList DdeSpacialThreshold(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x04, tmpValue)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x02.
        /// </summary>
        public PtzCommandBufferList DdeThreshold(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x02, tmpValue)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x10.
        /// </summary>
        public PtzCommandBufferList FfcWarningTime(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x10, tmpValue)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x0f.
        /// </summary>
        public PtzCommandBufferList GainAgcIttFilter(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x0f, tmpValue)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x05.
        /// </summary>
        public PtzCommandBufferList GainAgcPlateauValue(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x05, tmpValue)));
            return list;
        }

        /// <summary>
        /// Encodes the gain word as two toggles: auto gives (false, false), lowgain (true, false),
        /// highgain (false, true) and manual (true, true). An unmatched word leaves both false, the
        /// same as auto. The low flag 0x0E is added before the high flag 0x0F, and the wait stays
        /// at 5 ms.
        /// </summary>
        public PtzCommandBufferList GainMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool gainLo = false;
            bool gainHi = false;
            string value = Args["value"];
            if (string.Compare(value, ARG_VALUE_AUTO) == 0)
            {
                gainLo = false;
                gainHi = false;
            }
            else if (string.Compare(value, ARG_VALUE_LOW_GAIN) == 0)
            {
                gainLo = true;
                gainHi = false;
            }
            else if (string.Compare(value, ARG_VALUE_HIGH_GAIN) == 0)
            {
                gainLo = false;
                gainHi = true;
            }
            else if (string.Compare(value, ARG_VALUE_MANUAL) == 0)
            {
                gainLo = true;
                gainHi = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x0E, gainLo)));
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x0F, gainHi )));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x03.
        /// </summary>
        public PtzCommandBufferList IttMidpoint(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x03, tmpValue)));
            return list;
        }

        /// <summary>
        /// Passes the parsed LUT index to extended code 0x08; the only bounds stated for it are 0
        /// and 12, at registration.
        /// </summary>
        public PtzCommandBufferList VideoLut(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x08, tmpValue)));
            return list;
        }

        /// <summary>
        /// The delegate behind campower: on sets toggle 0x0B and any other word clears it.
        /// </summary>
        public PtzCommandBufferList Power(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = false;
            string value = Args["value"];
            if (string.Compare(value, "on") == 0)
            {
                tmpToggle = true;
            }
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x0B, tmpToggle)));
            return list;
        }

        /// <summary>
        /// Ignores Args and always sends toggle 0x16 with the flag set.
        /// </summary>
        public PtzCommandBufferList CamResetFactory(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            bool tmpToggle = true;
            list.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x16, tmpToggle)));
            return list;
        }

        /// <summary>
        /// Passes the parsed value to extended code 0x0D; the only bounds stated for it are 0 and
        /// 100, at registration.
        /// </summary>
        public PtzCommandBufferList IsothermThresholdLower(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            WaitTimeMs = 5;
            int tmpValue = int.Parse(Args["value"]);
            list.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(0x0D, tmpValue)));
            return list;
        }

        /// <summary>
        /// Query generator with a different shape from the command launchers: it takes a message
        /// type instead of arguments and sets no wait time. It builds the controller's
        /// InternalStatusJog frame, wrapped by FormatMessage, in a pooled list; ParseStatus is the
        /// method here that turns a status reply into the SensorTempPosition result.
        /// </summary>
        public PtzCommandBufferList ReadSensor(IPtzControlDriverMessageType MessageType)
        {
            PtzCommandBufferList list = m_CmdListPool.Checkout();
            list.Add(m_BaseCtrl.FormatMessage(m_BaseCtrl.InternalStatusJog()));
            return list;
        }
        #endregion

        #region Message Class Implementation
        /// <summary>
        /// Message types of the add-on's own query results: the sensor temperature answers the
        /// "readsensor" custom query.
        /// </summary>
        static class Ptl11Tau640CameraAddonMessageType
        {
            /// <summary>
            /// Maps the sensor reading onto the framework's CustomQueryResult1 type. The readsensor
            /// registration and ParseStatus both use this name, so changing it here changes both
            /// places together.
            /// </summary>
            public const IPtzControlDriverMessageType SensorTempPosition = IPtzControlDriverMessageType.CustomQueryResult1;
        }

        /// <summary>
        /// Basic message with a type, a timestamp and a boxed value. The fields are public so
        /// ParseStatus can fill them with an object initializer, and the interface properties
        /// expose them read-only.
        /// </summary>
        class Ptl11Tau640CameraAddonMessage : IPtzControlDriverMessage
        {
            public IPtzControlDriverMessageType m_MessageType;
            public DateTime m_Timestamp;
            /// <summary>
            /// Holds the reading as an object; ParseStatus stores a boxed int here.
            /// </summary>
            public Object m_Value;

            #region IPtzControlDriverMessage Members
            public IPtzControlDriverMessageType MessageType
            {
                get { return m_MessageType; }
            }

            public DateTime TimeStamp
            {
                get { return m_Timestamp; }
            }

            /// <summary>
            /// Virtual so that a subclass can reshape the stored object before callers see it.
            /// </summary>
            public virtual Object Value
            {
                get { return m_Value; }
            }

            #endregion
        }

        /// <summary>
        /// Sensor-temperature message that hands its value back as an int.
        /// </summary>
        class Ptl11Tau640CameraAddonSensorTempPositionMessage : Ptl11Tau640CameraAddonMessage
        {
            public override Object Value
            {
                get
                {
                    // Convert.ToInt32 turns the boxed int from ParseStatus back into the same
                    // number, so a stored 42 reads back as 42.
                    return Convert.ToInt32(m_Value);
                }
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Adapts a Ptl11 controller to one camera of the L3 type, covering autofocus plus a set of picture
 * commands reached by name. The constructor registers each command with the base controller, along
 * with its argument schema and a generator delegate. When a command runs, its generator checks out
 * a list from the shared list pool and sets a 5 ms wait. It then builds a single frame with a
 * base-class builder, passes it through the controller's FormatMessage, and returns the list. Iris
 * requests produce no frame.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Services.Ports.Common;

namespace Ion.Services.Ports.Ptz
{
    public class Ptl11L3CameraAddon : Ptl11BaseCameraAddon
    {
        public const string ARG_VALUE_ALGC_ON       = "aglcon";
        public const string ARG_VALUE_LAC_LOW       = "laclow";
        public const string ARG_VALUE_LAC_MED       = "lacmedium";
        public const string ARG_VALUE_LAC_HIGH      = "lachigh";
        public const string ARG_ACTION_5POINT       = "5point";
        public const string ARG_ACTION_SAVE         = "save";
        public const string ARG_ACTION_RECALL       = "recall";

        IPtzCommandBuffer m_FormatedCmdBuffer1 = new PtzCommandBuffer(32);
        IPtzCommandBuffer m_FormatedCmdBuffer2 = new PtzCommandBuffer(32);

        List<IPtzCommandBuffer> m_CmdList = new List<IPtzCommandBuffer>();

        /// <summary>
        /// The base constructor runs first, so the pools and m_BaseCtrl are already set when
        /// registration starts. The iris mode list is left empty here.
        /// </summary>
        public Ptl11L3CameraAddon(int Id, int CameraId, Ptl11 BaseCtrl,
            SimpleObjectPool<IPtzCommandBuffer> BufferPool, SimpleObjectPool<PtzCommandBufferList> CmdListPool)
            : base(Id, CameraId, BaseCtrl, BufferPool, CmdListPool)
        {
            m_SupportedFocusModes.Add(LensFeatureMode.Manual);
            m_SupportedFocusModes.Add(LensFeatureMode.Auto);
            m_CurrentAutoFocusMode = LensFeatureMode.Manual;// this is not known, default assumption

            // Each registration binds a command name to a method of this instance, so the
            // controller calls back into this addon with a dictionary keyed by the argument names
            // declared here.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "agcmode",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = AgcMode,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgEnum("value", new List<string>() { ARG_VALUE_ALGC_ON, "manual" }) } }
            });
            // The 0 to 255 range matches the single value byte that SetCameraValue writes.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "brightness",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = Brightness,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgInt("value", 0, 255) } }
            });
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "contrast",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = Contrast,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgInt("value", 0, 255) } }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "localareacontrast",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = LocalAreaContrast,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgEnum("value", new List<string>() { "off", ARG_VALUE_LAC_LOW, ARG_VALUE_LAC_MED, ARG_VALUE_LAC_HIGH }) } }
            });
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "turbulancemitigation",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = TurbulenceMitigation,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgEnum("value", new List<string>() { "off", "low", "medium", "high" }) } }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "superresolution",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = SuperResolution,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgEnum("value", new List<string>() { "off", "low", "medium", "high" }) } }
            });
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "stabilization",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = Stabilization,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" }) } }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "polarity",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = PicturePolarity,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "value", new PtzCustomArgEnum("value", new List<string>() { "blackhot", "whitehot" }) } }
            });
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "nuc",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = Nuc,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "_action", new PtzCustomArgEnum("_action", new List<string>() { ARG_ACTION_5POINT}) } }
            });

            // No arguments are declared, and SensorReset ignores its dictionary.
            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "sensorreset",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = SensorReset,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "contrastdefault",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = ContrastDefault,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "_action", new PtzCustomArgEnum("_action", new List<string>() { ARG_ACTION_RECALL, ARG_ACTION_SAVE}) } }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "contrastpreset1",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = ContrastPreset1,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "_action", new PtzCustomArgEnum("_action", new List<string>() { ARG_ACTION_RECALL, ARG_ACTION_SAVE}) } }
            });

            m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo()
            {
                CommandName = "contrastpreset2",
                CmdCategory = PtzCustomCommandCategory.OSD,
                GenerateDelegate = ContrastPreset2,
                Arguments = new Dictionary<string, IPtzCustomCommandArg>()
                { { "_action", new PtzCustomArgEnum("_action", new List<string>() { ARG_ACTION_RECALL, ARG_ACTION_SAVE}) } }
            });
        }

        public override string AddonName
        {
            get { return "Ptl11L3"; }
        }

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
            // Only a request to turn autofocus on produces a frame. Turning it off just records
            // Manual and returns null, so the caller gets no command to send.
            IPtzCommandBuffer Buffer = null;

            if( on )
            {
                // we don't know what the camera is currently set to
                // the manual will temporarily turn on autofocus
                // we cannot turn off, when moving to manual, manual we will go to auto
                // only time it will work is when the camera is off
                m_CurrentAutoFocusMode = LensFeatureMode.Auto;
                // Flag 1 becomes index 0, so with the on bit set the parameter byte is 0x80, or
                // 0xC0 for camera 1.
                Buffer = ChangeToggleFlag(1, true); // on
            }
            else
            {
                // The mode is tracked only from these requests; ParseStatus here reads nothing
                // back from the camera.
                m_CurrentAutoFocusMode = LensFeatureMode.Manual;
            }

            return Buffer;
        }
        public override void ParseStatus(byte[] Status, DateTime Timestamp,
                                    ref List<IPtzControlDriverMessage> Message)
        {
        }

        /// <summary>
        /// Flag 2 becomes index 1. An unrecognised value keeps onOff false, so it sends the same
        /// frame as manual.
        /// </summary>
        public PtzCommandBufferList AgcMode(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            // Indexing throws KeyNotFoundException if the controller passes no "value" entry.
            string value = Args["value"];
            bool onOff = false;

            // String.Compare with two arguments is case-sensitive, so a differently cased value
            // falls through to the default.
            if (String.Compare(value, ARG_VALUE_ALGC_ON) == 0)
            {
                onOff = true;
            }
            else if (String.Compare(value, "manual") == 0)
            {
                onOff = false;
            }
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(2, onOff)));

            return Buffer;
        }

        public PtzCommandBufferList Brightness(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            // Int32.Parse throws on text that is not an integer. A value outside 0 to 255 is not
            // rejected here and is truncated to a byte by SetCameraValue.
            int value = Int32.Parse(Args["value"]);

            // Parameter 1 becomes index 2. Example: value 128 on camera 0 yields the bytes id,
            // 0x64, 0x02, 0x80.
            Buffer.Add(m_BaseCtrl.FormatMessage(SetCameraValue(1, value)));

            return Buffer;
        }

        public PtzCommandBufferList Contrast(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            int value = Int32.Parse(Args["value"]);

            // Parameter 2 becomes index 3.
            Buffer.Add(m_BaseCtrl.FormatMessage(SetCameraValue(2, value)));

            return Buffer;
        }

        public PtzCommandBufferList LocalAreaContrast(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["value"];
            int lacVal = 0;

            if (String.Compare(value, "off") == 0)
            {
                lacVal = 0;
            }
            else if (String.Compare(value, ARG_VALUE_LAC_LOW) == 0)
            {
                // The levels are passed to the device unchanged. Any string not listed leaves
                // lacVal at 0, the same as off.
                lacVal = 17;
            }
            else if (String.Compare(value, ARG_VALUE_LAC_MED) == 0)
            {
                lacVal = 33;
            }
            else if (String.Compare(value, ARG_VALUE_LAC_HIGH) == 0)
            {
                lacVal = 49;
            }
            // Parameter 4 becomes index 5. Example: "lachigh" on camera 1 gives a parameter byte
            // of 0x45 and a value byte of 49 (0x31).
            Buffer.Add(m_BaseCtrl.FormatMessage(SetCameraValue(4, lacVal)));

            return Buffer;
        }

        public PtzCommandBufferList TurbulenceMitigation(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["value"];
            int tmVal = 0;

            if (String.Compare(value, "off") == 0)
            {
                tmVal = 0;
            }
            else if (String.Compare(value, "low") == 0)
            {
                tmVal = 17;
            }
            else if (String.Compare(value, "medium") == 0)
            {
                tmVal = 33;
            }
            else if (String.Compare(value, "high") == 0)
            {
                tmVal = 49;
            }
            // Parameter 3 becomes index 4, with the value byte 0, 17, 33 or 49.
            Buffer.Add(m_BaseCtrl.FormatMessage(SetCameraValue(3, tmVal)));

            return Buffer;
        }

        public PtzCommandBufferList SuperResolution(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["value"];
            int superResVal = 0;

            if (String.Compare(value, "off") == 0)
            {
                superResVal = 0;
            }
            else if (String.Compare(value, "low") == 0)
            {
                // The levels are one above those in TurbulenceMitigation, giving 18, 34 and 50,
                // while off sends 0.
                superResVal = 17+1;
            }
            else if (String.Compare(value, "medium") == 0)
            {
                superResVal = 33+1;
            }
            else if (String.Compare(value, "high") == 0)
            {
                superResVal = 49+1;
            }
            // This sends to the same parameter 3 that TurbulenceMitigation uses, so the two
            // commands differ only in the value byte.
            Buffer.Add(m_BaseCtrl.FormatMessage(SetCameraValue(3, superResVal)));

            return Buffer;
        }

        public PtzCommandBufferList Stabilization(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["value"];
            bool onOff = false;

            if (String.Compare(value, "off") == 0)
            {
                onOff = false;
            }
            else if (String.Compare(value, "on") == 0)
            {
                onOff = true;
            }
            // Flag 7 becomes index 6. Any value other than "on" sends the flag cleared.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(7, onOff)));

            return Buffer;
        }

        public PtzCommandBufferList PicturePolarity(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            bool onOff = false;
            string value = Args["value"];
            // Only the exact string "blackhot" sets the flag, and every other value is treated as
            // whitehot.
            if (String.Compare(value, "blackhot") == 0)
            {
                onOff = true;
            }
            else
            {
                // whitehot
                // already set above
            }
            // Flag 8 becomes index 7.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(8, onOff)));

            return Buffer;
        }

        public PtzCommandBufferList Nuc(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;

            // The arguments are ignored, and flag 9 (index 8) is always sent with the on bit set.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(9, true)));

            return Buffer;
        }

        public PtzCommandBufferList SensorReset(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;

            // Flag 0x15 becomes index 0x14, sent with the on bit. For camera 1 the parameter byte
            // is 0x80 | 0x40 | 0x14 = 0xD4.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x15, true)));

            return Buffer;
        }

        public PtzCommandBufferList ContrastDefault(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["_action"];
            bool onOff = false;

            // Recall sends the flag set and save sends it cleared. Any other action falls back to
            // cleared, so it behaves as save.
            if (String.Compare(value, ARG_ACTION_RECALL) == 0)
            {
                onOff = true;
            }
            else if (String.Compare(value, ARG_ACTION_SAVE) == 0)
            {
                onOff = false;
            }
            // Flag 0x11 becomes index 0x10.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x11, onOff)));

            return Buffer;
        }

        public PtzCommandBufferList ContrastPreset1(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["_action"];
            bool onOff = false;

            if (String.Compare(value, ARG_ACTION_RECALL) == 0)
            {
                onOff = true;
            }
            else if (String.Compare(value, ARG_ACTION_SAVE) == 0)
            {
                onOff = false;
            }
            // Flag 0x12 becomes index 0x11; the recall and save handling is the same as in
            // ContrastDefault.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x12, onOff)));

            return Buffer;
        }

        public PtzCommandBufferList ContrastPreset2(Dictionary<string, string> Args, ref int WaitTimeMs)
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            WaitTimeMs = 5;
            string value = Args["_action"];
            bool onOff = false;

            if (String.Compare(value, ARG_ACTION_RECALL) == 0)
            {
                onOff = true;
            }
            else if (String.Compare(value, ARG_ACTION_SAVE) == 0)
            {
                onOff = false;
            }
            // Flag 0x13 becomes index 0x12; the recall and save handling is the same as in
            // ContrastDefault.
            Buffer.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(0x13, onOff)));

            return Buffer;
        }

        /// <summary>
        /// This method is not registered as a custom command. Unlike the generators, it takes no
        /// wait time and wraps the controller's own status frame instead of a frame built by this
        /// class.
        /// </summary>
        public PtzCommandBufferList ReadSensor()
        {
            PtzCommandBufferList Buffer = m_CmdListPool.Checkout();

            Buffer.Add(m_BaseCtrl.FormatMessage(m_BaseCtrl.InternalStatusJog()));

            return Buffer;
        }

    }
}

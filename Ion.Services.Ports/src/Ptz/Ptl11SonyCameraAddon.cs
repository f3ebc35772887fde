/*
 * Connects a camera to the Ptl11 pan-tilt controller. It tracks the camera's iris level, reads
 * focus and iris modes from controller status frames, and registers camera-specific custom
 * commands with the base controller. The iris is kept on two scales: m_IrisLevel is the 0–255
 * value sent to or read from the camera, and m_IrisPreciseLevel keeps the last 0–65535 value that
 * was asked for. SetIrisLevel sets the precise value; Iris and AutoIris clear it, so ParseStatus
 * falls back to the camera's own reading. Each custom-command handler checks out a list from
 * m_CmdListPool, sets a 5 ms wait, maps its string argument to a bool, an int or a preset number,
 * and has the base controller format the resulting message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Services.Ports.Common;
using Ion.Framework.Helpers;

namespace Ion.Services.Ports.Ptz
{
  //**************************************************************************
  public class Ptl11SonyCameraAddon : Ptl11BaseCameraAddon
  {
    /// <summary>
    /// The 0–255 iris value last sent to the camera or read from status. Iris steps from it, and
    /// SetIrisLevel compares against it to avoid re-sending an unchanged level.
    /// </summary>
    private int m_IrisLevel = 0; // iris level of camera 
    /// <summary>
    /// -1 means there is no precise value, so ParseStatus derives the reported position from the
    /// camera's status byte. Any other value is the last 0–65535 level given to SetIrisLevel, and
    /// ParseStatus reports it unchanged instead of the rounded camera reading.
    /// </summary>
    private int m_IrisPreciseLevel = -1; // iris level of camera read exactly from the serial port
    /// <summary>
    /// After the base constructor runs, adds the supported focus and iris modes and registers every
    /// custom command with m_BaseCtrl. Each registration binds a command name and its argument
    /// schema to one of the handler methods below.
    /// </summary>
    public Ptl11SonyCameraAddon(int Id, int CameraId, Ptl11 BaseCtrl, SimpleObjectPool<IPtzCommandBuffer> BufferPool, SimpleObjectPool<PtzCommandBufferList> CmdListPool)
      : base(Id, CameraId, BaseCtrl, BufferPool, CmdListPool)
    {
      // Focus and iris each support Auto and Absolute. These are added to the lists inherited from
      // the base addon.
      m_SupportedFocusModes.Add(LensFeatureMode.Auto);
      m_SupportedFocusModes.Add(LensFeatureMode.Absolute);

      m_SupportedIrisModes.Add(LensFeatureMode.Auto);
      m_SupportedIrisModes.Add(LensFeatureMode.Absolute);

      //*********************************************************************
      //Register customs commands for this addon
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "agc",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Agc,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      // Registers "awb" as an on/off toggle handled by Awb. The schema has the same shape as the
      // "agc" entry above it.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "awb",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Awb,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      // Registers "autoicrmode" as an on/off toggle. AutoICR maps it to the eUseAutoicr toggle
      // flag.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "autoicrmode",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = AutoICR,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      // "irislevel" takes a raw 0–255 integer. IrisLevel sends it with SetCameraValue(1, ...)
      // directly, without the 0–65535 scaling that SetIrisLevel applies.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "irislevel",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = IrisLevel,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgInt("value", 0, 255) }
        }
      });
      // "gainlevel", "shutterlevel", "wbredgain" and "dzoomlevel" also take 0–255 integers. They
      // map to SetCameraValue indices 2, 3, 4 and 5 in their handlers.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "gainlevel",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = GainLevel,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgInt("value", 0, 255) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "shutterlevel",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = ShutterLevel,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgInt("value", 0, 255) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "wbredgain",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = WbRGain,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgInt("value", 0, 255) }
        }
      });
      // "wbbluegain" also uses index 4, but WbBGain sends it through SetExtendedValue rather than
      // SetCameraValue, so it does not reach the same setting as "wbredgain".
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "wbbluegain",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = WbBGain,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgInt("value", 0, 255) }
        }
      });
      // The following on/off commands ("picflip", "imagestabilizer", "negative", "icrmode",
      // "digitalzoom", "campower", "wdr") each map to a single toggle flag in their handler.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "picflip",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = PicFlip,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "imagestabilizer",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = ImageStabilizer,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "negative",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Negative,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "icrmode",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = IcrMode,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "digitalzoom",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = DigitalZoom,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "dzoomlevel",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = DZoomLevel,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgInt("value", 0, 255) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "campower",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Power,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "wdr",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = WDR,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      // "aperture" takes an "_action" of increase or decrease rather than on/off. Aperture passes
      // increase as true and decrease as false to the eUseAperture toggle flag.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "aperture",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Aperture,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "_action", new PtzCustomArgEnum("_action", new List<string>() { "increase", "decrease" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "exposurecomp",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = ExposureComp,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "_action", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      // "exposurecomplevel" and "shutter" use the same increase/decrease pattern as "aperture".
      // ExposureLevel and Shutter read Args["_action"].
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "exposurecomplevel",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = ExposureLevel,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "_action", new PtzCustomArgEnum("_action", new List<string>() { "increase", "decrease" } ) }
        }
      });
      // "autoslowshutter", "backlightcompensation" and "defog" are plain on/off toggles.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "autoslowshutter",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = AutoSlowShutter,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "backlightcompensation",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = BacklightCompensation,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "shutter",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Shutter,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "_action", new PtzCustomArgEnum("_action", new List<string>() { "increase", "decrease" } ) }
        }
      });
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "defog",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Defog,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "on", "off" } ) }
        }
      });
      // HLC takes four levels instead of on/off, and each level is sent as its own DranetiaD preset.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "hlc",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = Hlc,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "value", new PtzCustomArgEnum("value", new List<string>() { "off", "low", "mid", "high" } ) }
        }
      });
      // "hlcmask" takes off, increase or decrease. HlcMask turns each one into a DranetiaD preset
      // Goto rather than a toggle flag.
      m_BaseCtrl.RegisterCustomCommand(new CustomPtzCommandInfo
      {
        CommandName = "hlcmask",
        CmdCategory = PtzCustomCommandCategory.ptz,
        GenerateDelegate = HlcMask,
        Arguments = new Dictionary<string, IPtzCustomCommandArg>
        {
          { "_action", new PtzCustomArgEnum("_action", new List<string>() { "off", "increase", "decrease" } ) }
        }
      });
    }

    //************************************************************************
    public override string AddonName
    {
      // The identifier this addon reports for itself.
      get
      {
        return "Ptl11Sony";
      }
    }

    //**************************************************************************
    public override IPtzCommandBuffer SetIrisLevel(int level)
    {
      // Stores the requested 0–65535 level, converts it to the camera's 0–255 scale, and builds a
      // command only when the scaled level differs from m_IrisLevel. Otherwise it returns null.
      IPtzCommandBuffer pPtzCommandBuffer = null;
      // The precise level is stored before the change check. Even when no command is sent, the
      // next ParseStatus reports exactly what was requested.
      m_IrisPreciseLevel = level;
      // Rounds to the nearest 0–255 step. For example, 32768 gives (32768*255+32767)/65535 = 128,
      // 65535 gives 255, and 0 gives 0.
      level = (level * 255 + 32767) / 65535;
      if (level != m_IrisLevel)
      {
        m_IrisLevel = level;
        IonLogger.GetInstance().Log(TraceModule.eTmPtz, TraceLevel.eTraceDebug, "Plt11SonyAddon:SetIrisLevel: {0}", level);
        // Iris uses camera value index 1, the same index the "irislevel" custom command uses.
        pPtzCommandBuffer = SetCameraValue(1, level);
      }
      return pPtzCommandBuffer;
    }

    //**************************************************************************
    public override IPtzCommandBuffer Iris(PtzIrisCommand irisCommand)
    {
      // Moves the iris by a fixed step of 15 on the 0–255 scale and returns a command only if the
      // clamped result changed.
      IPtzCommandBuffer pPtzCommandBuffer = null;

      int iris_level = m_IrisLevel;
      // If both the close and open bits are set, the two steps cancel out. The level stays the
      // same and no command is built.
      if ((irisCommand & PtzIrisCommand.eIrisCommandClose) != 0)
      {
        iris_level -= 15;
      }
      if ((irisCommand & PtzIrisCommand.eIrisCommandOpen) != 0)
      {
        iris_level += 15;
      }
      // The value is clamped to 0–255. For example, starting at 250 and opening gives 265, which
      // clamps to 255. Starting at 255, the clamped value equals m_IrisLevel and null is returned.
      if (iris_level > 255)
      {
        iris_level = 255;
      }
      if (iris_level < 0)
        iris_level = 0;

      if (iris_level != m_IrisLevel)
      {
        pPtzCommandBuffer = SetCameraValue(1, iris_level);
        m_IrisLevel = iris_level;
      }

      // A manual step makes any stored precise value stale. Clearing it lets ParseStatus adopt the
      // camera's reading again.
      m_IrisPreciseLevel = -1; // reset

      return pPtzCommandBuffer;

    }

    //**************************************************************************
    public override IPtzCommandBuffer AutoIris(bool on)
    {
      // In auto iris the camera sets the aperture itself, so the precise value is cleared and
      // reported positions come from status frames.
      m_IrisPreciseLevel = -1; // reset
      return ChangeToggleFlag(ToggleFlags.eUseAutoIris, on);
    }

    //**************************************************************************
    public override IPtzCommandBuffer AutoFocus(bool on)
    {
      // Focus keeps no local level here. It only toggles the auto-focus flag, and ParseStatus
      // reads the current mode back.
      return ChangeToggleFlag(ToggleFlags.eUseAutoFocus, on);
    }

    //**************************************************************************
    public override void ParseStatus(byte[] Status, DateTime Timestamp, ref List<IPtzControlDriverMessage> Message)
    {
      // Reads this camera's section of a status frame. Camera id 0 uses bytes 14 (iris) and 19
      // (flags); any other id uses bytes 24 and 29. The array must therefore hold at least 20 or
      // 30 bytes, or indexing throws.
      int iris_level = 0;

      if (m_CamId == 0)
      {
        iris_level = Status[14];
        // In the flags byte, bit 0x20 set means auto focus and bit 0x08 set means auto iris. A
        // clear bit means Absolute.
        m_CurrentAutoFocusMode = ((Status[19] & 0x20) != 0) ? LensFeatureMode.Auto : LensFeatureMode.Absolute;
        m_CurrentAutoIrisMode = ((Status[19] & 0x08) != 0) ? LensFeatureMode.Auto : LensFeatureMode.Absolute;
      
      // Detailed logging happens only when m_LogLevel is 5 or higher.
      if (m_LogLevel >= 5)
        IonLogger.GetInstance().Log(TraceModule.eTmPtz, TraceLevel.eTraceDebug, "ParseStatus for Ptl11SonyCameraAddon Cam0 x{0:X2}", Status[19]);
      }
      else
      {
        iris_level = Status[24];
        m_CurrentAutoFocusMode = ((Status[29] & 0x20) != 0) ? LensFeatureMode.Auto : LensFeatureMode.Absolute;
        m_CurrentAutoIrisMode = ((Status[29] & 0x08) != 0) ? LensFeatureMode.Auto : LensFeatureMode.Absolute;
      
      if (m_LogLevel >= 5)
        IonLogger.GetInstance().Log(TraceModule.eTmPtz, TraceLevel.eTraceDebug, "ParseStatus for Ptl11SonyCameraAddon Cam1 x{0:X2}", Status[29]);      
      }

      // Chooses which iris value to report: the stored precise request if there is one, otherwise
      // the camera's own reading.
      int iris_precise_level = m_IrisPreciseLevel;

      // Only in this branch does the status byte overwrite m_IrisLevel. While a precise level is
      // pending, m_IrisLevel keeps the value set by SetIrisLevel.
      if (-1 == iris_precise_level)
      {
        m_IrisLevel = iris_level;
        // Scales 0–255 back to 0–65535 with rounding. For example, 128 gives (128*65535+127)/255 =
        // 32896, and 255 gives 65535.
        iris_precise_level = (m_IrisLevel * 65535 + 127) / 255;
      }
      // Publishes the position on the base controller and also queues it as a driver message with
      // the frame's timestamp.
      m_BaseCtrl.LastPtzPositionInfo.IrisPosition = iris_precise_level;

      // Each call appends exactly one IrisPosition message to the caller's list. The value is the
      // int boxed as object.
      Message.Add(new Ptl11SonyCameraAddonMessage()
      {
        m_MessageType = IPtzControlDriverMessageType.IrisPosition,
        m_Timestamp = Timestamp,
        m_Value = iris_precise_level
      });
      if (m_LogLevel >= 5)
        IonLogger.GetInstance().Log(TraceModule.eTmPtz, TraceLevel.eTraceDebug, "ParseStatus for Ptl11SonyCameraAddon - m_IrisLevel: {2}, m_CurrentAutoFocusMode: {0}, m_CurrentAutoIrisMode: {1}", m_CurrentAutoFocusMode, m_CurrentAutoIrisMode, m_IrisLevel);
    }

    //**************************************************************************
    public PtzCommandBufferList Agc(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // The returned list is checked out from m_CmdListPool and handed to the caller, filled with
      // one formatted message.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      // WaitTimeMs is returned through the ref parameter as 5 for every command in this addon.
      WaitTimeMs = 5;
      bool on = false;
      // Indexing throws KeyNotFoundException if "value" is absent. string.Compare here is
      // case-sensitive, so any value other than exactly "on", such as "ON", leaves the flag false.
      string value = Args["value"];

      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      // ChangeToggleFlag produces the raw command buffer, and FormatMessage wraps it for the
      // controller before it is added to the list.
      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseAgc, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Awb(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Same on/off pattern as Agc, applied to the eUseAwb flag.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];

      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseAwb, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList AutoICR(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Same on/off pattern, applied to the eUseAutoicr flag.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];

      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseAutoicr, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList IrisLevel(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Sends a raw 0–255 iris value. Int32.Parse throws on non-numeric text.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      // The 0–255 range is declared only in the registered argument schema; this method does not
      // check it.
      int irisLevel = Int32.Parse(Args["value"]);
      // Neither m_IrisLevel nor m_IrisPreciseLevel is updated here. A following Iris step starts
      // from the previously tracked level until a status frame refreshes it.
      rBufferList.Add(m_BaseCtrl.FormatMessage(SetCameraValue(1, irisLevel)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList GainLevel(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Sends a raw integer gain level using camera value index 2.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;

      int gainLevel = Int32.Parse(Args["value"]);
      rBufferList.Add(m_BaseCtrl.FormatMessage(SetCameraValue(2, gainLevel)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList ShutterLevel(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Sends a raw integer shutter level using camera value index 3.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;

      int shutterLevel = Int32.Parse(Args["value"]);
      rBufferList.Add(m_BaseCtrl.FormatMessage(SetCameraValue(3, shutterLevel)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList WbRGain(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Sends the red white-balance gain using camera value index 4.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;

      int value = Int32.Parse(Args["value"]);
      rBufferList.Add(m_BaseCtrl.FormatMessage(SetCameraValue(4, value)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList WbBGain(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Sends the blue gain through SetExtendedValue at index 4, a separate table from
      // SetCameraValue's index 4 used for red gain.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;

      int value = Int32.Parse(Args["value"]);
      rBufferList.Add(m_BaseCtrl.FormatMessage(SetExtendedValue(4, value)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList PicFlip(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUsePicflip; any value other than "on" means off.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUsePicflip, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList ImageStabilizer(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUseIs.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseIs, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Negative(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUseNegative.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseNegative, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList IcrMode(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUseIcrmode. This is a separate flag from eUseAutoicr used by AutoICR.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseIcrmode, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList DigitalZoom(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUseDzoom. The zoom level itself is set separately by DZoomLevel.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseDzoom, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList DZoomLevel(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Sends the digital zoom level using camera value index 5.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;

      int value = Int32.Parse(Args["value"]);
      rBufferList.Add(m_BaseCtrl.FormatMessage(SetCameraValue(5, value)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Power(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Camera power on/off through the eUsePower toggle flag.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUsePower, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList WDR(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Maps the "wdr" command onto the eUseHlc flag.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      // NOTE: for some reason Sony camera refer to this as HLC, whereas the dranetiaD camera refers to it as WDR...weird!   we set the values for WDR here per dranetiaD
      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseHlc, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Aperture(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Here the bool means direction: "increase" gives true and anything else gives false.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["_action"];
      if (string.Compare(value, "increase") == 0)
        on = true;
      else if (string.Compare(value, "decrease") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseAperture, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList ExposureComp(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Reads Args["value"] and toggles eUseExposureComp on only for exactly "on".
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseExposureComp, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList ExposureLevel(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Increase/decrease is passed as true/false to eUseExposureCompLevel.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["_action"];
      if (string.Compare(value, "increase") == 0)
        on = true;
      else if (string.Compare(value, "decrease") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseExposureCompLevel, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList AutoSlowShutter(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUseAutoslow.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseAutoslow, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList BacklightCompensation(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of the eUseBackligth flag.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseBackligth, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Shutter(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // "increase" gives true and anything else gives false for the eUseShutter flag.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["_action"];
      if (string.Compare(value, "increase") == 0)
        on = true;
      else if (string.Compare(value, "decrease") == 0)
        on = false;

      // NOTE: Sonys docs indicate Shutter mode needs to be enabled befoe making changes - but this doesnt seem to 'stick', so just send the command
      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseShutter, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Defog(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // On/off toggle of eUseDefog.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      bool on = false;
      string value = Args["value"];
      if (string.Compare(value, "on") == 0)
        on = true;
      else if (string.Compare(value, "off") == 0)
        on = false;

      rBufferList.Add(m_BaseCtrl.FormatMessage(ChangeToggleFlag(ToggleFlags.eUseDefog, on)));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList Hlc(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Builds one DranetiaD-framed preset Goto message instead of a toggle-flag message.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      // HLC levels are sent as DranetiaD preset "Goto" commands instead of toggle flags. An
      // unrecognised value keeps the default preset, which is the same as "off".
      byte presetNumber = 0x74; // default FUNC (off)
      // A matching value overrides the 0x74 default with that level's preset number.
      string value = Args["value"];
      if (string.Compare(value, "off") == 0)
        presetNumber = 0x74;  // FUNC
      else if (string.Compare(value, "low") == 0)
        presetNumber = 0x73;  // FUNC LOW
      else if (string.Compare(value, "mid") == 0)
        presetNumber = 0x75;   // FUNC MID
      else if (string.Compare(value, "high") == 0)
        presetNumber = 0x77;  // FUNC HIGH

      // The four bytes start at zero and are filled through the ref arguments.
      byte cmd1 = 0;
      byte cmd2 = 0;
      byte data1 = 0;
      byte data2 = 0;
      // Fills in the four DranetiaD command and data bytes for a preset Goto; FormatMessageDranetiaD
      // then frames them.
      DranetiaD.GetPresetValues(presetNumber, DranetiaD.DranetiaPresetAction.Goto, ref cmd1, ref cmd2, ref data1, ref data2);
      // FormatMessageDranetiaD is used instead of FormatMessage, so this message uses the
      // DranetiaD framing.
      rBufferList.Add(m_BaseCtrl.FormatMessageDranetiaD(cmd1, cmd2, data1, data2));
      return rBufferList;
    }

    //**************************************************************************
    public PtzCommandBufferList HlcMask(Dictionary<string, string> Args, ref int WaitTimeMs)
    {
      // Same preset-Goto approach as Hlc, but for stepping or disabling the mask.
      PtzCommandBufferList rBufferList = m_CmdListPool.Checkout();
      WaitTimeMs = 5;
      // An unrecognised action keeps 0x74, the same preset Hlc uses for off. That differs from the
      // 0x7A sent for an explicit "off".
      byte presetNumber = 0x74; // default FUNC (off)
      string value = Args["_action"];
      if (string.Compare(value, "off") == 0)
        presetNumber = 0x7A;    // FUNC OFF
      else if (string.Compare(value, "decrease") == 0)
        presetNumber = 0x79;  // FUNC DOWN
      else if (string.Compare(value, "increase") == 0)
        presetNumber = 0x7B;   // FUNC UP
      byte cmd1 = 0;
      byte cmd2 = 0;
      byte data1 = 0;
      byte data2 = 0;

      // Converts the chosen preset into command and data bytes, which are then framed as a
      // DranetiaD message.
      DranetiaD.GetPresetValues(presetNumber, DranetiaD.DranetiaPresetAction.Goto, ref cmd1, ref cmd2, ref data1, ref data2);
      rBufferList.Add(m_BaseCtrl.FormatMessageDranetiaD(cmd1, cmd2, data1, data2));
      return rBufferList;
    }

    /// <summary>
    /// Message type used by ParseStatus. Its public fields are set through an object initializer
    /// and read back through the IPtzControlDriverMessage properties.
    /// </summary>
    private class Ptl11SonyCameraAddonMessage : IPtzControlDriverMessage
    {
      public IPtzControlDriverMessageType m_MessageType;
      public DateTime m_Timestamp;
      public object m_Value;

      public IPtzControlDriverMessageType MessageType
      {
        get { return m_MessageType; }
      }
      public DateTime TimeStamp
      {
        get { return m_Timestamp; }
      }
      /// <summary>
      /// Returns the stored object as is; for iris position messages it is the boxed int.
      /// </summary>
      public virtual object Value
      {
        get { return m_Value; }
      }
    }
  }
}

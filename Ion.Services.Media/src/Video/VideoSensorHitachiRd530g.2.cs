/*
 * Models one video sensor type on top of VideoSensorCommon, publishing its imaging settings as
 * attribute-tagged properties under the "media" HTTP service and VideoInputManagerService, with
 * read and write access at ProviderOrAbove. Each property getter shown returns null, zero or the
 * type default, and each setter discards its value. GetConfigFromDestination calls GetSensorValue
 * before deferring to the base class. SetConfigToDestination lets the base apply the change first,
 * then rewrites the shared VSConfiguration with the defaults from UpdateDefaultConfiguration. All
 * methods bracket their work with debug-level entry and exit logging on s_Logger.
 */
using System.Diagnostics;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Core;
using Ion.Services.Core.PortService;
using Ion.Services.Core.ProcessorService;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;
using Ion.Services.Media.Video;
using System.Xml.XPath;
                        
namespace Ion.Services.Media.Video
{
  /// <summary>
  /// Inherits its configuration plumbing and the VSConfiguration object from VideoSensorCommon,
  /// overriding only what differs for this sensor.
  /// </summary>
  public class VideoSensorHitachiRd530g : VideoSensorCommon
  {
    // *************************************************************************
    // *** Static constructor
    // *************************************************************************
    static VideoSensorHitachiRd530g()
    {
      // The list is assigned in a static constructor, so it runs once before the type is first
      // used and leaves no PTZ command advertised as supported.
      m_SupportedPtzCommands = new List<PtzCommandType>();
    }

    // *************************************************************************
    // *** Imaging Services
    // *************************************************************************
    /// <summary>
    /// Returns an enumeration of the image manipulation features that are supported by the sensor.
    /// </summary>
    public override ImagingFeatures SupportedImagingFeatures { get { return ImagingFeatures.None; } }

    /// <summary>
    /// Returns an enumeration of the image manipulation move options that are supported by the sensor.
    /// </summary>
    public override ImagingMoveOptions SupportedImagingMoveOptions { get { return ImagingMoveOptions.Nothing; } }
    /// <summary>
    /// Returns an empty string rather than null, so callers get no format choices without a null
    /// check.
    /// </summary>
    public override string SensorFormatPossibleValues { get { return ""; } }

    /// <summary>
    /// IsPossibleValuesDynamic is set and PossibleValues names the MirrorValues property below, so
    /// the allowed values come from that property rather than from a fixed list.
    /// </summary>
    [Property(
      ComponentAttributeName = "#.mirror",
      PossibleValues = "MirrorValues",
      IsPossibleValuesDynamic = true,
      ReadAccess = Access.ProviderOrAbove,
      WriteAccess = Access.ProviderOrAbove,
      HttpServiceName = "media",
      ServiceName = "VideoInputManagerService",
      IsCodeDefined = true)]
    public string Mirror
    {
      get
      {
        // Returns null, and the setter below stores nothing, so a written mirror value does not
        // come back on a later read.
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Supplies the dynamic possible values for Mirror, which here are null.
    /// </summary>
    public string MirrorValues { get { return null; } }

    /// <default>Auto</default>
    /// <possibleValues>Auto,Manual(not supported),+n,-n</possibleValues>
    [Property(
      ComponentAttributeName = "#.automaticexposure",
      PossibleValues = "AutomaticExposurePossibleValues",
      IsPossibleValuesDynamic = true,
      ReadAccess = Access.ProviderOrAbove,
      WriteAccess = Access.ProviderOrAbove,
      HttpServiceName = "media",
      ServiceName = "VideoInputManagerService",
      IsCodeDefined = true)]
    public override ExposureMode AutomaticExposure
    {
      get
      {
        // default(ExposureMode) is the enum member whose underlying value is zero.
        return default(ExposureMode);
      }
      set
      {
      }
    }

    /// <summary>
    /// Named by AutomaticExposure's PossibleValues attribute and returns null here.
    /// </summary>
    public virtual string AutomaticExposurePossibleValues { get { return null; } }

    /// <default>Auto</default>
    /// <possibleValues>Auto,1/10,1/30,1/60,...</possibleValues>
    [Property(
      ComponentAttributeName = "#.shutterspeed",
      PossibleValues = "ShutterSpeedPossibleValues",
      IsPossibleValuesDynamic = true,
      ReadAccess = Access.ProviderOrAbove,
      WriteAccess = Access.ProviderOrAbove,
      HttpServiceName = "media",
      ServiceName = "VideoInputManagerService",
      IsCodeDefined = true)]
    public override string ShutterSpeed
    {
      get
      {
        // Returns null, and the setter keeps nothing.
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Feeds the dynamic possible values for ShutterSpeed and returns null.
    /// </summary>
    public override string ShutterSpeedPossibleValues { get { return null; } }

    /// <default>63</default>
    /// <possibleValues>0-127</possibleValues>
    [Property(
        ComponentAttributeName = "#.brightness",
        MinValue = 0,
        MaxValue = 127,
        ReadAccess = Access.ProviderOrAbove,
        WriteAccess = Access.ProviderOrAbove,
        HttpServiceName = "media",
        ServiceName = "VideoInputManagerService",
        IsCodeDefined = true)]
    public virtual int Brightness
    {
      get
      {
        // Returns 0, the bottom of the 0 to 127 range set by MinValue and MaxValue.
        return 0;
      }
      set
      {
      }
    }


    /// <default>63</default>
    /// <possibleValues>0-127</possibleValues>
    [Property(
        ComponentAttributeName = "#.sharpness",
        MinValue = 0,
        MaxValue = 127,
        ReadAccess = Access.ProviderOrAbove,
        WriteAccess = Access.ProviderOrAbove,
        HttpServiceName = "media",
        ServiceName = "VideoInputManagerService",
        IsCodeDefined = true)]
    public virtual int Sharpness
    {
      get
      {
        // Same 0 to 127 range as Brightness; the getter returns 0 and the setter keeps nothing.
        return 0;
      }
      set
      {
      }
    }

    /// <default>63</default>
    /// <possibleValues>0-127</possibleValues>
    [Property(
        ComponentAttributeName = "#.contrast",
        MinValue = 0,
        MaxValue = 127,
        ReadAccess = Access.ProviderOrAbove,
        WriteAccess = Access.ProviderOrAbove,
        HttpServiceName = "media",
        ServiceName = "VideoInputManagerService",
        IsCodeDefined = true)]
    public virtual int Contrast
    {
      get
      {
        // Returns 0 within the 0 to 127 range, with no value kept by the setter.
        return 0;
      }
      set
      {
      }
    }


    [Property(
      ComponentAttributeName = "#.lenstype",
      PossibleValues = "LensTypePossibleValues",
      IsPossibleValuesDynamic = true,
      ReadAccess = Access.ProviderOrAbove,
      WriteAccess = Access.ProviderOrAbove,
      HttpServiceName = "media",
      ServiceName = "VideoInputManagerService",
      IsCodeDefined = true)]
    public virtual string LensType
    {
      get
      {
        // Returns null; allowed values come from LensTypePossibleValues because
        // IsPossibleValuesDynamic is set.
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Returns null as the dynamic value list for LensType.
    /// </summary>
    public virtual string LensTypePossibleValues { get { return null; } }

    /// <default>18</default>
    /// <possibleValues>0-18</possibleValues>
    [Property(
        ComponentAttributeName = "#.agclimit",
        MinValue = 0,
        MaxValue = 18,
        ReadAccess = Access.ProviderOrAbove,
        WriteAccess = Access.ProviderOrAbove,
        HttpServiceName = "media",
        ServiceName = "VideoInputManagerService",
        IsCodeDefined = true)]
    public virtual int AgcLimit
    {
      get
      {
        // Returns 0, the low end of the 0 to 18 range.
        return 0;
      }
      set
      {
      }
    }

    /// <default>18</default>
    /// <possibleValues>0-18</possibleValues>
    [Property(
        ComponentAttributeName = "#.gainlevel",
        MinValue = 0,
        MaxValue = 18,
        ReadAccess = Access.ProviderOrAbove,
        WriteAccess = Access.ProviderOrAbove,
        HttpServiceName = "media",
        ServiceName = "VideoInputManagerService",
        IsCodeDefined = true)]
    public virtual int GainLevel
    {
      get
      {
        // Returns 0 in the same 0 to 18 range as AgcLimit.
        return 0;
      }
      set
      {
      }
    }

    // *************************************************************************
    // *** Public methods
    // *************************************************************************

    /// <param name="vsConfiguration">The video sensor configuration to update</param>
    public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
    {
      // Static, so UpdateSensorValues can reuse it on VSConfiguration, and it can also run on a
      // configuration before any sensor instance exists; a null vsConfiguration throws on the
      // first assignment below.
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      vsConfiguration.Format = VideoFormat.Auto;
      vsConfiguration.Mirror = false;
      vsConfiguration.HueEnabled = true;
      vsConfiguration.Hue = 180;
      vsConfiguration.BackLight = BackLight.Off;
      vsConfiguration.BlackLevel = BlackLevel.High;
      vsConfiguration.AgcGain = true;
      vsConfiguration.ContrastEnhancement = ContrastEnhancement.Off;
      vsConfiguration.Gamma = Gamma.Off;
      // 63 for contrast, sharpness and brightness matches the documented default within 0 to 127.
      vsConfiguration.Contrast = 63;
      vsConfiguration.Sharpness = 63;
      vsConfiguration.Brightness = 63;
      vsConfiguration.PrivacyZoneMask = false;
      vsConfiguration.PrivacyColor = false;
      vsConfiguration.ImageStabilization = false;

      // Sensor-only settings go into the SensorSpecific map keyed by MediaProviderRpcSensorConfig;
      // the enum is cast to int before being stored.
      vsConfiguration.SensorSpecific[MediaProviderRpcSensorConfig.AutomaticExposure] = (int)ExposureMode.Auto;
      // The .0 forces floating-point division, storing about 0.016667 seconds; 1 / 60 in integers
      // would be 0.
      vsConfiguration.SensorSpecific[MediaProviderRpcSensorConfig.ShutterSpeed] = 1 / 60.0; // 1/60
      vsConfiguration.SensorSpecific[MediaProviderRpcSensorConfig.LensType] = "";
      // 18 is the top of the 0 to 18 range declared on AgcLimit and GainLevel.
      vsConfiguration.SensorSpecific[MediaProviderRpcSensorConfig.AgcLimit] = 18;
      vsConfiguration.SensorSpecific[MediaProviderRpcSensorConfig.GainLevel] = 18;

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
    {
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      // Runs before the base call, though here it only logs entry and exit.
      GetSensorValue();
      // valuesList is passed by ref, so the base may replace the dictionary instance as well as
      // fill it.
      base.GetConfigFromDestination(ref valuesList);

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    public override void SetConfigToDestination(PropertyNameList propNameList)
    {
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      // The base applies the named properties first; UpdateSensorValues then overwrites each field
      // that UpdateDefaultConfiguration sets, so those fields end with the defaults.
      base.SetConfigToDestination(propNameList);

      UpdateSensorValues();

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    public override void Reset()
    {
      // Logs entry and exit only; nothing is reset.
      s_Logger.LogMethodEntry(SeverityLevel.Debug);
      
      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    public override void TriggerWhiteBalance()
    {
      // Logs entry and exit only; no white balance is triggered.
      s_Logger.LogMethodEntry(SeverityLevel.Debug);
      
      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    // *************************************************************************
    // *** Private methods
    // *************************************************************************

    /// <returns>Returns the Shutter Speed Dictionary</returns>
    private Dictionary<string, int> GetShutterSpeedDic(string Format)
    {
      s_Logger.LogMethodEntry(SeverityLevel.Debug);
      // Returns null after the entry log, with no exit log on this path.
      return null;
    }

    private void GetSensorValue()
    {
      // Logs entry and exit only, so GetConfigFromDestination reads nothing from the sensor here.
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    private void UpdateSensorValues()
    {
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      // Apply the set of default configuration
      UpdateDefaultConfiguration(VSConfiguration);

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    private void ProcessZoom(PtzZoomCommand Command, int Speed, ref Dictionary<string, object> Cmds)
    {
      // Logs entry and exit only; Cmds is left as passed.
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

    private void ProcessFocus(PtzFocusCommand Command, int Speed, ref Dictionary<string, object> Cmds)
    {
      // Logs entry and exit only, adding nothing to Cmds.
      s_Logger.LogMethodEntry(SeverityLevel.Debug);

      s_Logger.LogMethodExit(SeverityLevel.Debug);
    }

  }
}

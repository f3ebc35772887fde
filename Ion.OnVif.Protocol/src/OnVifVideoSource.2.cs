/*
 * Presents one video source, with its encoder, resolution, bitrate, codec and multicast settings,
 * through the media video-source, data-object and API-component interfaces, while keeping no state
 * of its own. It declares no fields: every property getter returns its type's default (null, 0,
 * 0.0 or false), every setter discards the value given, every void method returns at once, and the
 * bool and byte[] methods give false or null. Because nothing is stored, no call order matters and
 * a value written through one member never appears through another. Many properties carry
 * PropertyAttribute metadata that pairs a "#."-prefixed attribute name with the "media" HTTP
 * service and VideoInputManagerService. Every accessor and method is marked NoInlining, so the JIT
 * keeps each one as a separate call.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Service.HttpServer;
using Ion.OnVif.Client;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Ion.OnVif.Protocol
{
  /// <summary>
  /// Overrides Dispose and Id, inherited through DataObject, and lists IDisposable, IDatabase and
  /// IDataObject beside the media and API interfaces.
  /// </summary>
  public class OnVifVideoSource : DataObject, Ion.Services.Media.IVideoSource, IDisposable, IDatabase, IDataObject, IApiComponent, IOnVifVideoSource

  {

    #region IDisposable

    /// <summary>
    /// Releases nothing, because the class holds no fields, so calling it twice or more has the
    /// same empty effect each time.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public override void Dispose()
    {
    }

    #endregion

    #region Initialize

    /// <summary>
    /// Neither stores nor reads the VideoEncoderConfiguration. After the call, Resolution, BitRate
    /// and the other properties still return their defaults. A null argument is accepted because it
    /// is never dereferenced.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void Initialize(VideoEncoderConfiguration vec)
    {
    }

    #endregion

    #region External Properties

    /// <summary>
    /// Returns null rather than an empty string, so code keyed on this token receives null.
    /// </summary>
    public string Token
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// Ignores the configuration it is given. Pulling settings from the destination therefore
    /// leaves every property at its default.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateConfigurationFromDestination(VideoEncoderConfiguration vec)
    {
    }

    /// <summary>
    /// The name list is not read, and no property value is sent anywhere.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateConfigurationToDestination(PropertyNameList propNameList)
    {
    }

    #endregion

    #region VideoSource Config

    /// <summary>
    /// Returns null, so a caller must check it before dereferencing it.
    /// </summary>
    public Ion.Services.Media.IVideoSourceBase Base
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(Ion.Services.Media.IVideoSourceBase);
      }
    }

    public int EncoderNo
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
    }

    #endregion

    #region IDataObject

    /// <summary>
    /// Overrides the inherited Id with 0 for every instance, so two instances cannot be told apart
    /// by Id.
    /// </summary>
    public override int Id
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
    }

    /// <summary>
    /// Always 0, the same as Id, so it gives no separate identity either.
    /// </summary>
    public int VideoInputUniqueId
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
    }

    #endregion

    #region IVideoSource

    ////////////////////////////////////////////////////////////////////////////////
    // IVideoSource Properties
    ////////////////////////////////////////////////////////////////////////////////
    #region Naming and Management

    public uint StreamManagerStreamId
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(uint);
      }
    }

    public string FullName
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// The setter discards its value. Writing true and then reading gives false.
    /// </summary>
    public bool FtpJpegMode
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(bool);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    public string Uri
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// Returns the enum's default, which is the member whose underlying value is 0, or plain 0 if
    /// no member has that value. The setter keeps nothing.
    /// </summary>
    public Ion.Services.Media.Common.VideoSourceType VideoSourceType
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(Ion.Services.Media.Common.VideoSourceType);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Writing 3 and then reading gives 0, because the setter stores nothing.
    /// </summary>
    public uint VideoSourceIndex
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(uint);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }
    #endregion

    #region Resolution Settings

    /// <summary>
    /// The attribute combines the Oem and Timelapse read levels with bitwise OR, declares a MaxSize
    /// of 32 for the resolution text, and gives no WriteAccess. The getter returns null and the
    /// setter discards its value.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.resolution", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
    public string Resolution
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Unlike ResolutionList, this property carries no PropertyAttribute. It returns null.
    /// </summary>
    public string ResolutionPossibleValues
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// Getter only; returns null, so the published resolution list is null rather than an empty
    /// list.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.resolutionlist", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public string ResolutionList
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// Always reads 0; the setter stores nothing.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.skiprate", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int SkipRate
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }
    #endregion

    #region Framerate and Quality

    /// <summary>
    /// A double that reads 0.0 whatever was written to it before.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.framerate", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public double FrameRate
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(double);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Returns null, so no frame rate choices are offered.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.frameratelist", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public string FrameRateList
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// Reads 0 after any write, since the setter keeps nothing.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.quality", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int Quality
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Reads 0, as MaxQp does, so the two quantizer limits are always equal.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.minqp", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int MinQp
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    [PropertyAttribute(ComponentAttributeName = "#.maxqp", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int MaxQp
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    #endregion

    #region Bitrate and Key Frame Interval

    /// <summary>
    /// Setting 4000 and then reading gives 0. MinBitrate and MaxBitrate also read 0, so the
    /// reported bitrate always equals both limits.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.bitrate", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int BitRate
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// The attribute declares one allowed value, "variablebitrate". The getter returns null and the
    /// setter discards its argument.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.ratecontrol", PossibleValues = "variablebitrate", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public string RateControl
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Read-only and always 0; there is no setter through which a limit could be changed.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.minbitrate", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int MinBitrate
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
    }

    [PropertyAttribute(ComponentAttributeName = "#.maxbitrate", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int MaxBitrate
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
    }

    /// <summary>
    /// Carries no PropertyAttribute, unlike IntraInterval, and reads 0.
    /// </summary>
    public int KeyFrameInterval
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Published under "#.intrainterval"; it reads 0 and its setter stores nothing.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.intrainterval", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public int IntraInterval
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Returns null; a value assigned is not kept.
    /// </summary>
    public string GopStructure
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }
    #endregion

    #region Codec Settings
    /// <summary>
    /// Returns null, and the setter discards the format it is given.
    /// </summary>
    public string FrameFormat
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Reads false, even right after true is assigned.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.motionbitmapenable", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public bool MotionBitMapEnable
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(bool);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// The attribute declares the single allowed value "disabled". The getter returns null.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.vbraggressiveness", PossibleValues = "disabled", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public string VbrAggressiveness
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// PossibleValues is a comma-separated list of three values: baseline, main and high. The
    /// getter returns null and the setter keeps nothing.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.profile", PossibleValues = "baseline,main,high", ReadAccess = (AccessLevel.Oem | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public string Profile
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    #endregion

    #region Multicast Settings

    /// <summary>
    /// The only property here whose attribute sets WriteAccess and IsExportable, and the only
    /// virtual one, so a derived class can override both accessors. Read and write access are both
    /// OemOrUser. Here it reads false.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.multicastauto", ReadAccess = (AccessLevel.OemOrUser), WriteAccess = (AccessLevel.OemOrUser), IsExportable = true, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public virtual bool MulticastAuto
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(bool);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    [PropertyAttribute(ComponentAttributeName = "#.multicastipaddress", ReadAccess = (AccessLevel.OemOrUser), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 15)]
    public string MulticastIPAddress
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// A MaxSize of 39 matches a full IPv6 address: eight groups of four hex digits (32) plus seven
    /// colons. Unlike the IPv4 property, read access also includes Timelapse.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.multicastipv6address", ReadAccess = (AccessLevel.OemOrUser | AccessLevel.Timelapse), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 39)]
    public string MulticastIPv6Address
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Reads 0, and the setter stores nothing.
    /// </summary>
    public int MulticastPort
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Does nothing, so MulticastPort still reads 0 after this call.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void RefreshMulticastPort()
    {
    }

    /// <summary>
    /// Reads 0 after any write.
    /// </summary>
    public int MulticastTTL
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(int);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    // Multicast/Unicast control
    [PropertyAttribute(ComponentAttributeName = "#.alwayson", ReadAccess = (AccessLevel.OemOrUser), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public bool AlwaysOn
    {
      // Reads false; the setter discards the value given.
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(bool);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Reads false, and a value assigned is not kept.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.multipartcompliant", ReadAccess = (AccessLevel.OemOrUser), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
    public bool MultipartCompliant
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(bool);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Boundary text is declared with a MaxSize of 32, and the getter returns null.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.multipartheaderboundry", ReadAccess = (AccessLevel.OemOrUser), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
    public string MultipartHeaderBoundry
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    /// <summary>
    /// Same limit of 32 as the header boundary; it also returns null and keeps nothing that is
    /// assigned.
    /// </summary>
    [PropertyAttribute(ComponentAttributeName = "#.multipartbodyboundry", ReadAccess = (AccessLevel.OemOrUser), HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true, MaxSize = 32)]
    public string MultipartBodyBoundry
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }


    #endregion

    #region Misc. Properties

    /// <summary>
    /// Reads false, so the source is reported as absent even after true is assigned.
    /// </summary>
    public bool SourcePresent
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(bool);
      }
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      set
      {
      }
    }

    // read-only
    public string ClientUri
    {
      // Returns null.
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    #endregion

    #region Methods

    ////////////////////////////////////////////////////////////////////////////////
    // IVideoSource methods
    ////////////////////////////////////////////////////////////////////////////////
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void GetConfigFromDestination(PropertyNameList propNameList)
    {
    }

    /// <summary>
    /// Sends nothing and reads nothing from the name list.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void SetConfigToDestination(PropertyNameList propNameList)
    {
    }

    /// <summary>
    /// Returns false on every call, so callers see each key-frame request as not honoured.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public bool RequestIFrame()
    {
      return default(bool);
    }

    /// <summary>
    /// Returns null, not an empty array, so callers must check for null before reading Length.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public byte[] RequestJpeg()
    {
      return default(byte[]);
    }

    /// <summary>
    /// Leaves the list reference as passed. A null list stays null, existing elements are not
    /// touched, and pathBase is not read.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void GetSourceStatistics(ref List<StatisticElement> seList, string pathBase)
    {
    }

    /// <summary>
    /// Behaves like GetSourceStatistics: the list and pathBase are left untouched.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void GetSourceAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
    {
    }

    /// <summary>
    /// Returns false for every resolution, because there is no stored resolution to check.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public bool IsCurrentResolutionValid()
    {
      return default(bool);
    }

    /// <summary>
    /// Returns false whether Enable is true or false, and changes no state.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public bool StreamRequest(bool Enable)
    {
      return default(bool);
    }

    #endregion

    #endregion

    #region IApiComponent

    /// <summary>
    /// Returns null, so any name built from it has a null part.
    /// </summary>
    public string SubComponentName
    {
      [MethodImplAttribute(MethodImplOptions.NoInlining)]
      get
      {
        return default(string);
      }
    }

    /// <summary>
    /// Does nothing; SubComponentName still returns null afterwards.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateComponentName()
    {
    }

    /// <summary>
    /// The new health condition is not read or stored.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateThreatLevel(HealthCondition newHealthCondition)
    {
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Returns false on every call.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private bool UpdateStreamState()
    {
      return default(bool);
    }

    /// <summary>
    /// Reads nothing from the list, so no property changes when it runs.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    private void UpdateConfiguration(List<HttpProperty> httpProperties)
    {
    }

    #endregion

  }

}

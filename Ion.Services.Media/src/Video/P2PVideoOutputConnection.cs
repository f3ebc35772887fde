/*
 * Exposes a point-to-point video output connection as a set of user-editable attributes of the
 * media service. Each property forwards to the base media output connection, and several check the
 * range or choice before writing. Every constructor marks the object as an output connection and
 * then calls CommonInit, which adds the attribute names and then registers the data object. The
 * two constructors that take a video output also record it and the connection type in force at
 * start-up. A passive connection reports itself enabled only while its supported codec list, set
 * through SetSupportedCodecList, includes H.264, and session ids come from one counter shared by
 * all instances.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Text;

using Ion;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;

namespace Ion.Services.Media.Video
{
  public class P2PVideoOutputConnection : Ion.Services.Media.Point_to_Point.P2PMediaOutputConnection
  {
    /// <summary>
    /// Builds the connection from a stored id only; no video output is attached, so FullName falls
    /// back to the bare instance name.
    /// </summary>
    public P2PVideoOutputConnection(int id) : base(id)
    {
      m_isOutputConnection = true;
      CommonInit();
    }

    public P2PVideoOutputConnection(IVideoOutput vo, Ion.Services.Media.Data.P2PMediaOutputConnectionConfiguration config)
      : base(config)
    {
      m_isOutputConnection = true;
      m_VideoOutput = vo;
      // Records the connection type as it stands right after base construction, before any later
      // change through the ConnectionType setter.
      m_BootConnectionType = ConnectionType;
      CommonInit();
    }

    /// <summary>
    /// Creates a further instance from a template configuration: the destination decoder name and
    /// the output id of vo are written into it, and the media type is forced to audio plus video.
    /// </summary>
    public P2PVideoOutputConnection(IVideoOutput vo, Ion.Services.Media.Data.P2PMediaOutputConnectionConfiguration template, int uniqueId, string DestDecoder, int instance)
      : base(template, uniqueId, instance)
    {
      m_isOutputConnection = true;
      m_VideoOutput = vo;
      base.DstDecoder = DestDecoder;
      m_Configuration["MediaType"] = P2PConnectionMediaType.P2P_AUDIO_VIDEO.ToString();
      m_Configuration["DstOutput"] = vo.VideoOutputId;
      m_BootConnectionType = ConnectionType;
      CommonInit();
    }


    public IVideoOutput VideoOutput
    {
      get
      {
        return m_VideoOutput;
      }
    }

    public int SessionId
    {
      get
      {
        return m_SessionId;
      }
    }

    /// <summary>
    /// Takes the next value of the static counter under s_IdLockObj, so concurrent callers get
    /// distinct ids: the first call in the process yields 1, the next 2, and so on; until this is
    /// called SessionId stays -1.
    /// </summary>
    public int GenerateNewSessionId()
    {
      lock (s_IdLockObj)
      {
        m_SessionId = s_NextSessionId++;
      }
      return m_SessionId;
    }



    public void SetSupportedCodecList(List<P2PActiveClientSupportedCodec> SupportedCodecList)
    {
      // Stores a copy, so later changes to the caller's list do not alter what Enabled checks.
      m_SupportedCodecList = new List<P2PActiveClientSupportedCodec>(SupportedCodecList);
    }

    /// <summary>
    /// Writes the base's passive liveness field directly, with no check.
    /// </summary>
    public void SetPassiveLiveness(bool live)
    {
      m_PassiveLiveness = live;
    }
    #region Object Model

    public override int UniqueId
    {
      get
      {
        return base.UniqueId;
      }
    }


    [Ion.Framework.Property(ComponentAttributeName = "#.enabled"
        , IsPublic = true
        , ReadAccess = IonRole.User
        , WriteAccess = IonRole.User
        , HttpServiceName = "media"
        , ServiceName = "VideoOutputManagerService"
        , IsExportable = false)]
    public override bool Enabled
    {
      get
      {
        bool retValue;
        retValue = base.Enabled;
        // The type comparison ignores case, and an active connection returns the base value
        // unchanged; a passive one whose codec list holds only some other codec reports false even
        // when the stored flag is true.
        if (String.Compare(this.ConnectionType, "passive", true) == 0)
        {
          if (!m_SupportedCodecList.Contains(P2PActiveClientSupportedCodec.P2P_AUDIO_VIDEO_H264))
          {
            retValue = false;
          }
        }
        return retValue;
      }
      set
      {
        base.Enabled = value;
      }
    }

    public int Instance
    {
      get
      {
        return base.Instance;
      }
      set
      {
        base.Instance = value;
      }
    }

    public string InstanceName
    {
      get
      {
        return base.InstanceName;
      }
    }

    public override string FullName
    {
      get
      {
        // With a video output attached, the name is its ToString text, a dot, then the instance
        // name.
        if (VideoOutput == null)
        {
          return InstanceName;
        }
        return string.Format("{0}.{1}", VideoOutput.ToString(), InstanceName);
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.description"
    , IsPublic = true
    , ReadAccess = IonRole.User
    , WriteAccess = IonRole.User
    , HttpServiceName = "media"
    , ServiceName = "VideoOutputManagerService"
    , IsExportable = false
    , MaxSize = 255)]
    public string Description
    {
      get
      {
        return base.Description;
      }
      set
      {
        base.Description = value;
      }
    }
    [Ion.Framework.Property(ComponentAttributeName = "#.dstaddress"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false
      , MaxSize = 15)]
    public string DstAddress
    {
      get
      {
        return base.DstAddress;
      }
      set
      {
        base.DstAddress = value;
      }
    }
    [Ion.Framework.Property(MinValue = 1, MaxValue = 65535, ComponentAttributeName = "#.dstport"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false)]
    public ushort DstPort
    {
      get
      {
        return base.DstPort;
      }
      set
      {
        // Validation runs against the full attribute name before the base value changes, so if it
        // throws, the old port stays in place.
        AttributeValidation.Validate(this, FullName + ".dstport", value);
        base.DstPort = value;
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.dstoutput"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false)]
    public string DstOutput
    {
      get
      {
        return base.DstOutput;
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.dstdecoder"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false)]
    public string DstDecoder
    {
      get
      {
        return base.DstDecoder;
      }
    }

    [Ion.Framework.Property(PossibleValues = "ConnectionTypeValues"
       , IsPossibleValuesDynamic = true
       , ComponentAttributeName = "#.connectiontype"
       , IsPublic = true
       , ReadAccess = IonRole.User
       , WriteAccess = IonRole.User
       , HttpServiceName = "media"
       , ServiceName = "VideoOutputManagerService"
       , IsExportable = false)]
    public string ConnectionType
    {
      get
      {
        return base.ConnectionType;
      }
      set
      {
        // The accepted set comes from ConnectionTypeValues, and the value is lowercased both for
        // the check and for storage: "Passive" is stored as "passive", while "idle" raises
        // InvalidRangeException and leaves the type unchanged.
        List<string> possibleValues = new List<string>(this.ConnectionTypeValues.Split(new char[] { ',' }));
        if (!possibleValues.Contains(value.ToLower()))
        {
          throw new InvalidRangeException();
        }
        base.ConnectionType = value.ToLower();
      }
    }


    public string ConnectionTypeValues
    {
      get { return "passive,active"; }
    }

    [Ion.Framework.Property(MinValue = 000, MaxValue = 60, ComponentAttributeName = "#.maximumframerate"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false)]
    public int MaximumFrameRate
    {
      get
      {
        return base.MaximumFrameRate;
      }
      set
      {
        // Accepts 0 to 60 inclusive, matching the attribute bounds; -1 or 61 throws before the
        // base is touched.
        if (value < 0 || value > 60)
        {
          throw new InvalidRangeException();
        }

        base.MaximumFrameRate = value;
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.activeconnectionuri"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false
      , MaxSize = 1024)]
    public string ActiveConnectionURI
    {
      get
      {
        return base.ActiveConnectionURI;
      }
      set
      {
        base.ActiveConnectionURI = value;
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.activeconnectionstatus"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false)]
    public string ActiveConnectionStatus
    {
      get
      {
        return base.ActiveConnectionStatus;
      }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public override List<P2PActiveClientSupportedCodec> SupportedCodecList { get { return m_SupportedCodecList; } }

    /// <summary>
    /// The two attribute declarations publish this one property under both the activestreammode and
    /// the streammode attribute names.
    /// </summary>
    [Ion.Framework.Property(PossibleValues = "StreamModeValues"
              , IsPossibleValuesDynamic = true
              , ComponentAttributeName = "#.activestreammode"
               , IsPublic = true
               , ReadAccess = IonRole.User
               , WriteAccess = IonRole.User
               , HttpServiceName = "media"
               , ServiceName = "VideoOutputManagerService"
               , IsExportable = false)]
    [Ion.Framework.Property(PossibleValues = "StreamModeValues"
          , IsPossibleValuesDynamic = true
          , ComponentAttributeName = "#.streammode"
           , IsPublic = true
           , ReadAccess = IonRole.User
           , WriteAccess = IonRole.User
           , HttpServiceName = "media"
           , ServiceName = "VideoOutputManagerService"
           , IsExportable = false)]
    public override P2PStreamMode StreamMode
    {
      get
      {
        return base.StreamMode;
      }
      set
      {
        base.StreamMode = value;
      }
    }

    public string StreamModeValues
    {
      get
      {
        // Joins the names of every P2PStreamMode value with commas and no spaces, in the order
        // Enum.GetValues yields them; the length check keeps a comma off the front.
        StringBuilder StreamModeValues = new StringBuilder();
        foreach (P2PStreamMode streamMode in Enum.GetValues(typeof(Ion.Framework.Point_to_Point.P2PStreamMode)))
        {
          if (StreamModeValues.Length != 0)
            StreamModeValues.Append(',');
          StreamModeValues.Append(streamMode.ToString());
        }
        return StreamModeValues.ToString();
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.srcaddress"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , WriteAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService"
      , IsExportable = false
      , MaxSize = 15)]
    public override string SrcAddress
    {
      get
      {
        return base.SrcAddress;
      }
      set
      {
        base.SrcAddress = value;
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.liveness"
        , IsPublic = true
        , ReadAccess = IonRole.User
        , WriteAccess = IonRole.Administrator
        , HttpServiceName = "media"
        , ServiceName = "VideoOutputManagerService"
        , IsExportable = false)]
    public override bool Liveness
    {
      // Only a getter is declared at this level, so the value comes straight from the base.
      get
      {
        return base.Liveness;
      }
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Each string must match a property name of this class exactly, and RegisterDataObject runs
    /// only after all thirteen names have been added.
    /// </summary>
    void CommonInit()
    {
      this.AddPropertyRegInfo("Enabled");
      this.AddPropertyRegInfo("Description");
      this.AddPropertyRegInfo("DstAddress");
      this.AddPropertyRegInfo("DstPort");
      this.AddPropertyRegInfo("DstOutput");
      this.AddPropertyRegInfo("DstDecoder");
      this.AddPropertyRegInfo("ConnectionType");
      this.AddPropertyRegInfo("MaximumFrameRate");
      this.AddPropertyRegInfo("ActiveConnectionURI");
      this.AddPropertyRegInfo("ActiveConnectionStatus");
      this.AddPropertyRegInfo("StreamMode");
      this.AddPropertyRegInfo("SrcAddress");
      this.AddPropertyRegInfo("Liveness");
      this.RegisterDataObject();
    }

    #endregion

    #region Data Members

    IVideoOutput m_VideoOutput;

    /// <summary>
    /// -1 means no session id has been generated yet for this connection.
    /// </summary>
    int m_SessionId = -1;
    private static object s_IdLockObj = new object();
    /// <summary>
    /// Shared by all connections and guarded by s_IdLockObj; holds the id that the next
    /// GenerateNewSessionId call will hand out.
    /// </summary>
    private static int s_NextSessionId = 1;
    /// <summary>
    /// Defaults to H.264 alone, so a passive connection counts as enabled until a list without
    /// H.264 is set.
    /// </summary>
    private List<P2PActiveClientSupportedCodec> m_SupportedCodecList = new List<P2PActiveClientSupportedCodec>() { P2PActiveClientSupportedCodec.P2P_AUDIO_VIDEO_H264 };
    #endregion
  }
}

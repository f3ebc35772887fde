/*
 * Creates user ONVIF profiles and media profiles and rebuilds them from stored configuration. It
 * also manages discovery scopes, snapshot expiry and the response cache, and turns ONVIF objects
 * to and from XML through a shared cache of serializers. Creating a profile first writes a
 * configuration record inside a TransactionScope. Only after that succeeds does it add the profile
 * to the in-memory list and the per-board indexes, then rerun the media association update. The
 * static s_Lock guards the serializer cache, scope changes and profile creation, so those steps
 * never interleave across requests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.Transactions;
using Ion.Services.Core.Common;

using HttpServer;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Helpers;
using Ion.Framework.UnitDiscovery;


using Ion.Services.Web.Data;
using Ion.Services.Web.OnVif;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Device;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Services.Web.OnVif.Serializer;

using Ion.Soap.Common;

namespace Ion.Services.Web
{
  public partial class OnVifService : BaseService, IOnVifService, IOnVifServiceMedia, IOnVifServicePtz, IOnVifServiceRecording, IOnVifServiceIo, IOnVifServiceAnalytic

  {
    #region Public Methods
    /// <summary>
    /// Rebuilds one stored media profile. Each token in the record is resolved against the loaded
    /// configuration maps. If any token is set but cannot be found, the method logs the token and
    /// returns before anything is added, so a partly resolved profile is never published.
    /// </summary>
    public void CreateUserMediaProfileFromConfiguration(OnVifMediaProfilesConfiguration pc)
    {
      // BoardId falls back to 0 when the record has no "BoardId" value, so such profiles land in
      // board 0's index.
      MediaProfile profile = new MediaProfile
      {
        token = pc["Token"] as string,
        Name = pc["Name"] as string,
        @fixed = false,
        fixedSpecified = true,
        Configurations = new ConfigurationSet(),
        BoardId = Convert.ToInt32(pc["BoardId"] ?? 0)
      };

      Dictionary<string, MediaProfile> mediaprofileIndex = GetMediaProfilesIndexForBoard(profile.BoardId);

      // A token already indexed for the same board is logged and skipped, so calling this twice
      // for one record adds only one profile.
      if (mediaprofileIndex.ContainsKey(profile.token))
      {
        IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserMediaProfileFromConfiguration : profileToken " + profile.token + " already exist.");
        return;
      }

      // An empty or missing token leaves that slot of the ConfigurationSet unset rather than
      // failing.
      if (!String.IsNullOrEmpty((String)pc["VideoSourceToken"]))
      {
        String VideoSourceToken = (String)pc["VideoSourceToken"];

        if (m_VideoSourcesConfigurations.ContainsKey(VideoSourceToken))
        {
          profile.Configurations.VideoSource = m_VideoSourcesConfigurations[VideoSourceToken];
        }
        else
        {
          IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserProfileFromConfiguration : VideoSourceToken " + VideoSourceToken + " not available.");
          return;
        }
      }

      if (!String.IsNullOrEmpty((String)pc["AudioSourceToken"]))
      {
        String AudioSourceToken = (String)pc["AudioSourceToken"]; 

        if (m_AudioSources.ContainsKey(AudioSourceToken))
        {
          profile.Configurations.AudioSource = m_AudioSources[(String)pc["AudioSourceToken"]];
        }
        else
        {
          IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserProfileFromConfiguration : AudioSourceToken " + AudioSourceToken + " not available.");
          return;
        }
      }

      if (!String.IsNullOrEmpty((String)pc["VideoEncoderToken"]))
      {
        String VideoEncoderToken = (String)pc["VideoEncoderToken"];
        // Widens the stored token so any codec matches. For example, "Enc.h264_2" becomes the
        // pattern "Enc\..*_2", which matches "Enc.mjpeg_2" or "Enc.h265_2". Tokens without a
        // ".h26?_" or ".mjpeg_" part stay unchanged and are used as a regex as they are.
        var pattern = Regex.Replace(VideoEncoderToken, @"\.(h26._|mjpeg_)", @"\..*_");

        // IsMatch is not anchored, so any encoder token containing the pattern qualifies, and the
        // first one in m_VideoEncoders2's enumeration order is taken.
        var videoEncoderConfig =
            m_VideoEncoders2.Values.Where(v => Regex.IsMatch(v.token, pattern))
            .FirstOrDefault();

        if (videoEncoderConfig != null)
        {
          profile.Configurations.VideoEncoder = videoEncoderConfig;
        }
        else
        {
          IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserProfileFromConfiguration : VideoEncoderToken " + VideoEncoderToken + "(" + pattern + ") not available.");
          return;
        }
      }

      if (!String.IsNullOrEmpty((String)pc["AudioEncoderToken"]))
      {
        String AudioEncoderToken = (String)pc["AudioEncoderToken"];

        if (m_AudioEncoders2.ContainsKey(AudioEncoderToken)) 
        {
          profile.Configurations.AudioEncoder = m_AudioEncoders2[(String)pc["AudioEncoderToken"]];
        }
        else
        {
          IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserProfileFromConfiguration : AudioEncoderToken " + AudioEncoderToken + " not available.");
          return;
        }
      }

      if (!String.IsNullOrEmpty((String)pc["PTZToken"]))
      {
        String PTZToken = (String)pc["PTZToken"];
        if (m_Ptzs.ContainsKey(PTZToken))
        {
          profile.Configurations.PTZ = m_Ptzs[(String)pc["PTZToken"]];
        }
        else
        {
          IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserProfileFromConfiguration : PTZToken " + PTZToken + " not available.");
          return;
        }
      }

      if (!String.IsNullOrEmpty((String)pc["MetadataToken"]))
      {
        String Token = (String)pc["MetadataToken"];
        // There is a single metadata configuration, so the token must equal m_Metadata's own token
        // rather than be looked up in a map.
        if (m_Metadata != null && m_Metadata.token == Token)
        {
          profile.Configurations.Metadata = m_Metadata;
        }
        else
        {
          IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "OnVifService::CreateUserProfileFromConfiguration : MetadataToken " + Token + " not available.");
          return;
        }
      }

      // Reached only after every requested token resolved. The profile is then put in the list,
      // the board's profile index and the board's configuration index, keyed by the same token.
      m_MediaProfiles.Add(profile);

      mediaprofileIndex[profile.token] = profile;
      GetMediaProfilesConfigurationIndexForBoard(profile.BoardId)[profile.token] = pc;
      UpdateMediaProfileConfiguration(profile);
    }

    /// <summary>
    /// Loads both kinds of stored user profiles, legacy profiles first and then media profiles.
    /// Each list's association update runs only when that list was retrieved.
    /// </summary>
    public void CreateOrRefreshUserProfiles()
    {
      List<OnVifProfilesConfiguration> ProfileConfigList = Configuration.RetrieveList<OnVifProfilesConfiguration>(GetType().Name);

      if (ProfileConfigList != null)
      {
        foreach (OnVifProfilesConfiguration pc in ProfileConfigList)
        {
          // Records whose UniqueId is "-1" are passed over; "-1" is the same id the create methods
          // hand to CreateNewFromTemplate.
          if (pc.UniqueId != "-1")
          {
            CreateUserProfileFromConfiguration(pc);
          }
        }
        // Runs once after the whole list, so associations are computed over all restored profiles,
        // not one at a time.
        UpdateProfilesFromMediaAssociation();
      }

      List<OnVifMediaProfilesConfiguration> MediaProfileConfigList = Configuration.RetrieveList<OnVifMediaProfilesConfiguration>(GetType().Name);

      if (MediaProfileConfigList != null)
      {
        foreach (OnVifMediaProfilesConfiguration pc in MediaProfileConfigList)
        {
          if (pc.UniqueId != "-1")
          {
            CreateUserMediaProfileFromConfiguration(pc);
          }
        }
        UpdateMediaProfilesFromMediaAssociation();
      }

    }

    public override bool IsServiceEnabled()
    {
      // A null answer from the product manager counts as unsupported.
      bool ? isonvifsupported = ProductManager.GetInstance().IsFeatureSupported("onvif.protocol");
      return isonvifsupported.HasValue && isonvifsupported.Value;
    }

    public static string Serialize(object obj)
    {
      // 65536 is only the starting StringBuilder capacity for the IXmlSerializable branch; the
      // XmlSerializer branch ignores the size.
      return Serialize(obj, 65536);
    }

    public static string Serialize(object obj, string cacheId)
    {
      string content = Serialize(obj);

      // The result is stored in the helper's cache only when serialization produced text, a cache
      // id was given and caching is on. A null result is returned but never cached.
      if (content != null && cacheId != null && s_OnvifCacheEnabled)
      {
        OnVifHelper.GetInstance().SetCachedOnVifResponse(cacheId, content);
      }

      return content;
    }

    public static string Serialize(object obj, int size)
    {

      // Types that write their own XML skip the serializer cache and the tds/tt prefixes entirely.
      if (obj is IXmlSerializable)
      {
        StringBuilder sb = new StringBuilder(size);
        StringWriter textWriter = new StringWriter(sb);
        XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
        xmlWriterSettings.OmitXmlDeclaration = true;
        xmlWriterSettings.Encoding = Encoding.UTF8;
        // Fragment conformance lets WriteXml emit several top-level elements, or none, without a
        // single root element.
        xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;

        using (var xmlWriter = XmlWriter.Create(textWriter, xmlWriterSettings))
        {
          ((IXmlSerializable)obj).WriteXml(xmlWriter);
          xmlWriter.Close();
        }
        return sb.ToString();
      }

      // The tds and tt prefixes are added on first use and then reused for every later
      // XmlSerializer call.
      if (s_Namespaces.Count == 0)
      {
        s_Namespaces.Add("tds", "http://www.onvif.org/ver10/device/wsdl");
        s_Namespaces.Add("tt", "http://www.onvif.org/ver10/schema");
      }

      Stream stream = null;
      StreamReader r = null;
      try
      {
        Type type = obj.GetType();
        // The cache key is the full type name, so two types with the same name in different
        // namespaces get separate serializers.
        String key = type.Namespace + "." + type.Name;
        XmlSerializer serializer = null;

        // The lookup and insert happen under s_Lock, so concurrent first calls for one type store
        // a single serializer.
        lock (s_Lock)
        {
          if (!s_SerializerCache.ContainsKey(key))
          {
            serializer = OnVifFactory.GetSerializer(obj.GetType());
            if (serializer == null)
            {
              IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "XXXX - Serializer type not found: " + key);
              // Returning null here still runs the finally block; both readers are still null
              // then, and the null-conditional calls skip them.
              return null;
            }

            s_SerializerCache[key] = serializer;
          }
          else
          {
            serializer = s_SerializerCache[key];
          }
        }

        stream = new MemoryStream();
        XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
        xmlWriterSettings.OmitXmlDeclaration = true;
        xmlWriterSettings.Encoding = Encoding.UTF8;

        using (var xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
        {
          serializer.Serialize(xmlWriter, obj, s_Namespaces);
          // The stream is rewound so ReadToEnd reads the whole document just written.
          // StreamReader's default encoding detection turns the UTF-8 bytes back into a string.
          stream.Seek(0, SeekOrigin.Begin);
          r = new StreamReader(stream); 
          return r.ReadToEnd();
        }

      }
      finally
      {
        r?.Dispose();
        stream?.Dispose();
      }
    }

    /// <summary>
    /// Uses the same keyed serializer cache as Serialize. It returns null when no serializer exists
    /// for the type. Any exception while parsing is written to the console and rethrown as a
    /// Receiver/ActionFailed SoapException.
    /// </summary>
    public static OnVifBase Deserialize(string xml, Type type)
    {
      StringReader textReader = null;
      try
      {
        textReader = new StringReader(xml);
        String key = type.Namespace + "." + type.Name;
        XmlSerializer serializer = null;

        lock (s_Lock)
        {
          if (!s_SerializerCache.ContainsKey(key))
          {
            serializer = OnVifFactory.GetSerializer(type);
            if (serializer == null)
            {
              IonLogger.GetInstance().Log(TraceModule.Services, TraceLevel.Error, "XXXX - Serializer type not found: " + key);
              return null;
            }

            s_SerializerCache[key] = serializer;
          }
          else
          {
            serializer = s_SerializerCache[key];
          }
        }

        return (OnVifBase)serializer.Deserialize(new OnVifXmlReader(textReader));
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.ToString());
        throw new SoapException("Deserialize", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapFaultReason.ActionFailed, SoapFaultDetail.ActionFailed);
      }
      finally
      {
        textReader?.Dispose();
      }
    }

    public static OnVifBase Deserialize(XmlReader xmlReader, Type type)
    {
      // The type must implement IXmlSerializable and derive from OnVifBase, because the instance
      // is created by its assembly-qualified name and then cast both ways.
      IXmlSerializable obj = Reflection.CreateInstance(type.AssemblyQualifiedName) as IXmlSerializable;
      obj.ReadXml(xmlReader);
      return (OnVifBase)obj;
    }

    public static PTZSpaces SupportedPtzSpaces { get { return s_PtzSpaces; } }

    /// <summary>
    /// Deletes every stored scope record in one transaction. Only when that scope has been disposed
    /// are the discovery helper and the in-memory map reset, so a failed delete surfaces as a
    /// SoapException before either is touched.
    /// </summary>
    public void ResetScopes()
    {
      lock (s_Lock)
      {
        using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
        {
          try
          {
            foreach (OnVifScopesConfiguration config in m_ScopesConfiguration.Values)
            {
              config.Remove();
            }
            ts.Complete();
          }
          catch
          {
            // Any failure while removing records is reported as ResourceUnknownFault, and the
            // original exception is dropped.
            throw new SoapException("ResetScopes", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
          }
        }

        DiscoveryHelper.GetInstance().ResetScopes();
        m_ScopesConfiguration.Clear();
      }
    }

    public void AddScope(string scope)
    {
      lock (s_Lock)
      {
        // The trimmed text is used for the discovery checks and registration. The untrimmed scope
        // is what gets stored in the record and used as the map key, so RemoveScope must be given
        // the same untrimmed text to find it.
        string unescped = scope.Trim();
        // A scope that is already registered and configurable is accepted silently with no change.
        // One that is registered but not configurable raises ScopeOverwrite.
        if (DiscoveryHelper.GetInstance().IsScopeRegistered(unescped))
        {
          if (!DiscoveryHelper.GetInstance().IsScopeConfigurable(unescped))
          {
            throw new SoapException("AddScope", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.ScopeOverwrite, SoapFaultDetail.ScopeOverwrite);
          }
        }
        else
        {
          OnVifScopesConfiguration config = null;

          using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
          {
            try
            {
              // When the template yields no record, the transaction is not completed, and the
              // checks below leave discovery and the map unchanged without raising a fault.
              config = Configuration.CreateNewFromTemplate("-1", GetType().Name, typeof(OnVifScopesConfiguration)) as OnVifScopesConfiguration;
              if (config != null)
              {
                config["Scope"] = scope;
                ts.Complete();
              }
            }
            catch
            {
              throw new SoapException("AddScope", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
            }
          }

          if (config != null)
          {
            // Registration with discovery and the map update happen only when the record was
            // created.
            DiscoveryHelper.GetInstance().AddScope(unescped, false, false);
            m_ScopesConfiguration[scope] = config;
          }
        }
      }
    }

    /// <summary>
    /// Fixed scopes raise FixedScope, and unregistered scopes raise NoScope. A configurable scope
    /// has its record enlisted and removed in a transaction before it is dropped from discovery and
    /// the map.
    /// </summary>
    public void RemoveScope(string scope)
    {
      lock (s_Lock)
      {
        string unescped = scope.Trim();
        if (DiscoveryHelper.GetInstance().IsScopeRegistered(unescped))
        {
          if (!DiscoveryHelper.GetInstance().IsScopeConfigurable(unescped))
          {
            throw new SoapException("RemoveScope", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.FixedScope, SoapFaultDetail.FixedScope);
          }
          else
          {
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
            {
              try
              {
                // The map is keyed by the untrimmed scope text that AddScope received. A lookup
                // failure inside the try surfaces as ResourceUnknownFault.
                OnVifScopesConfiguration config = m_ScopesConfiguration[scope];
                if (config != null)
                {
                  config.Enlist(true);
                  config.Remove();
                }
                ts.Complete();
              }
              catch
              {
                throw new SoapException("RemoveScope", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
              }
            }

            DiscoveryHelper.GetInstance().RemoveScope(scope);
            m_ScopesConfiguration.Remove(scope);
          }
        }
        else
        {
          throw new SoapException("RemoveScope", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.NoScope, SoapFaultDetail.NoScope);
        }
      }
    }

    /// <summary>
    /// Creates the entry on first use. When unauthenticated snapshots are disabled, the expiry is
    /// set to the current time, so IsOnVifSnapshotSourceExpired reports it as expired at once.
    /// </summary>
    public void UpdateOnVifSnapshotSource(string source, DateTime expire)
    {
      if (!m_SnapshotUri.ContainsKey(source))
      {
        m_SnapshotUri[source] = new SnapshotUri();
      }

      if (EnableUnauthenticatedSnapshot == true)
      {
        m_SnapshotUri[source].Expire = expire;
      }
      else
      {
        m_SnapshotUri[source].Expire = DateTime.UtcNow;
      }
    }

    public bool IsOnVifSnapshotSourceExpired(string source)
    {
      if (m_SnapshotUri.ContainsKey(source))
      {
        // Example: an expiry 30 seconds ahead gives 30 > 0, so the source is not expired. An
        // expiry at or before now gives a value of 0 or less, so the method falls through to true.
        // Unknown sources are also reported as expired.
        if (m_SnapshotUri[source].Expire.Subtract(DateTime.UtcNow).TotalSeconds > 0)
        {
          return false;
        }
      }

      return true;
    }
    [Property(ComponentAttributeName = "#.enableunauthenticatedsnapshot", ServiceName = "OnVifService", HttpServiceName = "system", ReadAccess = IonRole.Administrator)]
    public bool EnableUnauthenticatedSnapshot
    {
      get
      {
        // Convert.ToBoolean turns a missing (null) value into false, and it also accepts stored
        // strings such as "True".
        return Convert.ToBoolean(m_Configuration["EnableUnauthenticatedSnapshot"]);
      }
      set
      {
        m_Configuration["EnableUnauthenticatedSnapshot"] = value;
      }
    }

    public bool IsCachedResponseExist(string name)
    {
      return m_OnVifResponseCache.IsExist(name);
    }

    public string GetCachedOnVifResponse(string name)
    {
      return m_OnVifResponseCache[name];
    }

    public void SetCachedOnVifResponse(string name, string response)
    {
      m_OnVifResponseCache[name] = response;
    }

    public void ResetCachedOnVifResponse(string name)
    {
      // A null or empty name clears the whole cache; any other name clears only that entry.
      if (String.IsNullOrEmpty(name))
      {
        m_OnVifResponseCache.Reset();
      }
      else
      {
        m_OnVifResponseCache.Reset(name);
      }
    }

    public Type GetOnVifType(string typeName, string namespaceName)
    {
      // The key is the type name and the namespace joined by a comma with no space, e.g.
      // "Foo,Bar". TryGetValue leaves the result null when the key is absent.
      string type = String.Format("{0},{1}", typeName, namespaceName);
      Type value;
      m_Types.TryGetValue(type, out value);
      return value;
    }

    #region Profile Related Methods
    /// <summary>
    /// Creates a persisted legacy profile for the caller's board, all under s_Lock. It enforces the
    /// profile limit and picks a free token when none is given. The record is written in a
    /// transaction before the in-memory profile is built. It returns null when the template yields
    /// no record.
    /// </summary>
    public Profile CreateProfile(string name, string token)
    {
      lock (s_Lock)
      {
        // The limit check comes before any token work, so a full device is rejected even when the
        // caller supplies a new token.
        if (TotalProfileCount() >= m_MaxNumberOfProfiles)
        {
          throw new SoapException("CreateProfile", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.MaxNVTProfiles, SoapFaultDetail.MaxNVTProfiles);
        }

        int currentBoardId = GetCurrentBoardIdFromCallContext();

        Dictionary<string, Profile> profileIndex = GetProfilesIndexForBoard(currentBoardId);

        // Free tokens are judged against all stored profile records, while a caller-supplied token
        // is checked only against the current board's index.
        List<string> tokenlist = Configuration.RetrieveList<OnVifProfilesConfiguration>(GetType().Name).Select(
                                  (OnVifProfilesConfiguration pc) => { return pc["Token"] as string; }).ToList();

        if (String.IsNullOrEmpty(token))
        {
          // Takes the first unused number. With "User.Profile.1" and "User.Profile.2" stored, the
          // loop picks "User.Profile.3".
          for (int i = 1; i <= m_MaxNumberOfProfiles; ++i)
          {
            token = "User.Profile." + i;
            if (!tokenlist.Contains(token))
              break;
          }
        }
        else if (profileIndex.ContainsKey(token))
        {
          throw new SoapException("CreateProfile", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.ProfileExists, SoapFaultReason.ProfileExists, SoapFaultDetail.ProfileExists);
        }

        // An empty token remains here only when the loop above did not run.
        if (String.IsNullOrEmpty(token))
        {
          throw new SoapException("CreateProfile", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.MaxNVTProfiles, SoapFaultReason.ActionFailed, SoapFaultDetail.MaxNVTProfiles);
        }

        Profile profile = null;
        OnVifProfilesConfiguration config = null;

        bool? result = null;
        using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
        {
          try
          {
            config = Configuration.CreateNewFromTemplate(token, "-1", GetType().Name, typeof(OnVifProfilesConfiguration)) as OnVifProfilesConfiguration;
            if (config != null)
            {
              // The board id is read again from the call context, and that value is the one
              // written to the record and used for the profile.
              currentBoardId = GetCurrentBoardIdFromCallContext();
              config["Token"] = token;
              config["Name"] = name;
              config["BoardId"] = currentBoardId;
              // The record is enlisted in the ambient transaction before Complete, so its writes
              // commit with the scope.
              config.Enlist(true);
              ts.Complete();
              result = true;
            }
          }
          catch
          {
            throw new SoapException("CreateProfile", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
          }
        }

        // result is set only after the transaction completed, so a missing template leaves the
        // in-memory state untouched and returns null.
        if (result.HasValue && result.Value == true)
        {
          profile = new Profile
          {
            Name = name,
            token = token,
            @fixed = false,
            fixedSpecified = true,
            Extension = new ProfileExtension(),
            BoardId = currentBoardId
          };

          m_Profiles.Add(profile);

          profileIndex[token] = profile;
          GetProfilesConfigurationIndexForBoard(profile.BoardId)[token] = config;
          // Runs after the new profile is in both indexes, so the association update sees it.
          UpdateProfilesFromMediaAssociation();
        }

        return profile;
      }
    }

    /// <summary>
    /// Create a new media profile.
    /// </summary>
    /// <returns>The new media profile created</returns>
    public MediaProfile CreateMediaProfile(string name, ConfigurationRef[] configurationRefs, int boardId)
    {
      // Unlike CreateProfile, the board id comes from the caller and no token can be supplied; a
      // free "User.MediaProfile.n" token is always generated.
      string token = null;
      MediaProfile result = null;

      lock (s_Lock)
      {
        Dictionary<string, MediaProfile> mediaprofileIndex = GetMediaProfilesIndexForBoard(boardId);

        if (TotalMediaProfileCount() >= m_MaxNumberOfProfiles)
        {
          throw new SoapException("CreateMediaProfile", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.MaxNVTProfiles, SoapFaultDetail.MaxNVTProfiles);
        }

        // Taken from all stored media profile records. For example, with "User.MediaProfile.1"
        // stored, the loop picks "User.MediaProfile.2".
        List<string> tokenlist = Configuration.RetrieveList<OnVifMediaProfilesConfiguration>(GetType().Name).Select(
                                    (OnVifMediaProfilesConfiguration pc) => { return pc["Token"] as string; }).ToList();

        for (int i = 1; i <= m_MaxNumberOfProfiles; ++i)
        {
          token = String.Format("User.MediaProfile.{0}", i);
          if (!tokenlist.Contains(token))
          {
            break;
          }
        }

        if (String.IsNullOrEmpty(token))
        {
          throw new SoapException("CreateMediaProfile", SoapErrorCode.Receiver, SoapErrorSubCode.Action, SoapErrorSubSubCode.MaxNVTProfiles, SoapFaultReason.ActionFailed, SoapFaultDetail.MaxNVTProfiles);
        }

        OnVifMediaProfilesConfiguration config = null;
        bool? done = null;
        using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
        {
          try
          {
            config = Configuration.CreateNewFromTemplate(token, "-1", GetType().Name, typeof(OnVifMediaProfilesConfiguration)) as OnVifMediaProfilesConfiguration;
            if (config != null)
            {
              config["Token"] = token;
              config["Name"] = name;
              config["BoardId"] = boardId;
              // The record joins the ambient transaction so the token, name and board id commit
              // together.
              config.Enlist(true);
              ts.Complete();
              done = true;
            }
          }
          catch
          {
            throw new SoapException("CreateMediaProfile", SoapErrorCode.Sender, SoapErrorSubCode.Action, SoapErrorSubSubCode.Unknown, SoapFaultDetail.ResourceUnknownFault);
          }
        }

        if (done.HasValue && done.Value == true)
        {
          result = new MediaProfile
          {
            Name = name,
            token = token,
            @fixed = false,
            fixedSpecified = true,
            Configurations = new ConfigurationSet(),
            BoardId = boardId
          };

          // Each reference is matched by type name and token. Unknown types and unknown tokens are
          // ignored without error. When two references share a type, the later one fills the slot,
          // but both configurations have their UseCount raised.
          foreach (ConfigurationRef configRef in configurationRefs)
          {
            if (configRef.Type == "VideoSource")
            {
              if (m_VideoSourcesConfigurations.TryGetValue(configRef.Token, out VideoSourceConfiguration config2))
              {
                result.Configurations.VideoSource = config2;
                // UseCount counts one more profile holding this configuration.
                config2.UseCount++;
              }
            }
            else if (configRef.Type == "VideoEncoder")
            {
              if (m_VideoEncoders2.TryGetValue(configRef.Token, out VideoEncoder2Configuration config2))
              {
                result.Configurations.VideoEncoder = config2;
                config2.UseCount++;
              }
            }
            else if (configRef.Type == "PTZ")
            {
              if (m_Ptzs.TryGetValue(configRef.Token, out PTZConfiguration config2))
              {
                result.Configurations.PTZ = config2;
                config2.UseCount++;
              }
            }
            else if (configRef.Type == "AudioSource")
            {
              if (m_AudioSources.TryGetValue(configRef.Token, out AudioSourceConfiguration config2))
              {
                result.Configurations.AudioSource = config2;
                config2.UseCount++;
              }
            }
            else if (configRef.Type == "AudioEncoder")
            {
              if (m_AudioEncoders2.TryGetValue(configRef.Token, out AudioEncoder2Configuration config2))
              {
                result.Configurations.AudioEncoder = config2;
                config2.UseCount++;
              }
            }
            else if (configRef.Type == "AudioOutput")
            {
              if (m_AudioOutputs.TryGetValue(configRef.Token, out AudioOutputConfiguration config2))
              {
                result.Configurations.AudioOutput = config2;
                config2.UseCount++;
              }
            }
            else if (configRef.Type == "AudioDecoder")
            {
              if (m_AudioDecoders.TryGetValue(configRef.Token, out AudioDecoderConfiguration config2))
              {
                result.Configurations.AudioDecoder = config2;
                config2.UseCount++;
              }
            }
          }

          // @fixed was set to false above, so every media profile made here gets its RTSP user
          // session created.
          if (!result.@fixed)
          {
            CreateRtspUserMediaSession(result);
          }

          // Added to the list and both board indexes before the association update, so that update
          // covers the new profile.
          m_MediaProfiles.Add(result);
          mediaprofileIndex[token] = result;
          GetMediaProfilesConfigurationIndexForBoard(boardId)[token] = config;
          UpdateMediaProfilesFromMediaAssociation();
        }

        // Null when no configuration record could be created from the template.
        return result;
      }
    }
    #endregion
    #endregion
  }
}

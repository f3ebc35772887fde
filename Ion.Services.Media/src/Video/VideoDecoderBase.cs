/*
 * Keeps a video decoder's settings in a VideoDecoderConfiguration store, with each property
 * reading or writing one named key and converting between the stored object and its typed value. A
 * decoder is loaded by id, wrapped around a given configuration, or cloned from a default decoder
 * under a fresh id. That id is drawn from a static counter, which UpdateMaxUniqueId can advance.
 * Refresh reloads the store and replays the setters. When no video output was supplied, it is
 * looked up through the service on first use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Media.Data;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
  public class VideoDecoderBase : IVideoDecoderBase
  {

    public VideoDecoderBase(int id)
    {
      // Loads the existing configuration stored under the id's string form in the VideoDecoder
      // category.
      m_VDConfiguration = (VideoDecoderConfiguration)Ion.Framework.Service.Configuration.Retrieve(Convert.ToString(id), "VideoDecoder", typeof(VideoDecoderConfiguration), false);
    }
    public VideoDecoderBase(VideoDecoderConfiguration vdConfiguration)
    {
      m_VDConfiguration = vdConfiguration;
    }
    public VideoDecoderBase(IVideoOutput vo, VideoDecoderConfiguration vdConfiguration)
    {
      m_VideoOutput = vo;
      m_VDConfiguration = vdConfiguration;
    }
    /// <summary>
    /// Takes the next id under the lock, then creates a new configuration tied to vo's id and
    /// copies the default decoder's type, internal id, enabled flag, starve, low latency and
    /// decoder; the on-screen texts are not copied.
    /// </summary>
    public VideoDecoderBase(IVideoOutput vo, VideoDecoderBase defaultVD)
    {
      int nextId;
      lock (s_LockObject)
      {
        nextId = s_Id++;
      }
      m_VideoOutput = vo;
      m_VDConfiguration = Ion.Framework.Service.Configuration.CreateNew(nextId.ToString(), "VideoDecoder", typeof(VideoDecoderConfiguration)) as VideoDecoderConfiguration;
      m_VDConfiguration["VideoOutputUniqueId"] = vo.Id;
      m_VDConfiguration["VideoDecoderType"] = defaultVD.VideoDecoderType;
      m_VDConfiguration["InternalId"] = defaultVD.InternalId;
      m_VDConfiguration["Enabled"] = defaultVD.Enabled;
      m_VDConfiguration["Starve"] = defaultVD.Starve;
      m_VDConfiguration["LowLatency"] = defaultVD.LowLatency;
      m_VDConfiguration["Decoder"] = defaultVD.Decoder;
    }
    public object this[string name]
    {
      get
      {
        return m_VDConfiguration[name];
      }
      set
      {
        m_VDConfiguration[name] = value;
      }
    }
    public IConfiguration DataConfiguration
    {
      get
      {
        return m_VDConfiguration;
      }
    }
    public int Id
    {
      get
      {
        return Convert.ToInt32(m_VDConfiguration.UniqueId);
      }
    }
    public virtual int VideoOutputUniqueId
    {
      get
      {
        return Convert.ToInt32(m_VDConfiguration["VideoOutputUniqueId"]);
      }
    }
    public int InternalId
    {
      get
      {
        return Convert.ToInt32(m_VDConfiguration["InternalId"]);
      }
      set
      {
        m_VDConfiguration["InternalId"] = value;
      }
    }
    public virtual bool Enabled
    {
      get
      {
        return Convert.ToBoolean(m_VDConfiguration["Enabled"]);
      }
      set
      {
        m_VDConfiguration["Enabled"] = value;
      }
    }
    public VideoDecoderType VideoDecoderType
    {
      get
      {
        // The type is parsed once and then cached. A Refresh that reloads the store clears this
        // cache; until then, writes made straight to the store through the indexer are not seen.
        if (!m_vdTypeCached)
        {
          m_vdTypeCache = (VideoDecoderType)Enum.Parse(typeof(VideoDecoderType), Convert.ToString(m_VDConfiguration["VideoDecoderType"]));
          m_vdTypeCached = true;
        }
        return m_vdTypeCache;
      }
      set
      {
        // Stores the enum name so that the getter's Enum.Parse can read it back, and updates the
        // cache at once.
        m_VDConfiguration["VideoDecoderType"] = value.ToString();
        m_vdTypeCache = value;
        m_vdTypeCached = true;
      }
    }
    public virtual string Starve
    {
      get
      {
        return Convert.ToString(m_VDConfiguration["Starve"]);
      }
      set
      {
        m_VDConfiguration["Starve"] = value;
      }
    }
    public virtual bool LowLatency
    {
      get
      {
        return Convert.ToBoolean(m_VDConfiguration["LowLatency"]);
      }
      set
      {
        m_VDConfiguration["LowLatency"] = value;
      }
    }
    public virtual string Decoder
    {
      get
      {
        return Convert.ToString(m_VDConfiguration["Decoder"]);
      }
      set
      {
        m_VDConfiguration["Decoder"] = value;
      }
    }
    public virtual string OsdScreenTopText
    {
      get
      {
        return Convert.ToString(m_VDConfiguration["OsdScreenTopText"]);
      }
      set
      {
        m_VDConfiguration["OsdScreenTopText"] = value;
      }
    }
    public virtual string OsdScreenBottomText
    {
      get
      {
        return Convert.ToString(m_VDConfiguration["OsdScreenBottomText"]);
      }
      set
      {
        m_VDConfiguration["OsdScreenBottomText"] = value;
      }
    }
    /// <summary>
    /// Moves the counter past a known id and never backwards: with s_Id at 5, passing 9 sets it to
    /// 10, while passing 3 leaves it at 5.
    /// </summary>
    public static void UpdateMaxUniqueId(int newMaxUniqId)
    {
      lock (s_LockObject)
      {
        if (newMaxUniqId >= s_Id)
        {
          s_Id = newMaxUniqId + 1;
        }
      }
    }
    #region IExportable Members

    public void Export(System.IO.StreamWriter writer, bool memory)
    {
      m_VDConfiguration.Export(writer, memory);
    }

    #endregion

    #region IConfigurable Members
    /// <summary>
    /// Assumes the result list lines up with propertyNames by position. For each property reloaded
    /// with status ok, the property is found by name on the runtime type and its current value is
    /// written back through its own setter, so setter side effects run on the fresh value;
    /// read-only or unknown names are skipped.
    /// </summary>
    public List<PropertyDescription> Refresh(PropertyNameList propertyNames)
    {
      List<PropertyDescription> result = m_VDConfiguration.Refresh(propertyNames);
      // Cleared so the next VideoDecoderType read parses the reloaded store value.
      m_vdTypeCached = false;
      int i = 0;
      foreach (PropertyName name in propertyNames)
      {
        if (result[i].Status == AttributeStatus.ok)
        {
          PropertyInfo myPropInfo = this.GetType().GetProperty(name.Name);
          if (myPropInfo != null && myPropInfo.CanWrite)
          {
            myPropInfo.SetValue(this, myPropInfo.GetValue(this, null), null);
          }
        }
        i++;
      }
      return result;
    }

    public List<PropertyDescription> Persist(PropertyNameList propertyNames)
    {
      return m_VDConfiguration.Persist(propertyNames);
    }

    #endregion
    public IVideoOutput ReferencedVideoOutput
    {
      get
      {
        // If the service is missing or returns nothing, the field stays null and the lookup is
        // tried again on the next read.
        if (m_VideoOutput == null)
        {
          //look in the service
          VideoOutputManagerService vom = (VideoOutputManagerService)ServiceManager.GetInstance().GetService("VideoOutputManagerService");
          if (vom != null)
          {
            m_VideoOutput = vom.GetVideoOutput(VideoOutputUniqueId);
            //cache it so we don't have to look it up all the time
          }
        }
        return m_VideoOutput;
      }
    }
    /// <summary>
    /// Next id for a cloned decoder; starts at 1 and is guarded by s_LockObject.
    /// </summary>
    private static int s_Id = 1;
    protected static object s_LockObject = new object();
    protected VideoDecoderConfiguration m_VDConfiguration;

    protected IVideoOutput m_VideoOutput;

    private VideoDecoderType m_vdTypeCache;
    private bool m_vdTypeCached = false;
  }
}

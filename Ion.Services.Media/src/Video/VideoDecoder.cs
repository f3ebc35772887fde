/*
 * Presents one video decoder of a video output as a media-service data object. Its Starve,
 * LowLatency and Decoder attributes are kept in a VideoDecoderBase configuration and are checked
 * here before being stored. Its names, URI and stream id are derived from the referenced video
 * output, the decoder type and the internal id. SetConfigToDestination pushes the starve and
 * low-latency settings to the native decoder through the unmanaged instance pointer given at
 * construction. It turns any per-setting error codes the native side returns into an
 * InvalidRangeException.
 */
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Text;

using Ion;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Media;
using Ion.Services.Media.Data;
using Ion.Services.Media.Common;
using Ion.Framework.Service;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
  public class VideoDecoder : DataObject, IVideoDecoder
  {
    /// <summary>
    /// The data object name is the video output's text, a dot and the lowercased decoder type; the
    /// three property names are added before the component attributes are registered with the
    /// service manager.
    /// </summary>
    public VideoDecoder(VideoDecoderBase videoDecoderBase, IntPtr unmanagedInst, VideoOutputManagerService service)
      : base(String.Format("{0}.{1}", videoDecoderBase.ReferencedVideoOutput.ToString(), videoDecoderBase.VideoDecoderType.ToString().ToLower())
          , videoDecoderBase.ReferencedVideoOutput.BoardId
          , videoDecoderBase.DataConfiguration
          , false)
    {
      m_VideoOutputManager = service;
      m_base = videoDecoderBase;
      m_UnmanagedInst = unmanagedInst;
      // Snapshot of the decoder codec at construction; Codec returns this value, and the Decoder
      // setter does not update it.
      m_DecoderCodec = m_base.Decoder;
      base.AddPropertyRegInfo("Starve");
      base.AddPropertyRegInfo("LowLatency");
      base.AddPropertyRegInfo("Decoder");
      ServiceManager.GetInstance().RegisterComponentAttributes(this);
    }

    public IVideoDecoderBase Base
    {
      get
      {
        return m_base;
      }
    }

    public int VideoOutputUniqueId
    {
      get
      {
        return m_base.VideoOutputUniqueId;
      }
    }

    public int InternalId
    {
      get
      {
        return m_base.InternalId;
      }
    }

    public string FullName
    {
      get
      {
        // For a video output id of 3 this gives videooutput_3. followed by the lowercased decoder
        // type name.
        return String.Format("videooutput_{0}.{1}", m_base.ReferencedVideoOutput.VideoOutputId, VideoDecoderType.ToString().ToLower());
      }
    }

    public string Uri
    {
      get
      {
        // The whole path is lowercased after formatting, giving /videooutput_3/<type>/media.stm
        // for output 3.
        return String.Format("/videooutput_{0}/{1}/{2}", m_base.ReferencedVideoOutput.VideoOutputId, VideoDecoderType.ToString(), "media.stm")
          .ToLower();
      }
    }

    [Ion.Framework.Property(ComponentAttributeName = "#.starve"
      , PossibleValues = "StarvePossibleValues"
      , IsPossibleValuesDynamic = true
      , IsPublic = true
      , ReadAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService")]
    public string Starve
    {
      get
      {
        return m_base.Starve;
      }
      set
      {
        // The match is exact and case-sensitive: only background or lastdecoded pass, and anything
        // else throws and leaves the stored value as it was.
        List<string> starveStrings = new List<string>(this.StarvePossibleValues.Split(new char[] { ',' }));
        if (!starveStrings.Contains(value))
        {
          throw new InvalidRangeException();
        }
        m_base.Starve = value;
      }
    }
    private string StarvePossibleValues
    {
      get { return "background,lastdecoded"; }
    }
    [Ion.Framework.Property(ComponentAttributeName = "#.lowlatency"
      , IsPublic = true
      , ReadAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService")]
    public bool LowLatency
    {
      get
      {
        return m_base.LowLatency;
      }
      set
      {
        m_base.LowLatency = value;
      }
    }
    [Ion.Framework.Property(ComponentAttributeName = "#.codec"
      , PossibleValues = "CodecPossibleValues"
      , IsPossibleValuesDynamic = true
      , IsPublic = true
      , ReadAccess = IonRole.User
      , HttpServiceName = "media"
      , ServiceName = "VideoOutputManagerService")]
    public string Decoder
    {
      get
      {
        return m_base.Decoder;
      }
      set
      {
        // The value is upper-cased before both the check and storage, so jpeg is stored as JPEG,
        // but only while the H.264 DMA option is off; with it on, only H264 is accepted.
        string valueToLower = value.ToUpper();
        List<string> codecPossibles = new List<string>(CodecPossibleValues.Split(new char[] { ',' }));
        if (!codecPossibles.Contains(valueToLower))
        {
          throw new InvalidRangeException();
        }
        m_base.Decoder = valueToLower;
      }
    }
    public string Codec
    {
      get
      {
        return m_DecoderCodec;
      }
    }
    public string CodecPossibleValues
    {
      get
      {
        if (m_VideoOutputManager.EnableH264Dma)
          return "H264";
        else
          return "H264,JPEG";
      }
    }
    public VideoDecoderType VideoDecoderType
    {
      get
      {
        return m_base.VideoDecoderType;
      }
      set
      {
        m_base.VideoDecoderType = value;
      }
    }

    public UInt32 StreamManagerStreamId
    {
      get
      {
        // Built from the output's board id, its board input and this decoder's internal id, read
        // fresh on every call.
        return StreamIdGenerator.GetVideoOutputStreamId((BoardInfoBoard)Base.ReferencedVideoOutput.BoardId, (uint)Base.ReferencedVideoOutput.BoardInput, (uint)InternalId);
      }
    }


    public string OsdScreenTopText
    {
      get
      {
        return m_base.OsdScreenTopText;
      }
      set
      {
        m_base.OsdScreenTopText = value;
      }
    }

    public string OsdScreenBottomText
    {
      get
      {
        return m_base.OsdScreenBottomText;
      }
      set
      {
        m_base.OsdScreenBottomText = value;
      }
    }

    public void SetConfigToDestination(PropertyNameList propNameList)
    {
      try
      {
        // A null list stands for both Starve and LowLatency; the method calls itself once with
        // that list.
        if (propNameList == null)
        {
          propNameList = new PropertyNameList();
          propNameList.AddPropertyName("Starve");
          propNameList.AddPropertyName("LowLatency");
          SetConfigToDestination(propNameList);
        }
        else
        {
          VariantList decoderConfigList = new VariantList();
          if (propNameList["Starve"] != null)
          {
            // Any starve text other than the two known values is sent as BACKGROUND.
            MediaProviderRpcDecoderStarve starve = MediaProviderRpcDecoderStarve.BACKGROUND;
            if (Starve.CompareTo("background") == 0)
              starve = MediaProviderRpcDecoderStarve.BACKGROUND;
            else if (Starve.CompareTo("lastdecoded") == 0)
              starve = MediaProviderRpcDecoderStarve.LAST_DECODE;
            decoderConfigList.Insert((uint)starve, (uint)MediaProviderRpcDecoderConfig.STARVE_ACTION);
          }
          if (propNameList["LowLatency"] != null)
          {
            // The flag is sent as 1 for true and 0 for false.
            uint decoder_low_latency = 0;
            if (LowLatency == true)
              decoder_low_latency = 1;
            else
              decoder_low_latency = 0;
            decoderConfigList.Insert(decoder_low_latency, (uint)MediaProviderRpcDecoderConfig.LOW_LATENCY);
          }

          // Names other than Starve and LowLatency add nothing, so a list without them makes no
          // native call.
          if (decoderConfigList.Count > 0)
          {
            IntPtr inputStream = IntPtr.Zero;
            IntPtr outputStream = IntPtr.Zero;

            string exceptionString = string.Empty;

            BoardInfoBoardCpuInfo cpuInfo = m_base.ReferencedVideoOutput.RemoteCpu;
            int outputIdx = m_base.ReferencedVideoOutput.BoardInput;
            decoderConfigList.SerializeToUnmanaged(out inputStream);
            // The native call takes the serialized settings and may fill a result stream; a
            // nonzero result marks a failed configuration.
            int result = OutputLibWrap.VideoOutputManagerConfigureDecoder(m_UnmanagedInst, cpuInfo.BoardId, cpuInfo.CpuId, outputIdx, InternalId, inputStream, ref outputStream);
            if (0 != result)
            {
              VariantList resultDecoderConfigList = new VariantList();
              resultDecoderConfigList.DeserializeFromUnmanaged(outputStream);
              // Both streams are freed here before the message is built, and each pointer is reset
              // to zero so the later release block skips it.
              if (inputStream != IntPtr.Zero)
              {
                LibWrap.VariantListReleaseStream(inputStream);
                inputStream = IntPtr.Zero;
              }
              if (outputStream != IntPtr.Zero)
              {
                LibWrap.VariantListReleaseStream(outputStream);
                outputStream = IntPtr.Zero;
              }

              // A single entry is treated as a parse failure; with more entries the first is
              // skipped and each following one is listed by setting name and result code. A
              // nonzero result with no entries yields no message and so no exception.
              if (1 == resultDecoderConfigList.Count)
                exceptionString = "VideoOutputManagerConfigureDecoder: Error in parsing data";
              else if (resultDecoderConfigList.Count > 1)
              {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Error on Parameters for VideoDecoder " + this.Id.ToString() + " on output" + outputIdx.ToString() + " :");
                bool isFirst = true;
                foreach (Variant variantResult in resultDecoderConfigList)
                {
                  if (isFirst)
                  {
                    isFirst = false;
                    continue;
                  }
                  string config = ((MediaProviderRpcDecoderConfig)variantResult.Identifier).ToString();
                  sb.AppendLine("\t" + config + " Code " + variantResult.Result.ToString());
                }
                exceptionString += sb.ToString();
              }
            }

            // Releases the streams when the call succeeded; after a failure they are already zero
            // here.
            if (inputStream != IntPtr.Zero)
            {
              LibWrap.VariantListReleaseStream(inputStream);
              inputStream = IntPtr.Zero;
            }
            if (outputStream != IntPtr.Zero)
            {
              LibWrap.VariantListReleaseStream(outputStream);
              outputStream = IntPtr.Zero;
            }

            if (exceptionString != string.Empty)
            {
              // Thrown only after both unmanaged streams have been freed.
              throw new InvalidRangeException(exceptionString);
            }
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
    }

    public override string ToString()
    {
      return FullName;
    }
    private VideoOutputManagerService m_VideoOutputManager;
    VideoDecoderBase m_base;

    //C++ decoder pointer
    IntPtr m_UnmanagedInst = IntPtr.Zero;
    string m_DecoderCodec = "H264";

  }
}

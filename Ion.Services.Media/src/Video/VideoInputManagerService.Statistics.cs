/*
 * Collects per-codec runtime statistics from native code and publishes them as statistic elements,
 * and also declares which event topics and statistic groups this service handles.
 * GetCodecStatistics calls GetStatusFromDestination, which runs in two passes. The first pass
 * builds a request dictionary whose keys are every status identifier, each with a null value. The
 * second pass serializes those keys into a VariantList, queries LibWrap.MediaGetCodecStatus, and
 * writes the returned values back into the same dictionary. GetCodecStatistics then maps each key
 * to a fixed path under pathBase. GetVideoSensorFromVideoInput finds a running sensor by
 * component-name prefix while holding m_LockObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.OnVif;
using Ion.OnVif.Client;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Media.Video;
using Ion.Services.Ports.Common;
using Microsoft.Win32;

namespace Ion.Services.Media.Video
{
  public partial class VideoInputManagerService : Ion.Framework.Service.BaseService, IVideoInputManager, IBaseVideoInputManager, Ion.Framework.IEventSubscribers, Ion.Framework.IStatisticProviders, IImagingControl, Ion.Framework.IMediaProvider
  {
    #region PROPERTIES  ////////////////////////////////////////////////////

    /// <summary>
    /// Appends one StatisticElement per codec status value to seList, with paths built as pathBase
    /// plus a fixed suffix. For example, a pathBase of "codec/0" yields "codec/0/systemheartbeat".
    /// Only boards in the eION3 family are queried; for any other family seList is returned
    /// unchanged. Exceptions from the native query are not caught here, so the caller receives them
    /// and seList may already hold entries added earlier by the caller.
    /// </summary>
    private void GetCodecStatistics(List<Ion.Framework.Core.StatisticElement> seList, string pathBase, Ion.Framework.BoardInfoBoardCpuInfo BoardCpu, uint CodecId)
    {
      // Must start as null, because GetStatusFromDestination only builds the full request
      // dictionary when it receives a null reference; a non-null dictionary would be treated as an
      // existing request.
      Dictionary<MediaProviderRpcMediaStatus, object> ValuesList = null;

      // The board family is derived from BoardCpu.BoardId, so the same CPU info object decides
      // both whether a query is made and which board and CPU the native call addresses.
      if (Ion.Framework.BoardInfoWrapper.GetBoardFamily(BoardCpu.BoardId) == Ion.Framework.BoardInfoBoardFamily.eION3)
      {
        // After this call returns normally, ValuesList holds every identifier requested, so each
        // TryGetValue below finds its key. If the native response had a different number of
        // entries, the values are still null, and null-valued elements are added anyway.
        GetStatusFromDestination(ref ValuesList, BoardCpu, CodecId);

        // A single out variable is reused by every lookup below. Each successful TryGetValue
        // overwrites it before it is used, so no value carries over from one entry to the next.
        object outparam;
        // Each block follows the same pattern: look up one status identifier and publish it under
        // its own path suffix. To add a statistic, the identifier must also be added to the
        // request dictionary in GetStatusFromDestination. Otherwise it is never requested and this
        // lookup never succeeds.
        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_HEARTBEAT, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemheartbeat", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_DROPPED_EVENTS, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemdroppedevents", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_OVERFLOWS, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventoverflows", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_QUEUE_PTR_RD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventqueuereadptr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_QUEUE_PTR_WR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventqueuewriteptr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_PENDING, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventspending", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_HANDLE_LOAD_PERCENT, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventhandleloadpercent", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_HANDLE_LOAD_INT_PER_SEC, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventhandleintpersec", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_EVENT_HANDLE_LOAD_EVENT_PER_SEC, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemeventhandleeventpersec", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CODEC_HW_ENC_LOAD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemcodechwencload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CODEC_SW_ENC_LOAD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemcodecswencload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CODEC_DEC_LOAD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemcodecdecload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_MEM_POOL_SIZE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemmempoolsize", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_MEM_POOL_USED, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemmempoolused", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_HEAP0_SIZE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemheap0size", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_HEAP0_USAGE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemheap0usage", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_HEAP1_SIZE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemheap1size", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_HEAP1_USAGE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemheap1usage", outparam));
        }

        // The VIN0 and VIN1 groups use the same sequence of identifiers and path suffixes,
        // differing only in the index, so edits to one group usually need mirroring in the other.
        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_INT_CURR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0intcurr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_INT_MAX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0intmax", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_INT_COUNT, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0intcount", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_ISR_MIN, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0isrmin", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_ISR_CURR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0isrcurr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_ISR_MAX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0isrmax", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_ISR_LOAD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0isrload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_SYNC_ERR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0syncerr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN0_NULL_FRAMES, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin0nullframes", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_INT_CURR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1intcurr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_INT_MAX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1intmax", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_INT_COUNT, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1intcount", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_ISR_MIN, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1isrmin", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_ISR_CURR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1isrcurr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_ISR_MAX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1isrmax", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_ISR_LOAD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1isrload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_SYNC_ERR, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1syncerr", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_VIN1_NULL_FRAMES, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemvin1nullframes", outparam));
        }

        // The clock entries come from the same response as the other values and are published
        // without conversion; units are whatever the native layer reports.
        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_XIN, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkxin", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_PLL0, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkpll0", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_PLL1, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkpll1", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_PLL2, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkpll2", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_PLL3, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkpll3", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_AUD0, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkaud0", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_AUD1, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkaud1", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_V0_PIX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkv0pix", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_V1_PIX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkv1pix", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.SYS_CLK_V2_PIX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/systemclkv2pix", outparam));
        }

        // From here the identifiers use the WS_ prefix and the paths drop the "system" prefix.
        // Some suffixes differ from the identifier names; for example, WS_BLCK_COUNT is published
        // as "wsblockcount".
        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_STATE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsstate", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_BLCK_COUNT, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsblockcount", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_BLCK_PROCESS_COUNT, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsblockprocesscount", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_INSTANT_BITRATE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsinstantbitrate", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_AVERAGE_BITRATE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsaveragebitrate", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_QUEUE_SIZE, out outparam))
        {
          // Unlike most entries, this one passes two extra false arguments to CreateValue.
          // wswriteload below does the same, so keep these arguments when editing either call.
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsblockqueuesize", outparam, false, false));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_QUEUE_FULLNESS, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsblockqueuefullness", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_QUEUE_FULLNESS_MAX, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsblockqueuefullnessmax", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_WAIT_FOR_BBLOCK, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wswaitforbblock", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_BLCK_RATE, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsblockrate", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_LOAD_TOTAL, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wstotalload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_LOAD_RD, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsreadload", outparam));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_LOAD_WR, out outparam))
        {
          // Second of the two entries created with the extra false, false arguments; the remaining
          // WS_ entries use the shorter overload.
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wswriteload", outparam, false, false));
        }

        if (ValuesList.TryGetValue(MediaProviderRpcMediaStatus.WS_LOAD_ACK, out outparam))
        {
          seList.Add(Ion.Framework.Core.StatisticElement.CreateValue(pathBase + "/wsackload", outparam));
        }
      }
    }

    /// <summary>
    /// Fills ValuesList with codec status values for one codec on one board CPU. When called with
    /// null, it builds the request set and calls itself once with that set. When called with a
    /// non-null dictionary, it treats the dictionary's keys as the request and overwrites their
    /// values from the native response. Because ValuesList is passed by ref, the caller's variable
    /// ends up pointing at the dictionary built here.
    /// </summary>
    private void GetStatusFromDestination(ref Dictionary<MediaProviderRpcMediaStatus, object> ValuesList, Ion.Framework.BoardInfoBoardCpuInfo BoardCpu, uint CodecId)
    {
      try
      {
        if (ValuesList == null)
        {
          // Every key is seeded with null. The keys define what is requested from native code, and
          // the null values stand until a matching-size response replaces them. Duplicate keys
          // would make this initializer throw ArgumentException.
          ValuesList = new Dictionary<MediaProviderRpcMediaStatus, object>()
          {
              {MediaProviderRpcMediaStatus.SYS_HEARTBEAT, null},
              {MediaProviderRpcMediaStatus.SYS_DROPPED_EVENTS,null},
              {MediaProviderRpcMediaStatus.SYS_EVENT_OVERFLOWS,null},
              {MediaProviderRpcMediaStatus.SYS_EVENT_QUEUE_PTR_RD,null},
              {MediaProviderRpcMediaStatus.SYS_EVENT_QUEUE_PTR_WR,null},
              { MediaProviderRpcMediaStatus.SYS_EVENT_PENDING,null},
              {MediaProviderRpcMediaStatus.SYS_EVENT_HANDLE_LOAD_PERCENT,null},
              {MediaProviderRpcMediaStatus.SYS_EVENT_HANDLE_LOAD_INT_PER_SEC,null},
              {MediaProviderRpcMediaStatus.SYS_EVENT_HANDLE_LOAD_EVENT_PER_SEC,null},
              {MediaProviderRpcMediaStatus.SYS_CODEC_HW_ENC_LOAD,null},
              {MediaProviderRpcMediaStatus.SYS_CODEC_SW_ENC_LOAD,null},
              { MediaProviderRpcMediaStatus.SYS_CODEC_DEC_LOAD,null},
              {MediaProviderRpcMediaStatus.SYS_MEM_POOL_SIZE,null},
              {MediaProviderRpcMediaStatus.SYS_MEM_POOL_USED,null},
              { MediaProviderRpcMediaStatus.SYS_HEAP0_SIZE,null},
              {MediaProviderRpcMediaStatus.SYS_HEAP0_USAGE,null},
              {MediaProviderRpcMediaStatus.SYS_HEAP1_SIZE,null},
              {MediaProviderRpcMediaStatus.SYS_HEAP1_USAGE,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_INT_CURR,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_INT_MAX,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_INT_COUNT,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_ISR_MIN,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_ISR_CURR,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_ISR_MAX,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_ISR_LOAD,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_SYNC_ERR,null},
              {MediaProviderRpcMediaStatus.SYS_VIN0_NULL_FRAMES,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_INT_CURR,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_INT_MAX,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_INT_COUNT,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_ISR_MIN,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_ISR_CURR,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_ISR_MAX,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_ISR_LOAD,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_SYNC_ERR,null},
              {MediaProviderRpcMediaStatus.SYS_VIN1_NULL_FRAMES,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_XIN,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_PLL0,null},
              { MediaProviderRpcMediaStatus.SYS_CLK_PLL1,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_PLL2,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_PLL3,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_AUD0,null},
              { MediaProviderRpcMediaStatus.SYS_CLK_AUD1,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_V0_PIX,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_V1_PIX,null},
              {MediaProviderRpcMediaStatus.SYS_CLK_V2_PIX,null},
              {MediaProviderRpcMediaStatus.WS_STATE,null},
              {MediaProviderRpcMediaStatus.WS_BLCK_COUNT,null},
              { MediaProviderRpcMediaStatus.WS_BLCK_PROCESS_COUNT,null},
              {MediaProviderRpcMediaStatus.WS_INSTANT_BITRATE,null},
              {MediaProviderRpcMediaStatus.WS_AVERAGE_BITRATE,null},
              {MediaProviderRpcMediaStatus.WS_QUEUE_SIZE,null},
              {MediaProviderRpcMediaStatus.WS_QUEUE_FULLNESS,null},
              { MediaProviderRpcMediaStatus.WS_QUEUE_FULLNESS_MAX,null},
              {MediaProviderRpcMediaStatus.WS_BLCK_RATE,null},
              {MediaProviderRpcMediaStatus.WS_LOAD_TOTAL,null},
              {MediaProviderRpcMediaStatus.WS_LOAD_RD,null},
              {MediaProviderRpcMediaStatus.WS_LOAD_WR,null},
              {MediaProviderRpcMediaStatus.WS_LOAD_ACK,null},
              {MediaProviderRpcMediaStatus.WS_WAIT_FOR_BBLOCK,null}
          };

          // The second pass runs with the freshly built dictionary; its result is visible to the
          // caller through the ref parameter.
          GetStatusFromDestination(ref ValuesList, BoardCpu, CodecId);
        }
        else
        {
          // The request list carries only the identifiers, each cast to uint. The dictionary
          // values play no part in the request.
          Ion.Framework.Helpers.VariantList variantList = new Ion.Framework.Helpers.VariantList();
          // Enumeration order of the dictionary determines insertion order into the request. The
          // response is matched back by identifier, not by position, so that order does not affect
          // which value lands on which key.
          foreach (KeyValuePair<MediaProviderRpcMediaStatus, object> element in ValuesList)
            variantList.Insert(0u, (uint)element.Key);

          // An empty dictionary skips the native call entirely and leaves ValuesList unchanged.
          if (variantList.Count > 0)
          {
            IntPtr instream = System.IntPtr.Zero;
            IntPtr outstream = System.IntPtr.Zero;
            // Serialization produces an unmanaged buffer that must be handed back through
            // LibWrap.VariantListReleaseStream. Both branches below release it whatever the call
            // returns.
            variantList.SerializeToUnmanaged(out instream);
            // A return value of 0 is treated as success. Only then is outstream read; any other
            // value takes the release-and-throw path.
            if (LibWrap.MediaGetCodecStatus(BoardCpu.BoardId, BoardCpu.CpuId, CodecId, instream, ref outstream) == 0)
            {
              // The response is deserialized into a managed list before either unmanaged stream is
              // released. The release must stay after DeserializeFromUnmanaged, since outstream is
              // the data being read.
              Ion.Framework.Helpers.VariantList resp = new Ion.Framework.Helpers.VariantList();
              resp.DeserializeFromUnmanaged(outstream);
              // Each pointer is zeroed after release, so a second release of the same buffer
              // cannot follow from these lines.
              if (instream != System.IntPtr.Zero)
              {
                LibWrap.VariantListReleaseStream(instream);
                instream = System.IntPtr.Zero;
              }
              if (outstream != System.IntPtr.Zero)
              {
                LibWrap.VariantListReleaseStream(outstream);
                outstream = System.IntPtr.Zero;
              }

              // Values are copied only when the response has as many entries as the request. On
              // any mismatch the call returns without error and every value stays null.
              if (variantList.Count == resp.Count)
              {
                foreach (Ion.Framework.Helpers.Variant element in resp)
                {
                  MediaProviderRpcMediaStatus eIdentifier = (MediaProviderRpcMediaStatus)element.Identifier;
                  // A response identifier missing from the request is treated as a protocol error
                  // and aborts the whole update with an exception. Values already copied from
                  // earlier response entries remain in ValuesList.
                  if (ValuesList.ContainsKey(eIdentifier))
                    ValuesList[eIdentifier] = element.Value;
                  else
                    throw new Exception("Identifier not present in request" + element.Identifier);
                }
              }

            }
            else
            {
              // The failure path releases both streams as well. outstream may still be IntPtr.Zero
              // here if the native call never set it, which the check skips.
              if (instream != System.IntPtr.Zero)
              {
                LibWrap.VariantListReleaseStream(instream);
                instream = System.IntPtr.Zero;
              }
              if (outstream != System.IntPtr.Zero)
              {
                LibWrap.VariantListReleaseStream(outstream);
              }
              // The exception carries no native return code; callers only learn that the status
              // query failed.
              throw new Exception("Error in LibWrap.MediaGetCodecStatus ");
            }
          }
        }

      }
      catch (Exception)
      {
        // The catch rethrows with the original stack trace, so exceptions from the native wrappers
        // or the checks above reach GetCodecStatistics and its caller unchanged.
        throw;
      }
    }

    /// <summary>
    /// Maps event topic names to handler delegates for the framework's event dispatch. A new list
    /// and enumerator are created on every call, so callers can enumerate independently. Adding a
    /// handler means adding one entry here with its topic string.
    /// </summary>
    public override System.Collections.Generic.IEnumerator<Ion.Framework.EventSubscriberAttribute> GetEventSubscribers()
    {

      // Most entries bind one handler. The "System/BoardStarted" entry binds two, OnCpuStart and
      // OnPostCpuStart, using the constructor that accepts a second delegate. Topic strings are
      // matched as written, so a typo silently leaves the handler unsubscribed.
      var list = new List<EventSubscriberAttribute>()
      {
        new EventSubscriberAttribute("System/CpuDetected",                 new Action<object, string, EventArgs>(CpuDetected)),
        new EventSubscriberAttribute("System/BoardStarted",                new Action<object, string, EventArgs>(OnCpuStart), new Action<object, string, EventArgs>(OnPostCpuStart)),
        new EventSubscriberAttribute("System/BoardStopped",                new Action<object, string, EventArgs>(OnCpuStop)),
        new EventSubscriberAttribute("VideoInput/VideoSignal",             new Action<object, string, EventArgs>(this.VideoSignal)),
        new EventSubscriberAttribute("VideoInput/MotionEventInternal",     new Action<object, string, EventArgs>(this.OnMotionEvent)),
        new EventSubscriberAttribute("System/ComponentsChange",            new Action<object, string, EventArgs>(OnComponentsChange)),
        new EventSubscriberAttribute("VideoInput/PlugNPlayChange",         new Action<object, string, EventArgs>(OnPlugNPlayChange)),
        new EventSubscriberAttribute("VideoInput/PlugNPlayChangeDescription", new Action<object, string, EventArgs>(OnPlugNPlayDescChange)),
        new EventSubscriberAttribute("VideoInput/PlugNPlayChangeVideo",    new Action<object, string, EventArgs>(OnPlugNPlayVideoChange)),
        new EventSubscriberAttribute("VideoInput/HdmiHpdChange",           new Action<object, string, EventArgs>(OnHdmiHpdChange)),
        new EventSubscriberAttribute("System/StreamingConfigurationChanged", new Action<object, string, EventArgs>(OnStreamingConfigurationChanged)),
        new EventSubscriberAttribute("MediaInput/EndOfStream",             new Action<object, string, EventArgs>(OnEndOfStream)),
        new EventSubscriberAttribute("Configuration/ConfigurationChanged", new Action<object, string, EventArgs>(OnConfigurationChange)),
        new EventSubscriberAttribute("System/TransportDischargeMode",      new Action<object, string, EventArgs>(OnTransportDischargeMode)),
        new EventSubscriberAttribute("BodyCamera/OnPrivacyMode",           new Action<object, string, EventArgs>(OnPrivacyMode)),
        new EventSubscriberAttribute("VideoInput/VideoStalled",            new Action<object, string, EventArgs>(OnVideoStalled)),
        new EventSubscriberAttribute("System/ResetConfigurationInitiated", new Action<object, string, EventArgs>(OnResetConfiguration)),
        new EventSubscriberAttribute("System/SnapshotExternalTriggerReceived", new Action<object, string, EventArgs>(OnSnapshotExternalTriggerReceived))
      };

      // Returns an enumerator over a local list, so the caller cannot change the subscription set
      // through it.
      return list.GetEnumerator();

    }

    /// <summary>
    /// Publishes three named statistic groups, "codec", "video" and "advance_video". Each group is
    /// backed by a lambda rather than a stored value, so its property is read when the framework
    /// evaluates the provider, not when this list is built.
    /// </summary>
    public System.Collections.Generic.IEnumerator<Ion.Framework.StatisticAttribute> GetStatisticProviders()
    {

      // Each StatisticAttribute passes true as its second argument. The lambdas capture this, so
      // they keep reading the live instance's properties for as long as the framework holds them.
      var list = new List<Ion.Framework.StatisticAttribute>()
      {
        new StatisticAttribute("codec", true, () => this.CodecStatistics),
        new StatisticAttribute("video", true,()=> this.VideoInputManagerServiceStatistics),
        new StatisticAttribute("advance_video", true, ()=>this.VideoInputManagerServiceAdvanceStatistics),
      };
      // Like GetEventSubscribers, this builds a fresh list on every call.
      return list.GetEnumerator();
    }
    #endregion

    #region PRIVATE AND PROTECTED METHODS //////////////////////////////////
    /// <summary>
    /// Retrieve a visual sensor from the available, running streams.
    /// My be "\" or "" for the main stream.
    /// my be "\2" or "2" for the child stream.
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    private IVideoSensor GetVideoSensorFromVideoInput(string source)
    {
      // Stays null when m_VideoSensors is empty or when no component name starts with source;
      // callers must handle a null result.
      IVideoSensor sensor = null;

      // Enumerate all active stream
      // Prefix matching ensures that we will return the "2" stream for "2"
      // query.
      lock (this.m_LockObject)
      {
        // The lock on m_LockObject is held for the whole enumeration. Code that changes
        // m_VideoSensors has to take the same lock for this read to see a consistent list.
        this.m_VideoSensors.ForEach(x =>
        {
          // StartsWith with an empty source matches every name, so "" returns the first sensor in
          // the list. A null source makes StartsWith throw ArgumentNullException. The
          // single-argument StartsWith overload compares using the current culture.
          if (sensor == null && x.ComponentName.StartsWith(source))
          {
            // Once a match is found, later elements are skipped. When several names share the
            // prefix, the sensor returned is the first match in list order.
            sensor = x;
            return;
          }
        });
      }
      // The sensor is returned after the lock is released, so later changes to m_VideoSensors do
      // not affect the reference already handed back.
      return sensor;
    }
    #endregion
  }
}

/*
 * Declares VideoSensorSonyFcbEv5300 as VideoSensorSonyFcbEv5500 with only an empty static
 * constructor added, so every feature flag and property comes from that class.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEv5300 : VideoSensorSonyFcbEv5500
    {
        #region Constructor(s)

        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEv5300()
        {
            
        }
       #endregion Constructor(s) //
    }
}

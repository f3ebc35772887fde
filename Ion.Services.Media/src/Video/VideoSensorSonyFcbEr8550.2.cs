/*
 * Declares VideoSensorSonyFcbEr8550 as VideoSensorSonyFcbEr8530 with only an empty static
 * constructor added, so it inherits every capability flag and behavior from that class.
 */
using System.Runtime.CompilerServices;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbEr8550 : VideoSensorSonyFcbEr8530
    {
        #region Constructor(s)
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbEr8550()
        {
            
        }
       #endregion Constructor(s) //
    }
}

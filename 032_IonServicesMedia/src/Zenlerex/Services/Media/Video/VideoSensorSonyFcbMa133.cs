using Zenlerex.Framework;
using Zenlerex.Framework.Core;
using Zenlerex.Framework.Logging;
using Zenlerex.Framework.Interop;
using Zenlerex.Framework.Helpers;
using Zenlerex.Server.Network.ForwardMessages;
using Zenlerex.Services.Core;
using Zenlerex.Services.Core.Common;
using Zenlerex.Services.Core.Interop;
using Zenlerex.Services.Media.Common;


namespace Zenlerex.Services.Media.Video
{
    /// <summary>
    /// Identical behaviour to the Ma132. It exists only as a separate sensor type.
    /// </summary>
    public class VideoSensorSonyFcbMa133 : VideoSensorSonyFcbMa132
    {
        public VideoSensorSonyFcbMa133(VideoSensorBase videoSensorBase)
                : base(videoSensorBase)
        {
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using Ion.Services.Media.Recorder;
using Ion.Services.Media.Rtsp;
using Ion.Services.Media.SnapshotRecorder;
using Ion.Services.Media.Video;
using Ion.Services.Media.VideoPlayback;

namespace Ion.Services.Media
{
    /// <summary>
    /// The host identifies this provider by the category GUID and the identifier string, so
    /// changing either makes it a different provider.
    /// </summary>
    [Description("Publish and register all media services")]
    [DisplayName("Media Services Providers")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceIdentifier("MediaServicesProviders")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceProvider()
            : base("MediaServicesProviders")
        {
        }

        /// <summary>
        /// Host hook where the media services are registered, each behind the product feature
        /// that the service itself tests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegisterServices()
        {
            List<IService> services = new List<IService>();
            IProductManager productManager = ProductManager.GetInstance();

            // Live capture and encoding
            if (productManager.IsFeatureSupported(FeatureNameIds.VideoEncoder) == true)
            {
                services.Add(new VideoInputManagerService());
            }

            // RTSP streaming of the live encoders and of recorded clips
            if (productManager.IsFeatureSupported(FeatureNameIds.VideoEncoder) == true ||
                productManager.IsFeatureSupported("audio.encoder") == true ||
                productManager.IsFeatureSupported("rtsp.media.playback") == true)
            {
                services.Add(new RtspServerService());
            }

            // Must match RecorderService.IsServiceEnabled
            if (productManager.IsFeatureSupported("video.recorder") == true)
            {
                services.Add(new RecorderService());
            }

            if (productManager.IsFeatureSupported("snapshot.recorder") == true)
            {
                services.Add(new SnapshotRecorderService());
            }

            // Must match VideoPlaybackService.IsServiceEnabled
            if (productManager.IsFeatureSupported("rtsp.media.playback") == true)
            {
                services.Add(new VideoPlaybackService());
            }

            RegisterServices(services);
        }
    }
}

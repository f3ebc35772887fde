using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;
using Ion.Services.Media.Audio;
using Ion.Services.Media.JpegUpload;
using Ion.Services.Media.LookDisplay;
using Ion.Services.Media.Recorder;
using Ion.Services.Media.Rtsp;
using Ion.Services.Media.SimpleAudioPlayback;
using Ion.Services.Media.SimpleMediaIndex;
using Ion.Services.Media.SimpleRecorder;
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

            // Audio capture and encoders for RTSP and the recorder
            if (productManager.IsFeatureSupported("audio.encoder") == true)
            {
                services.Add(new AudioInputManagerService());
            }

            // Must match AudioOutputManagerService.IsServiceEnabled
            if (productManager.IsFeatureSupported("audio.decoder") == true ||
                productManager.IsFeatureSupported("ip.camera.audio.output") == true)
            {
                services.Add(new AudioOutputManagerService());
            }

            // Must match JpegUploadService.IsServiceEnabled
            if (productManager.IsFeatureSupported("jpeg.upload") == true)
            {
                services.Add(new JpegUploadService());
            }

            // The decoder: its video outputs, their display layout and the PTZ keyboard's tiles,
            // on a board that has video outputs.
            BoardInfoBoardCpuInfo board;
            board.BoardId = BoardInfoBoard.Local;
            board.CpuId = BoardInfoCpu.Invalid;
            bool isDecoder = BoardInfoWrapper.GetVideoOutputCount(board) > 0;
            if (isDecoder)
            {
                services.Add(new VideoOutputManagerService());
                services.Add(new DisplayManagerService());
                services.Add(new DecoderUIController());
            }

            // Settings of the RTSP client that pulls the point to point and decoded streams
            if (isDecoder ||
                productManager.IsFeatureSupported("video.encoder.p2p") == true ||
                productManager.IsFeatureSupported("audio.encoder.p2p") == true)
            {
                services.Add(new RtspClientService());
            }

            // The look encoder's removable media, recorder, playlist and display, which Ports'
            // PrivaRenLook interpreter drives.
            if (productManager.IsFeatureSupported("oem.look.encoder") == true)
            {
                services.Add(new SimpleMediaIndexService());
                services.Add(new SimpleRecorderService());
                services.Add(new SimpleAudioPlaybackService());
                services.Add(new LookDisplayService());
            }

            RegisterServices(services);
        }
    }
}

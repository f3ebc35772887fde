#region Using Directives

using System;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.OnVif.Client;
using Ion.Services.Media.Common;
using Ion.Services.Media;
using Ion.Framework.Service;

#endregion

namespace Ion.OnVif.Protocol
{
    /// <summary>
    /// Every member returns a fixed value, and every setter and method body is empty, so no state
    /// is kept between calls. A read never reflects an earlier write: setting Brightness to 50 and
    /// reading it back gives 0. The Property attributes still publish each setting to the media
    /// HTTP service under VideoInputManagerService, with its range, such as 0 to 100 for
    /// Brightness, Contrast, Hue and Saturation, or its possible values, such as NTSC for Standard.
    /// </summary>
    public class OnVifVideoInput : DataObject, IVideoInput, ITemporaryText, IOnVifVideoInput
    {
        /// <summary>
        /// Called by OnVifVideoInputSource.UpdateConfigurationFromDestination. 
        /// Requests and VideoSourceConfiguration and copy the values to these fields.
        /// </summary>
        /// <param name="vsc">A valid VideoSourceConfiguration.</param>
        public void Initialize(VideoSourceConfiguration vsc)
        {
        }

        /// <summary>
        /// Dummy. Hides the IVideoInputBase OrInit method.
        /// </summary>
        public string Token
        {
            // Always null. Code that looks up or compares inputs by Token gets no value from this
            // class.
            get { return null; }
        }

        /// <summary>
        /// If fields not initialized then do Media.UpdateConfigurationFromDestination.
        /// </summary>
        /// <param name="vsc">A valid VideoSourceConfiguration.</param>
        public void UpdateConfigurationFromDestination(VideoSourceConfiguration vsc)
        {
        }

        /// <summary>
        /// Set the Video Source Configuration framerate and bounds.
        /// </summary>
        /// <exception cref="Exception">If SetVideoSourceConfiguration fails.</exception>
        public void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Base is always null, so any caller that follows it must check for null first.
        /// </summary>
        public IVideoInputBase Base { get { return null; } }

        /// <summary>
        /// The board input number is always 0 for this class.
        /// </summary>
        public int BoardInput { get { return 0; } }

        /// <summary>
        /// Property wrapper for name.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string Name { get { return null; } }

        /// <summary>
        /// Gets or sets brightness.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            MinValue = 0,
            MaxValue = 100
        )]
        public int Brightness { get { return 0; } set { } }

        /// <summary>
        /// Gets or sets contrast.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            MinValue = 0,
            MaxValue = 100
        )]
        public int Contrast { get { return 0; } set { } }

        /// <summary>
        /// Gets or sets deinterlacing mode.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            PossibleValues = "none"
        )]
        public string Deinterlacing { get { return null; } set { } }

        /// <summary>
        /// Gets or sets hue.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            MinValue = 0,
            MaxValue = 100
        )]
        public int Hue { get { return 0; } set { } }

        /// <summary>
        /// Gets or sets saturation.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            MinValue = 0,
            MaxValue = 100
        )]
        public int Saturation { get { return 0; } set { } }

        /// <summary>
        /// Id property accessor.
        /// </summary>
        public override int Id { get { return 0; } }

        /// <summary>
        /// IsInternal property accessor.
        /// </summary>
        public override bool IsInternal { get { return true; } set { } }

        /// <summary>
        /// Gets frame rate.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public double SourceFrameRate { get { return 0; } }

        /// <summary>
        /// Ges the stream ID for the JPEG stream for this video input.
        /// </summary>
        public uint JpegStreamId { get { return 0; } }

        /// <summary>
        /// Always 0, the same as JpegStreamId. A caller that sizes a JPEG frame buffer from this
        /// value gets a size of zero.
        /// </summary>
        public uint GetJpegMaxFrameSize { get { return 0; } }

        /// <summary>
        /// Dummy property to keep the UI quiet.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            PossibleValues = "none"
        )]
        public string MediaAssociation { get { return null; } set { } }

        /// <summary>
        /// Gets or sets input select value
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsAttributeActiveProperty = "IsAttributeActive",
            IsRebootRequired = true
        )]
        public string InputSelect { get { return null; } set { } }

        /// <summary>
        /// Gets or sets digital input format.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsAttributeActiveProperty = "IsAttributeActive"
        )]
        public string DigitalInputFormat { get { return null; } set { } }

        /// <summary>
        /// Gets digital input format values.
        /// </summary>
        public string DigitalInputFormatValues { get { return null; } }

        /// <summary>
        /// Gets or sets HD sensor mode.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsAttributeActiveProperty = "IsAttributeActive",
            IsRebootRequired = true
        )]
        public string HdSensor { get { return null; } set { } }

        /// <summary>
        /// Gets the values valid for the HdSensor attribute.
        /// </summary>
        public string HdSensorValues { get { return null; } }

        /// <summary>
        /// Gets or sets the encoder to secondary selection.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsAttributeActiveProperty = "IsAttributeActive"
        )]
        public string SecondEncoderSelect { get { return null; } set { } }

        /// <summary>
        /// Gets or sets the encoder used for motion detection.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string MotionEncoder { get { return null; } set { } }

        /// <summary>
        /// Gets the input lock state.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string InputLockState { get { return null; } }

        /// <summary>
        /// Gets the remote camera CPU information. Not supported.
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu { get { return null; } }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            PossibleValues = "NTSC"
        )]
        public string Standard { get { return null; } set { } }

        /// <summary>
        /// Gets a text string containing the available codecs
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string Codecs { get { return null; } }

        /// <summary>
        /// Gets MJPEG encoder count.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public int MjpegCount { get { return 0; } }

        /// <summary>
        /// Gets H.264 encoder count.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public int H264Count { get { return 0; } }

        /// <summary>
        /// Gets H.265 encoder count.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public int H265Count { get { return 0; } }

        /// <summary>
        /// Gets MPEG-4 encoder count.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public int Mpeg4Count { get { return 0; } }

        /// <summary>
        /// Gets MJPEG connection type.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string MjpegConnectionType { get { return null; } }

        /// <summary>
        /// Gets H.264 connection type.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public string H264ConnectionType { get { return null; } }

        /// <summary>
        /// dummy property
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public bool ChangeAnalogFormatSupported { get { return true; } }

        /// <summary>
        /// Dummy property.
        /// </summary>
        public bool UseOnlyOneInput { get { return true; } }

        /// <summary>
        /// Dummy proeprty.
        /// </summary>
        public bool RennedorReducedMode { get { return true; } }

        /// <summary>
        /// Dummy property.
        /// </summary>
        public bool FormatAutoDetect { get { return true; } }

        /// <summary>
        /// Dummy property.
        /// </summary>
        public uint CaptureCount { get { return 0; } }

        /// <summary>
        /// Dummy property.
        /// </summary>
        public string VideoInputId { get { return null; } }

        /// <summary>
        /// Dummy property.
        /// </summary>
        public List<IVideoSource> VideoSourceList { get { return null; } }

        /// <summary>
        /// Gets create time video source input selecton.
        /// </summary>
        public string CreationInputSelect { get { return null; } }

        /// <summary>
        /// Gets PTZ position required.
        /// </summary>
        public bool PositionRequired { get { return true; } }

        /// <summary>
        /// Gets hardware motion property.
        /// </summary>
        public bool UseSensorMotionDetection { get { return true; } }

        /// <summary>
        /// Update multiple properties from the camera.
        /// Dummy property.
        /// </summary>
        public void GetConfigFromDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Gets advanced statistics from the destination object.
        /// </summary>
        public void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        /// <summary>
        /// Gets statistics from the destination object.
        /// </summary>
        public void GetInputStatistics(ref List<StatisticElement> seList, string pathBase)
        {
        }

        /// <summary>
        /// Update multiple properties to the camera.
        /// Dummy property.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// The body is empty, so any argument, including null, is accepted and no exception is
        /// thrown.
        /// </summary>
        public void ValidateProperties(IVideoInputObjects videoInputObjects)
        {
        }

        /// <summary>
        /// Dummy property.
        /// </summary>
        public bool ValidateSource()
        {
            // Every source is reported valid, so validation through this method never rejects this
            // input.
            return true;
        }

        /// <summary>
        /// To string method.
        /// </summary>
        public override string ToString() => null;

        /// <summary>
        /// Gets the device serial.
        /// </summary>
        public string GetDeviceSerial() { return null; }

        /// <summary>
        /// Pan and Tilt are discarded. Nothing records a position, so a later query cannot tell
        /// whether this was called.
        /// </summary>
        public void SetPtzPosition(int Pan, int Tilt) { }

        /// <summary>
        /// The north offset is not stored, so GetPtzNorth still returns 0 after this call, whatever
        /// Pan was.
        /// </summary>
        public void SetPtzNorth(int Pan) { }

        /// <summary>
        /// Returns 0 regardless of any earlier SetPtzNorth call.
        /// </summary>
        public int GetPtzNorth() => 0;

        /// <summary>
        /// Always true, whatever the camera state is.
        /// </summary>
        public bool HighSpeedPositionQuery() { return true; }

        /// <summary>
        /// Gets motion supported property.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public bool MotionSupported { get { return true; } }

        /// <summary>
        /// Gets roi count property.
        /// </summary>
        [Property
        (
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService"
        )]
        public int RoiCount { get { return 0; } }

        /// <summary>
        /// Dummy.
        /// </summary>
        public void UpdateLockState(InputLockState NewLockState)
        {
        }

        /// <summary>
        /// Dummy.
        /// </summary>
        public void RefreshAlive() { }
        /// <summary>
        /// This has no effect, so MediaAssociation still reads null afterwards.
        /// </summary>
        public void UpdateMediaAssociation() { }

        /// <summary>
        /// This has no effect. MoveStart and MoveStop may be called in any order and any number of
        /// times with the same result.
        /// </summary>
        public void MoveStart()
        {
        }

        /// <summary>
        /// This has no effect, so it is not paired with any earlier MoveStart and has nothing to
        /// stop.
        /// </summary>
        public void MoveStop()
        {
        }

        /// <summary>
        /// The string IsAttributeActive in the Property attributes of InputSelect,
        /// DigitalInputFormat, HdSensor and SecondEncoderSelect matches this method's name. It
        /// takes no argument and returns the same value for every attribute, so those four settings
        /// are treated alike.
        /// </summary>
        bool IsAttributeActive()
        {
            return true;
        }

        /// <summary>
        /// The given list, null or empty included, is not read, and no property is applied to the
        /// input.
        /// </summary>
        void UpdateConfiguration(List<HttpProperty> httpProperties)
        {
        }
    }
}

using Ion.Framework.Point_to_Point;

namespace Ion.Services.Media
{
    /// <summary>
    /// The objects a video input property path names: the input and, at most one of, its sensor,
    /// source, motion region, text, sensor text, privacy mask, PTZ, PTZ privacy, PTZ custom
    /// command, IVE marking or P2P connection.
    /// </summary>
    public class VideoInputObjects : MediaObjects, IVideoInputObjects
    {
        public IVideoInput VIInstance { get; set; }
        public IVideoSensor VSensorInstance { get; set; }
        public IVideoSource VSInstance { get; set; }
        public IVideoMotionRoi VMInstance { get; set; }
        public IP2PMediaInputConnection VP2PInstance { get; set; }
        public IVideoText VTInstance { get; set; }
        public IVideoSensorText VSTInstance { get; set; }
        public IVideoPrivacy VPInstance { get; set; }
        public IVideoPtz VPTZInstance { get; set; }
        public IVideoPtzPrivacy VPtzPInstance { get; set; }
        public IVideoPtzCustomCommand VPtzCCInstance { get; set; }
        public IVideoInputIveMarking VIIMInstance { get; set; }

        public bool IsVideoInput
        {
            get
            {
                return VIInstance != null && VSensorInstance == null && VSInstance == null && VMInstance == null &&
                    VP2PInstance == null && VTInstance == null && VSTInstance == null && VPInstance == null &&
                    VPTZInstance == null && VPtzPInstance == null && VPtzCCInstance == null && VIIMInstance == null;
            }
        }

        public bool IsVideoSensor { get { return VSensorInstance != null; } }
        public bool IsVideoSource { get { return VSInstance != null; } }
        public bool IsVideoMotionRoi { get { return VMInstance != null; } }
        public bool IsP2PVideoConnection { get { return VP2PInstance != null; } }
        public bool IsVideoText { get { return VTInstance != null; } }
        public bool IsVideoSensorText { get { return VSTInstance != null; } }
        public bool IsVideoPrivacy { get { return VPInstance != null; } }
        public bool IsVideoPtz { get { return VPTZInstance != null; } }
        public bool IsVideoPtzPrivacy { get { return VPtzPInstance != null; } }
        public bool IsVideoPtzCustomCommand { get { return VPtzCCInstance != null; } }
        public bool IsVideoInputIveMarking { get { return VIIMInstance != null; } }
    }

    /// <summary>
    /// The objects an audio input property path names: the input and, at most one of, its source
    /// (codec) or P2P connection.
    /// </summary>
    public class AudioInputObjects : MediaObjects, IAudioInputObjects
    {
        public IAudioInput AIInstance { get; set; }
        public IAudioSource ASInstance { get; set; }
        public IP2PMediaInputConnection AP2PInstance { get; set; }

        public bool IsAudioInput { get { return AIInstance != null && ASInstance == null && AP2PInstance == null; } }
        public bool IsAudioSource { get { return ASInstance != null; } }
        public bool IsP2PAudioConnection { get { return AP2PInstance != null; } }
    }
}

using System;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Design;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Design;
using Ion.Services.Media.Common;
using Ion.Services.Media.Relay;
using Ion.Services.Media.Video.VideoInput;
using Ion.Services.Ports.Common;
using DisplayNameResources = Ion.Services.Media.Display.DisplayName.Resources;
using DescriptionResources = Ion.Services.Media.Display.Description.Resources;
using Ion.Common;
using Ion.Framework.Helpers;
using MediaCommon = Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Represents a Ion.Media.VideoInput.VideoMotionRoi v1.0 configuration.
    /// </summary>
    /// <remarks>
    /// <para>This configuration allows to configure Motion Detection Roi with some different parameters.</para>
    /// </remarks>
    public class VideoMotionRoi : DataObject, IVideoMotionRoi
    {
        /// <summary>
        /// Initializes a new instance of the VideoMotionRoi class.
        /// </summary>
        /// <param name="videoMotionRoiBase">The VideoMotionRoi configuration.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoMotionRoi(VideoMotionRoiBase videoMotionRoiBase)
            : base()
        { DoNothing.No(); }

        /// <summary>
        /// Gets the VideoMotionRoi configuration.
        /// </summary>
        public VideoMotionRoiBase Base
        {
            // The constructor argument is never kept, so this always returns null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(VideoMotionRoiBase); }
        }

        /// <summary>
        /// Gets the unique id of the videoInput.
        /// </summary>
        public int VideoInputUniqueId
        {
            // This always returns 0 and does not identify the owning video input.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
        }

        /// <summary>
        /// Show or disable the motion detection.
        /// </summary>
        [Property(ComponentAttributeName = "#.enabled", ReadAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public override bool Enabled
        {
            // The getter always returns false. Unlike the IVE marking class, no write role is
            // declared here for "#.enabled", only Viewer read access.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(bool); }
            // The assignment is ignored, so enabling or disabling here has no effect on later
            // reads.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Index of current MotionRoi.
        /// </summary>
        public int InternalId
        {
            // This always returns 0, so every instance reports the same index.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
        }

        /// <summary>
        /// Gets the video input instance name.
        /// </summary>
        public string InstanceName
        {
            // This always returns null, so callers must handle a null instance name.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
        }

        /// <summary>
        /// Gets the video input full name.
        /// </summary>
        public string FullName
        {
            // This always returns null, so callers must handle a null full name.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
        }
        /// <summary>
        /// Gets or set the MD position.   
        /// When OSD is activated, you can drag and drop motion across the different parts of the image.
        /// Default values: ul;ur;ll;lr. (Order is not important)
        /// </summary>
        [Property(ComponentAttributeName = "#.position",
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public string Position
        {
            // The summary lists the defaults ul;ur;ll;lr, separated by semicolons in any order.
            // This getter always returns null. Viewer has both read and write access.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(string); }
            // The string is dropped without being parsed or checked against the ul/ur/ll/lr
            // tokens.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the frame count.
        /// Setting this value too low will generate many motion detections.
        /// Setting it too high will take more time, but will avoid all false detections.
        /// </summary>
        [Property(ComponentAttributeName = "#.framecount", MinValue = 1, MaxValue = 20,
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int FrameCount
        {
            // The attribute range is 1 to 20 frames. This getter returns 0, which is below
            // MinValue.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
            // The assignment is discarded, so values outside 1 to 20 are neither rejected nor
            // clamped here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the MD on threshold.
        /// If the MD value exceed this value then MD alert is activated.
        /// Setting it too low will activate motion alert very often.
        /// </summary>
        [Property(ComponentAttributeName = "#.motiononthreshold", MinValue = 0, MaxValue = 100,
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MotionOnThreshold
        {
            // The range is 0 to 100. Together with MotionOffThreshold this gives hysteresis: on 60
            // and off 40 raises the alert above 60 and clears it below 40. This getter always
            // returns 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
            // The value is discarded, and no check keeps it at or above MotionOffThreshold.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the MD off threshold.
        /// If the MD value falls under this value then the MD alert is desactivated.
        /// Setting it too low will cause the alert to lower too often.
        /// </summary>
        [Property(ComponentAttributeName = "#.motionoffthreshold", MinValue = 0, MaxValue = 100,
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int MotionOffThreshold
        {
            // The range is 0 to 100, and this is meant to stay at or below MotionOnThreshold for
            // the hysteresis to hold. This getter always returns 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
            // The value is discarded without being compared to MotionOnThreshold.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the MD sensibility level.
        /// The higher the sensitivity level the more sensible motion detection is.
        /// The lower the sensitivity level the less sensible motion detection is.
        /// </summary>
        [Property(ComponentAttributeName = "#.sensitivity", MinValue = 0, MaxValue = 100,
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int Sensitivity
        {
            // The range is 0 to 100, where higher means more sensitive. This getter always returns
            // 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
            // The assignment is ignored, so out-of-range values pass through unchecked.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }
    
        /// <summary>
        /// Gets or sets the alarm's on delay in ms.
        /// </summary>
        [Property(ComponentAttributeName = "#.alarmondelay", MinValue = 0, MaxValue = 10000,
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer, MeasuringUnit = "ms",
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int AlarmOnDelay
        {
            // The range is 0 to 10000 ms, so the largest value delays the alarm by 10 s. This
            // getter always returns 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
            // The value is discarded, and the 10000 ms cap is not checked here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets or sets the alarm's off delay in ms.
        /// </summary>
        [Property(ComponentAttributeName = "#.alarmoffdelay", MinValue = 0, MaxValue = 10000,
            ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer, MeasuringUnit = "ms",
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public int AlarmOffDelay
        {
            // The range is 0 to 10000 ms, applied when the alarm clears. This getter always
            // returns 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(int); }
            // The value is discarded, and the 10000 ms cap is not checked here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Enable or disable the preview of the image with OSD when the motion alarm changes its status. It is not merged with OSD
        /// </summary>
        [Property(ComponentAttributeName = "#.displaymode",
                 ReadAccess = CurrentRole.Viewer, WriteAccess = CurrentRole.Viewer,
                 HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public bool DisplayMode
        {
            // This getter always returns false, meaning no OSD preview on alarm changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(bool); }
            // The flag is discarded, so the preview setting cannot be changed through this object.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { DoNothing.No(); }
        }

        /// <summary>
        /// Gets a string representation of the MD Roi specifications.
        /// </summary>
        /// <returns>The video input Roi values as a string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() { return default(string); }

        /// <summary>
        /// Update given properties to destination.
        /// </summary>
        /// <param name="propNameList">The property name list to be updated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigToDestination(PropertyNameList propNameList) { DoNothing.No(); }

        /// <summary>
        /// Set current configuration values to the video input destination.
        /// </summary>
        /// <param name="propNameList">The property name list to be updated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigToVideoInputDestination(PropertyNameList propNameList) { DoNothing.No(); }

        /// <summary>
        /// Set current configuration values to the video sensor destination.
        /// </summary>
        /// <param name="propNameList">The property name list to be updated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetConfigToVideoSensorDestination(PropertyNameList propNameList) { DoNothing.No(); }

        /// <summary>
        /// Disable the MD Roi on the video input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableVideoInputRoi() { DoNothing.No(); }

        /// <summary>
        /// Disable the MD Roi on the video sensor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableVideoSensorRoi() { DoNothing.No(); }
    }
}

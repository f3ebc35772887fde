/*
 * Describes a sensor model's capabilities to the media service. It holds a shutter-speed lookup
 * table built once per type, and lists the imaging features and move options it advertises. It
 * also sets default configuration values and writes configuration properties only under a guard.
 * UpdateDefaultConfiguration and SetConfigToDestination both branch on IsForHitachiDisc233, so the
 * stabilization default and destination writes happen only when that flag is true. The
 * possible-values properties return null instead of the inherited values.
 */
using System.Collections.Generic;
using Ion.Framework;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoSensorHitachiDisc233 : VideoSensorHitachiDisc120r
    {
        #region Constructors

        /// <summary>
        /// The static constructor runs once before the type is first used, so s_ShutterSpeedLut233
        /// is filled before any member reads it. Keys are shutter-speed strings in the same form as
        /// configuration values; for example, the default "1/50" maps to 6.
        /// </summary>
        static VideoSensorHitachiDisc233()
        {
            s_ShutterSpeedLut233 = new Dictionary<string, int>()
            {
                {"1/20000", 17},
                {"1/10000", 16},
                {"1/5000", 15},
                {"1/3000", 14},
                {"1/1500", 13},
                {"1/725", 12},
                {"1/500", 11},
                {"1/350", 10},
                {"1/250", 9},
                {"1/120", 8},
                {"1/100", 7},
                {"1/60", 18},
                {"1/50", 6},
                {"1/30", 5},
                {"1/15", 4},
                {"1/8", 3},
                {"1/4", 2},
                {"1/2", 1}
            };
        }
        #endregion

        #region Command handler overrides
        public override ImagingFeatures SupportedImagingFeatures
        {
            get
            {
                ImagingFeatures imagingFeatures;
                // Combines sixteen parameters into one value, built again on every get; a
                // parameter left out of this list is not advertised for this model.
                imagingFeatures = ImagingFeatures.Params.AddParams(
                ImagingFeatures.Params.Brightness,
                ImagingFeatures.Params.ColorSaturation,
                ImagingFeatures.Params.Contrast,
                ImagingFeatures.Params.Sharpness,
                ImagingFeatures.Params.WhiteBalance,
                ImagingFeatures.Params.BackLight,
                ImagingFeatures.Params.LowLightPerformance,
                ImagingFeatures.Params.IRCutFilter,
                ImagingFeatures.Params.NoiseReduction,
                ImagingFeatures.Params.PolarizationFilter,
                ImagingFeatures.Params.Iris,
                ImagingFeatures.Params.Exposure,
                ImagingFeatures.Params.Flip,
                ImagingFeatures.Params.Mirror,
                ImagingFeatures.Params.ShutterSpeed,
                ImagingFeatures.Params.FocusMode);

                return imagingFeatures;
            }
        }

        public override ImagingMoveOptions SupportedImagingMoveOptions
        {
            get
            {
                ImagingMoveOptions imagingMoveOptions;
                // Focus movement is the only move option offered.
                imagingMoveOptions = ImagingMoveOptions.Params.AddParams(
                    ImagingMoveOptions.Params.MoveFocus);

                return imagingMoveOptions;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method to update the default Sensor configuration
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            // This method is static, so it cannot be overridden. A derived class that declares its
            // own UpdateDefaultConfiguration hides this one, and calls through that derived type
            // run only its own assignments, without the stabilization step below.
            vsConfiguration.SensorFormat = "1920x1080 50.0Hz (16:9)";
            vsConfiguration.ShutterSpeed = "1/50";

            if (IsForHitachiDisc233)
            {
                vsConfiguration.ImageStabilization = true;
            }
        }

        /// <summary>
        /// Sets the given properties to the destination object.
        /// </summary>
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // When the flag is false, nothing is written and the base implementation is not
            // called, so the given properties are dropped. _ipAddress and _portNo are not declared
            // in this class and come from the base class.
            if (IsForHitachiDisc233)
            {
                // Write to the destination node
                WriteToConfigDest(propNameList, _ipAddress, _portNo);
            }
        }
        #endregion

        #region Properties

        public override string SensorFormatPossibleValues
        {
            get
            {
                // Returns null instead of the inherited value, so callers get no format list for
                // this model.
                return null;
            }
        }

        /// <summary>
        /// Represents the possible values of the shutter speed.
        /// </summary>
        public override string ShutterSpeedPossibleValues
        {
            get
            {
                // Returns null instead of the inherited value, so no shutter-speed list is offered
                // here even though the lookup table above holds eighteen entries.
                return null;
            }
        }
        /// <summary>
        /// Represents the defog level possible values
        /// </summary>
        public override string DefogLevelPossibleValues
        {
            get
            {
                return null;
            }
        }

        #region Additional properties for Hitachi Disc 233 model
        /// <summary>
        /// Enables image stabilization.
        /// Valid values: true (turn on) or false(turn off).
        /// </summary>
        [Property(ComponentAttributeName = "#.imagestabilization", ReadAccess = AccessPermission.User, WriteAccess = AccessPermission.User, HttpServiceName = "media", ServiceName = "VideoInputManagerService", IsCodeDefined = true)]
        public virtual bool ImageStabilization
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        #endregion
        #endregion
    }
}

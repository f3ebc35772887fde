/*
 * Defines VideoSensorSonyFcbMa130 on top of VideoSensorSonyFcbMa132 with a reduced capability
 * list, neither absolute nor continuous focus moves, and two focus level properties ranged 0 to
 * 100. GetConfigFromDestination, SetConfigToDestination, TriggerFocus and GotoPosition all have
 * empty bodies, and both focus level getters return 0. As a result, no device state is read or
 * changed through this class.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Ion.Common;
using Ion.Framework;
using Ion.Services.Media.Video;
using System.Collections.Concurrent;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoSensorSonyFcbMa130 : VideoSensorSonyFcbMa132
    {
        #region Constructor(s)

        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorSonyFcbMa130()
        {
            
        }
       #endregion Constructor(s) //

        #region Public Properties

		public override ImagingFeatures SupportedImagingFeatures
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Only WhiteBalanceDefault is true and every other listed flag is false. Unlisted
				// flags such as Focus, Gain and ZoomPosition keep the initializer's defaults. A
				// new object is returned on each call.
				return new ImagingFeatures()
				{
					BlueSkyMode=false,
					LightSuppressor=false,
					WhiteBalanceIndoorTrigger=false,
					Defog=false,
					WhiteBalanceOutdoorTrigger=false,
					WhiteBalanceDefault=true,
					SkinTone=false,
					ShutterSeepdAngle=false,
					IrisMode=false,
					BrightMode=false,
					BrightLevel=false,
					IRCutFilter=false,
					LaserOutput=false,
					Brightness=false,
					Sharpness=false,
					Infrared=false,
					DefogMode=false,
					DayNight=false,
					WiperMode=false,
					WiperSpeed=false,
					WiperInterval=false,
					WiperIntervalTime=false,
                    ShutterMode=false
				};
			}
		}

		public override ImagingMoveOptions SupportedImagingMoveOptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Both focus move modes are false; other ImagingMoveOptions members keep their
				// initializer defaults.
				return new ImagingMoveOptions()
				{
					FocusAbsolute=false,
					FocusContinuous=false
				};
			}
		}
        #endregion

        #region Private Methods
        #endregion Private Methods //

        #region Public Methods

        /// <summary>
        /// Exposed under #.initialfocuslevel although the property is named BootFocusLevel. The
        /// declared range is 0 to 100; it reads 0 and ignores writes.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.initialfocuslevel",
            MinValue = 0, MaxValue = 100, ReadAccess = 4, WriteAccess = 4,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int BootFocusLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Exposed under #.currentfocuslevel with range 0 to 100; it reads 0 whatever is written.
        /// </summary>
        [PropertyAttribute(ComponentAttributeName = "#.currentfocuslevel",
            MinValue = 0, MaxValue = 100, ReadAccess = 4, WriteAccess = 4,
            HttpServiceName = "media", ServiceName = "VideoInputManagerService",
            IsCodeDefined = true)]
        public virtual int FocusLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
        /// <summary>
        /// Static, so it overrides nothing; it returns with vsConfiguration unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
        }
        
        /// <summary>
        /// Empty override, so calling it neither focuses nor reaches the Ma132 implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TriggerFocus()
        {
        }
        /// <summary>
        /// Leaves valuesList as the caller passed it: no entries are added and the ref is never
        /// reassigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
        }
        /// <summary>
        /// Empty; propNameList is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
		{
		
		}

		/// <summary>
		/// Ignores both relative and Values, so no position change follows from any input.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
		{
		
		}
        #endregion Public Methods // 
    }
}

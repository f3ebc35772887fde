using System;

namespace Ion.Framework
{
	/// <summary>
	/// Imaging features.
	/// </summary>
	[Flags]
	public enum ImagingFeatures : long
	{
		/// <summary>
		/// Unknown the specified value.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Backlights the compensation the specified value.
		/// </summary>
		BacklightCompensation = 0x1,
		/// <summary>
		/// Brightness the specified value.
		/// </summary>
		Brightness = 0x2,
		/// <summary>
		/// Colors the saturation the specified value.
		/// </summary>
		ColorSaturation = 0x4,
		/// <summary>
		/// Contrast the specified value.
		/// </summary>
		Contrast = 0x8,
		/// <summary>
		/// Zoom the specified value.
		/// </summary>
		Zoom = 0x10,
		/// <summary>
		/// Digitals the zoom the specified value.
		/// </summary>
		DigitalZoom = 0x20,
		/// <summary>
		/// Exposures the iris the specified value.
		/// </summary>
		Exposure_Iris = 0x40,
		/// <summary>
		/// Focus the specified value.
		/// </summary>
		Focus = 0x80,
		/// <summary>
		/// Images the stabilization the specified value.
		/// </summary>
		ImageStabilization = 0x100,
		/// <summary>
		/// Ircuts the filter the specified value.
		/// </summary>
		IrCutFilter = 0x200,
		/// <summary>
		/// Sharpness the specified value.
		/// </summary>
		Sharpness = 0x400,
		/// <summary>
		/// Wides the dynamic range the specified value.
		/// </summary>
		WideDynamicRange = 0x800,
		/// <summary>
		/// Whites the balance the specified value.
		/// </summary>
		WhiteBalance = 0x1000,
		/// <summary>
		/// Mirror the specified value.
		/// </summary>
		Mirror = 0x2000,
		/// <summary>
		/// Presets the specified value.
		/// </summary>
		Presets = 0x4000,
		/// <summary>
		/// Privacies the zone the specified value.
		/// </summary>
		PrivacyZone = 0x8000,
		/// <summary>
		/// Exposures the shutter the specified value.
		/// </summary>
		Exposure_Shutter = 0x10000,
		/// <summary>
		/// Text the specified value.
		/// </summary>
		Text = 0x20000,
		/// <summary>
		/// Reset the specified value.
		/// </summary>
		Reset = 0x40000,
		/// <summary>
		/// Image color LUT
		/// </summary>
		ColorLut = 0x80000,
		/// <summary>
		/// Image defog
		/// </summary>
		Defog = 0x100000,
		/// <summary>
		/// Image gain
		/// </summary>
		Gain = 0x200000,
		/// <summary>
		/// Image noise reduction
		/// </summary>
		NoiseReduction = 0x400000,
		/// <summary>
		/// Image high light sensitivity
		/// </summary>
		HighSensitivity = 0x800000,
		/// <summary>
		/// Image digital gain
		/// </summary>
		DigitalGain = 0x1000000,
		/// <summary>
		/// Exposure bright
		/// </summary>
		Exposure_Bright = 0x2000000,
		/// <summary>
		/// Gain limit
		/// </summary>
		GainLimit = 0x4000000,
		/// <summary>
		/// Aug gain limit
		/// </summary>
		AutomaticGainLimit = 0x8000000,
		/// <summary>
		/// Analog gain
		/// </summary>
		AnalogGain = 0x10000000,
		/// <summary>
		/// Exposure course integration time
		/// </summary>
		CoarseIntegTime = 0x20000000,
		/// <summary>
		/// One shot auto focus
		/// </summary>
		OneshotAutofocus = 0x40000000,
		/// <summary>
		/// One shot auto white balance
		/// </summary>
		OneshotWhiteBalance = 0x80000000,
		/// <summary>
		/// Motion Detection
		/// </summary>
		MotionDetection = 0x100000000,
		/// <summary>
		/// Boot zoom level
		/// </summary>
		BootLastZoomLevel = 0x200000000,
		/// <summary>
		/// Day/night mode
		/// </summary>
		DayNight = 0x400000000,
		/// <summary>
		/// Black level of the image
		/// </summary>
		BlackLevel = 0x800000000,
		/// <summary>
		/// Lens type supported
		/// </summary>
		LensType = 0x1000000000,
		/// <summary>
		/// Capture rate control
		/// </summary>
		CaptureRate = 0x2000000000,
		/// <summary>
		/// Dynamic capture rate control
		/// </summary>
		ManagedCaptureRate = 0x4000000000,
		/// <summary>
		/// Auto Ir-Cut filter
		/// </summary>
		AutoIrCutFilter = 0x8000000000,
		/// <summary>
		/// Exposure Limit Time
		/// </summary>
		ExposureTime = 0x10000000000,
		/// <summary>
		/// Autolow Light
		/// </summary>
		AutolowLight = 0x20000000000,
		/// <summary>
		/// Force 25 fps
		/// </summary>
		Force25Fps = 0x40000000000,
		/// <summary>
		/// Noise reduce mode
		/// </summary>
		NoiseReductionMode = 0x80000000000,
		/// <summary>
		/// Color hue
		/// </summary>
		ColorHue = 0x100000000000,
		/// <summary>
		/// Region of interest
		/// </summary>
		RegionOfInterest = 0x200000000000,
		/// <summary>
		/// Image contrast enhancement
		/// </summary>
		ImageContrastEnhancement = 0x400000000000,
		/// <summary>
		/// Image calibration
		/// </summary>
		ImageCalibration = 0x800000000000,
		/// <summary>
		/// Anti banding
		/// </summary>
		AntiBanding = 0x1000000000000,
		// Members other parts name.
		HasNewSetParams = 0x2000000000000,
		SensorEnable = 0x4000000000000,
		Temperature = 0x8000000000000,
		AutoSleepEnable = 0x10000000000000,
		ExposureCompensation = 0x20000000000000,
		SensorFormat = 0x40000000000000,
		FrameAverager = 0x80000000000000,
		ObstructionSimulation = 0x100000000000000,
		PlatformPanTilt = 0x200000000000000,
		RapidProIce = 0x400000000000000,
		RestoreLastPosition = 0x800000000000000,
		SelectCamera = 0x1000000000000000,
		TransparentSerialPort = 0x2000000000000000,
		Version = 0x4000000000000000,
		// Other spellings of the members above, used by other parts (same values).
		Params = HasNewSetParams,
		None = Unknown,
		ColorGain = Gain,
		Iris = Exposure_Iris,
		AutoFocus = Focus,
		BrightLevel = Exposure_Bright,
		Exposure = Exposure_Iris,
		PreciseFocus = Focus,
		PreciseZoom = Zoom,
		AutoICR = AutoIrCutFilter,
		BootFocusLevel = Focus,
		BootZoomLevel = Zoom,
		GainLevel = Gain,
		IrisMode = Exposure_Iris,
		MOTION_DETECTION = MotionDetection,
		NONE = Unknown,
		OPTICAL_FOCUS = Focus,
		WHITE_BALANCE = WhiteBalance,
		AGC_LIMIT = GainLimit,
		ANTIBANDINGMODE = AntiBanding,
		AntiBandingMode = AntiBanding,
		AutoLowLight = AutolowLight,
		AutoNight = AutolowLight,
		AutoWhiteBalance = WhiteBalance,
		AutomaticExposure = Exposure_Iris,
		AutomaticFocus = Focus,
		BACKLIGHT_COMP = BacklightCompensation,
		BRIGHTNESS = Brightness,
		BoostGainLevel = Gain,
		BootDigitalZoomLevel = DigitalZoom,
		BootIrisLevel = Exposure_Iris,
		Bright = Exposure_Bright,
		COLOR_SATURATION = ColorSaturation,
		CanBrightness = Brightness,
		CanFocus = Focus,
		CanIris = Exposure_Iris,
		CanSharpness = Sharpness,
		CanZoom = Zoom,
		ContrastCompensation = ImageContrastEnhancement,
		DEFOG = Defog,
		DIGITAL_IMAGE_STABILIZATION = ImageStabilization,
		DIGITAL_ZOOM = DigitalZoom,
		DigitalZoomEnable = DigitalZoom,
		DigitalZoomLevel = DigitalZoom,
		ExposureManual = Exposure_Iris,
		FEATURE_ANTI_BANDING_MODE = AntiBanding,
		FEATURE_AUTOMATIC_EXPOSURE = Exposure_Iris,
		FEATURE_IMAGING_AUTOLOWLIGHT = AutolowLight,
		FEATURE_SENSOR_FORMAT_SELECTION = SensorFormat,
		FEATURE_SENSOR_MASTER = SensorFormat,
		FEATURE_SENSOR_MODE = SensorFormat,
		FEATURE_WHITE_BALANCE = WhiteBalance,
		FOCUS = Focus,
		FlickerFreeFrameRate = AntiBanding,
		FocusLevel = Focus,
		FocusManual = Focus,
		FocusTrigger = OneshotAutofocus,
		GAIN = Gain,
		GainLimitSettable = GainLimit,
		GainSettable = Gain,
		HARDWARE_MOTION_DETECTION = MotionDetection,
		HasIRCutFilter = IrCutFilter,
		Hue = ColorHue,
		ICR = IrCutFilter,
		ICRThresholdLevel = IrCutFilter,
		IMAGING_FEATURE_SENSOR_MIRROR = Mirror,
		ImageFlip = Mirror,
		ImageStabilizationTransmission = ImageStabilization,
		IrisLevel = Exposure_Iris,
		LensApertureAvailable = Exposure_Iris,
		LensFocusAvailable = Focus,
		LensIrisAvailable = Exposure_Iris,
		LensIrisLimitsAvailable = Exposure_Iris,
		LightIrCutFilterAvailable = IrCutFilter,
		LowLightDetection = AutolowLight,
		OPTICAL_ZOOM = Zoom,
		PRECISEFOCUS = Focus,
		PlatformPan = PlatformPanTilt,
		PlatformPanSpeedSpace = PlatformPanTilt,
		PlatformTilt = PlatformPanTilt,
		PlatformTiltSpeedSpace = PlatformPanTilt,
		RegionOfInterestEnable = RegionOfInterest,
		RegionOfInterestPosition = RegionOfInterest,
		SHARPNESS = Sharpness,
		SHUTTER_SPEED = Exposure_Shutter,
		Saturation = ColorSaturation,
		Sharpen = Sharpness,
		ShutterSpeed = Exposure_Shutter,
		SlowExposure = Exposure_Shutter,
		TDN = IrCutFilter,
		TemperatureComp = Temperature,
		Tint = ColorHue,
		TransparentSerialPortInstance = TransparentSerialPort,
		UseTransparentSerialPort = TransparentSerialPort,
		VARIABLE_FRAMERATE = CaptureRate,
		VerticalSharpnessEnable = Sharpness,
		WIDE_DYNAMIC_RANGE = WideDynamicRange,
		WeighAndBalance = WhiteBalance,
		WhiteBalanceMode = WhiteBalance,
		ZoomLevel = Zoom,
		ZoomSpace = Zoom,
		ZoomSpeedSpace = Zoom,
	}
}

/*
 * Defines a custom sensor handler whose settings mostly live on the wrapped sensor base. Serial
 * port use, liveness and sensor format are read from or written to Base, and a change of the
 * transparent serial port flag is saved through MediaApp. The source frame rate comes from
 * comparing Base's standard frame rates with the neutral ones of MediaApp's primary sensor, then
 * its secondary sensor. Selectable formats are derived from the format string by removing "Auto"
 * and, in high-speed capture at maximum resolution, the 720p variants. Configuration exchange
 * copies zoom and high-speed capture out, and on the way in re-applies ZoomLevel or passes other
 * names to the image database update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.Framework.ServiceIntegration;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public partial class VideoSensorCustom : VideoSensorCommon
    {
        /// <summary>
        /// The shared supported-PTZ list is created empty when the type is first used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static VideoSensorCustom()
        {
            m_SupportedPtzCommands = new List<PtzCommandType>();
        }

        public override double SourceFrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Primary checks come first, so a match with the primary sensor wins over the
                // secondary. A 50 Hz match gives 25.0, a 60 Hz match gives that sensor's
                // third-party constant, and no match gives 30.0. Both MediaApp sensors must be
                // non-null for these comparisons.
                if (Base.StandardFramerate_50Hz == MediaApp.Instance.PrimarySensor.StandardFramerateNeutral_50Hz)
                {
                    return 25.0;
                }
                else if (Base.StandardFramerate_60Hz == MediaApp.Instance.PrimarySensor.StandardFramerateNeutral_60Hz)
                {
                    return Ion.Services.Media.Common.Constants.ThirdPartyFrameRateForPrimarySensorWith_60Hz;
                }

                if (Base.StandardFramerate_50Hz == MediaApp.Instance.SecondarySensor.StandardFramerateNeutral_50Hz)
                {
                    return 25.0; 
                }
                else if (Base.StandardFramerate_60Hz == MediaApp.Instance.SecondarySensor.StandardFramerateNeutral_60Hz)
                {
                    return Ion.Services.Media.Common.Constants.ThirdPartyFrameRateForSecondarySensorWith_60Hz;
                }

                return 30.0;
            }
        }

        public override string SensorFormatPossibleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Example: "Auto;1080p;720p" has "Auto" first and yields "1080p;720p". In
                // high-speed mode at maximum resolution, "1080p;720p;Auto" yields "1080p". Outside
                // that mode the loop reaches "Auto" at index 2 and yields "1080p;720p".
                string[] formats = SensorFormat.Split(";".ToCharArray());

                // The high-speed test does not depend on the index, so when it holds and the first
                // entry is not "Auto" it fires on the first pass. Either branch ends the loop with
                // break.
                for (int formatCnt = 0; formatCnt < formats.Length; formatCnt++)
                {
                    if (String.Compare(formats[formatCnt], "Auto") == 0)
                    {
                        ArrayList listOfFormats = new ArrayList();
                        for (int subFormatCnt = 0; subFormatCnt < formats.Length; subFormatCnt++)
                        {
                            if (String.Compare(formats[subFormatCnt], "Auto") != 0)
                            {
                                listOfFormats.Add(formats[subFormatCnt]);
                            }
                        }

                        string[] formatsWithoutAuto = new string[listOfFormats.Count];
                        listOfFormats.CopyTo(formatsWithoutAuto);
                        formats = formatsWithoutAuto;

                        break;
                    }
                    else if (String.Compare(MediaApp.Instance.PlatformNeutralPrimarySensorMode, "High Speed Capture", true) == 0 && Base.StandardResolution_Neutral == Base.StandardResolution_Max)
                    {
                        ArrayList listOfFormats = new ArrayList();
                        for (int subFormatCnt = 0; subFormatCnt < formats.Length; subFormatCnt++)
                        {
                            // Drops 720p, 720pi and Auto entries using case-sensitive comparison.
                            // The mode name above is compared case-insensitively.
                            if (String.Compare(formats[subFormatCnt], "720p") != 0 && String.Compare(formats[subFormatCnt], "720pi") != 0 && String.Compare(formats[subFormatCnt], "Auto") != 0)
                            {
                                listOfFormats.Add(formats[subFormatCnt]);
                            }
                        }

                        string[] formatsCleaned = new string[listOfFormats.Count];
                        listOfFormats.CopyTo(formatsCleaned);
                        formats = formatsCleaned;

                        break;
                    }
                }

                // Rejoins with ";". A string without "Auto", outside high-speed mode, comes back
                // unchanged.
                return String.Join(";", formats);
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.usetransparentserialport", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService", ExportOrder = 10)]
        public virtual bool UseTransparentSerialPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Base.UseTransparentSerialPort;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Writes Base and saves the sensor database only on an actual change, so setting
                // the same value does nothing.
                if (Base.UseTransparentSerialPort != value)
                {
                    Base.UseTransparentSerialPort = value;
                    MediaApp.Instance.UpdateSensorDataBase(Base);
                }
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.transparentserialportinstance", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService")]
        public virtual string TransparentSerialPortInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Base.TransparentSerialPortInstance;
            }
        }

        [PropertyAttribute(ComponentAttributeName = "#.isalive", ReadAccess = AccessRoleType.Administrator, WriteAccess = AccessRoleType.Administrator, HttpServiceName = "media", IsCodeDefined = true, ServiceName = "VideoInputManagerService", IsAttributeActiveProperty = "NotAvailable")]
        public override bool IsAlive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Liveness comes from Base. The attribute names NotAvailable as its activity
                // property.
                return Base.IsAlive;
            }
        }

        public bool NotAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True exactly when this sensor is not used for PTZ.
                return !this.UseForPtz;
            }
        }

        //NOTE: this property is updated only for online camera
        public override string SensorFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Prefixes "Auto;" when Base supports automatic format, so "1080p;720p" reads as
                // "Auto;1080p;720p".
                return Base.SensorSupportsAutoFormat ? "Auto;" + SensorFormatInternal : SensorFormatInternal;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Normalizes the value by converting it to the generic camera format and back
                // before storing it on Base.SensorFormatInternal.
                Base.SensorFormatInternal = Base.ConvertGenericCameraSensorFormatToSensorFormat(Base.ConvertSensorFormatToGenericCameraFormat(value));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            // Adds or overwrites the ZoomValue and CaptureHigSpeed entries in the caller's
            // dictionary.
            valuesList[MediaProviderRpcSensorConfig.ZoomValue] = this.ZoomLevel;
            valuesList[MediaProviderRpcSensorConfig.CaptureHigSpeed] = this.CaptureHighSpeed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            foreach (string propName in propNameList.PropertyNames)
            {
                if (String.Compare(propName, "ZoomLevel") == 0)
                {
                    // Assigning ZoomLevel to itself re-runs its setter with the current value.
                    this.ZoomLevel = this.ZoomLevel;
                }
                else
                {
                    // Other names are skipped silently when Base or its persistence service is
                    // missing.
                    if (this.Base != null && this.Base.HttpSensorImageConfigPersistenceService != null)
                    {
                        UpdateSensorImageCdbConfigurations(propName);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            // Reset sets CaptureHighSpeed from the app's SlowShutterEnabledAndEffective state.
            this.CaptureHighSpeed = MediaApp.Instance.SlowShutterEnabledAndEffective;
        }

    }

}

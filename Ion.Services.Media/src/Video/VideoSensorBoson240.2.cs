/*
 * Drives a sensor through the parent service, turning color and position settings into control
 * request strings built from path attributes of the first entry in ParentService.VideoSensorsList.
 * After a color change, a task scheduled five seconds later calls GetSensorValue, which reads the
 * sensor back and overwrites the stored color and the internal pan and tilt values.
 * GetConfigFromDestination fills a config dictionary from fixed numbers, the parent's capability
 * CSV and the source frame rate. Reset and GotoPosition act only when a hardware PTZ zoom mode is
 * available; otherwise Reset reconnects and GotoPosition throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Communications;
using Ion.Framework.Service;
using Ion.Framework.Service.Data;
using Ion.Framework.Task;
using Ion.Services.Media.Common;
using Ion.Services.Media.Data;

namespace Ion.Services.Media.Video
{
    public class VideoSensorBoson240 : VideoSensorCommon
    {
        private int m_BootZoomLevel;
        private int m_ZoomLevel;
        private string m_ColorLut;

        #region Static

        /// <summary>
        /// Runs once before the type is first used and sets m_SupportedPtzCommands to a list
        /// holding only PTZ_GET_NODES.
        /// </summary>
        static VideoSensorBoson240()
        {
            m_SupportedPtzCommands = new List<PtzCommandType>
            {
                PtzCommandType.PTZ_GET_NODES
            };
        }

        #endregion

        #region Overridden

        /// <summary>
        /// Only stored in the field; the 0 to 100 range is declared on the attribute and not
        /// checked by the setter. Reset and UpdateSensorValues copy it into ZoomLevel.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.initialzoomlevel",
            ReadAccess = Access.ADMIN,
            WriteAccess = Access.ADMIN,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MinValue = 0,
            MaxValue = 100)]
        public virtual int BootZoomLevel
        {
            get
            {
                return m_BootZoomLevel;
            }
            set
            {
                if (m_BootZoomLevel == value)
                    return;

                m_BootZoomLevel = value;
            }
        }

        /// <summary>
        /// Like BootZoomLevel, the setter only updates m_ZoomLevel; nothing is sent to the sensor
        /// from here.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.currentzoomlevel",
            ReadAccess = Access.ADMIN,
            WriteAccess = Access.ADMIN,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            MinValue = 0,
            MaxValue = 100)]
        public override int ZoomLevel
        {
            get
            {
                return m_ZoomLevel;
            }
            set
            {
                if (m_ZoomLevel == value)
                    return;

                m_ZoomLevel = value;
            }
        }

        /// <summary>
        /// A value needs a numeric second field after ';', which the setter compares with the
        /// second field of ColorLutPossibleValues to choose the direction it sends.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.colorlut",
            ReadAccess = Access.ADMIN,
            WriteAccess = Access.ADMIN,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            PossibleValues = @"ColorLutPossibleValues",
            IsPossibleValuesDynamic = true)]
        public string ColorLut
        {
            get
            {
                return m_ColorLut;
            }
            set
            {
                if (m_ColorLut == value)
                    return;

                // A value without ';' or with a non-numeric second field throws here, before the
                // try, so the exception reaches the caller and nothing is sent.
                uint colorLutIndex = Convert.ToUInt32(ColorLutPossibleValues.Split(';')[1]);
                uint currentColorLutIndex = Convert.ToUInt32(value.Split(';')[1]);
                int direction = 0;

                // Each loop runs at most once and acts as an if: direction is 1 when the value's
                // index is greater, -1 when smaller, 0 when equal. Example: indices 2 and 5 give
                // 1, so the request ends with ".next=1".
                while (colorLutIndex < currentColorLutIndex)
                {
                    direction = 1;
                    break;
                }

                while (colorLutIndex > currentColorLutIndex)
                {
                    direction = -1;
                    break;
                }

                var sensorInfo = ParentService.VideoSensorsList[0];
                // The path attribute of SensorFields/colorlut under the first listed sensor is
                // placed between ".\ctrl\set?" and ".next=".
                string path = @".\ctrl\set?" + sensorInfo.GetChildElement(@"SensorFields/colorlut").Attribute("path").Value + ".next=";
                string colorLut = path + direction;

                try
                {
                    ParentService.SendRequestToSensor(colorLut);
                    // The field changes only after the send returns; on failure the exception is
                    // logged at debug level and the old value stays.
                    m_ColorLut = value;
                    // Five seconds later GetSensorValue replaces m_ColorLut with what the device
                    // reports.
                    TaskManager.Instance.Execute.In(TimeSpan.FromSeconds(5), () =>
                    {
                        GetSensorValue();
                    });
                }
                catch (Exception e)
                {
                    Log.Instance.WriteDebug("{0} {1} {2}", DateTime.Now.ToString(Framework.Tracing.LogConstants.LogDateFormat), this.InstanceName, e);
                }
            }
        }

        public string ColorLutPossibleValues { get; }

        public override bool UseForPtz
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Does nothing for a null configuration. The capability updates for zoom and pan run
        /// first, so the sizes written after them replace any they set; tilt gets no capability
        /// update. Each size is 70% of the resolution, truncated by the uint cast: X 640 and Y 512
        /// give 448 and 358.
        /// </summary>
        public static void UpdateDefaultConfiguration(VideoSensorConfiguration vsConfiguration)
        {
            if (vsConfiguration == null)
                return;

            vsConfiguration.VideoSensorZoom.UpdateFromVideoSensorCapabilities();
            vsConfiguration.VideoSensorPan.UpdateFromVideoSensorCapabilities();

            uint width = (uint)(vsConfiguration.VideoSensorResolution.X * 0.7);
            uint height = (uint)(vsConfiguration.VideoSensorResolution.Y * 0.7);

            vsConfiguration.VideoSensorResolution.Width = width;
            vsConfiguration.VideoSensorResolution.Height = height;

            vsConfiguration.VideoSensorPan.Width = width;
            vsConfiguration.VideoSensorPan.Height = height;

            vsConfiguration.VideoSensorTilt.Width = width;
            vsConfiguration.VideoSensorTilt.Height = height;

            vsConfiguration.VideoSensorZoom.Width = width;
            vsConfiguration.VideoSensorZoom.Height = height;
        }

        #region Querying Video Sensor Configs

        public override void GetConfigFromDestination(ref Dictionary<MediaProviderRpcSensorConfig, object> valuesList)
        {
            // Iterates over a copy so entries can be overwritten inside the loop without
            // enumerating the dictionary being changed. Keys not matched below keep their incoming
            // values.
            foreach (var item in new List<KeyValuePair<MediaProviderRpcSensorConfig, object>>(valuesList))
            {
                switch (item.Key)
                {
                    case MediaProviderRpcSensorConfig.WIDTH:
                    case MediaProviderRpcSensorConfig.HEIGHT:
                        valuesList[item.Key] = 640;
                        break;
                    case MediaProviderRpcSensorConfig.PAN_HEIGHT:
                    case MediaProviderRpcSensorConfig.TILT_HEIGHT:
                    case MediaProviderRpcSensorConfig.ZOOM_HEIGHT:
                    case MediaProviderRpcSensorConfig.PAN_WIDTH:
                    case MediaProviderRpcSensorConfig.TILT_WIDTH:
                    case MediaProviderRpcSensorConfig.ZOOM_WIDTH:
                        // All six PTZ size keys get the same number: the first column of the first
                        // CSV row under 3000 whose second column is MJPEG, times 0.7 as a double.
                        // Example: a row 1280,MJPEG gives 896.0, while a row 3840,MJPEG is
                        // skipped. With no matching row the entry is left unchanged.
                        string xPath = @"spec/streams/resolutions" + @"[@group='stream']";
                        var videoResolutions = ParentService.GetVideoSensorCapabilities(xPath);
                        using (var videoResolutionsCsvReader = new CsvReader(new StringReader(videoResolutions), false))
                        {
                            while (videoResolutionsCsvReader.Read())
                            {
                                if (Convert.ToUInt32(videoResolutionsCsvReader.CurrentRecord[0]) >= 3000)
                                    continue;

                                if (@"MJPEG" == videoResolutionsCsvReader.CurrentRecord[1])
                                {
                                    valuesList[item.Key] = Convert.ToUInt32(videoResolutionsCsvReader.CurrentRecord[0]) * 0.7d;
                                    break;
                                }
                            }
                        }
                        break;
                    case MediaProviderRpcSensorConfig.URI:
                        valuesList[item.Key] = ParentService.GetVideoSensorUri(string.Empty, GetStreamingTypes(), 0u);
                        break;
                    case MediaProviderRpcSensorConfig.PAN_X:
                    case MediaProviderRpcSensorConfig.TILT_X:
                    case MediaProviderRpcSensorConfig.ZOOM_X:
                        valuesList[item.Key] = 0u;
                        break;
                    case MediaProviderRpcSensorConfig.PAN_Y:
                    case MediaProviderRpcSensorConfig.TILT_Y:
                    case MediaProviderRpcSensorConfig.ZOOM_Y:
                        valuesList[item.Key] = 0u;
                        break;
                    case MediaProviderRpcSensorConfig.PAN_SPEED:
                    case MediaProviderRpcSensorConfig.TILT_SPEED:
                    case MediaProviderRpcSensorConfig.ZOOM_SPEED:
                        valuesList[item.Key] = 20u;
                        break;
                    case MediaProviderRpcSensorConfig.START:
                        valuesList[item.Key] = (uint)0;
                        break;
                    case MediaProviderRpcSensorConfig.END:
                        // A non-positive SourceFrameRate becomes 0; any other value is cast to
                        // uint.
                        valuesList[item.Key] = (uint)(SourceFrameRate <= 0 ? 0 : SourceFrameRate);
                        break;
                }
            }
        }

        #endregion

        #region Modifying Video Sensor Configs

        public override void SetConfigToDestination(PropertyNameList propNameList)
        {
            // Update config to device.
        }

        #endregion

        /// <summary>
        /// ColorLut goes through its setter, so a value that differs from the stored one sends a
        /// request and schedules the read-back; the part after '$' in ColorLutPossibleValues must
        /// contain ';' for that setter to parse it. The zoom is then reset to BootZoomLevel and the
        /// sensor moved to image coordinate (1.0, 1.0).
        /// </summary>
        public override void Reset()
        {
            if (ParentService.AvailableZoomModes.HasFlag(VideoSensorAvailableZoomModes.HardwarePtz) || ParentService.AvailableZoomModes.HasFlag(VideoSensorAvailableZoomModes.HardwareContinuousPtz))
            {
                ColorLut = ColorLutPossibleValues.Split('$')[1];
                ZoomLevel = BootZoomLevel;
                MoveToPosition(false, new ImageCoordinate(1.0, 1.0), 0, 0, 0);
            }
            else
            {
                ParentService.ReConnect();
            }
        }

        public override void GotoPosition(bool relative, Dictionary<VideoSensorCommand, int> Values)
        {
            if (ParentService.AvailableZoomModes.HasFlag(VideoSensorAvailableZoomModes.HardwarePtz) || ParentService.AvailableZoomModes.HasFlag(VideoSensorAvailableZoomModes.HardwareContinuousPtz))
            {
                // Values must contain PAN, TILT and ZOOM, or the lookup throws
                // KeyNotFoundException before any request is sent. Zoom is only stored in
                // ZoomLevel; just pan and tilt are sent.
                SensorValues.PanValue = Values[VideoSensorCommand.PAN];
                SensorValues.TiltValue = Values[VideoSensorCommand.TILT];
                ZoomLevel = Values[VideoSensorCommand.ZOOM];

                var sensorInfo = ParentService.VideoSensorsList[0];
                string path = @".\ctrl\set?" + sensorInfo.GetChildElement(@"SensorFields/x").Attribute("path").Value + @"=";
                string panValue = path + SensorValues.PanValue;
                path = @".\ctrl\set?" + sensorInfo.GetChildElement(@"SensorFields/y").Attribute("path").Value + @"=";
                string tiltValue = path + SensorValues.TiltValue;

                try
                {
                    // Pan is sent before tilt, so a failed pan send skips tilt; the error is
                    // logged, not rethrown, and SensorValues keeps the new numbers.
                    ParentService.SendRequestToSensor(panValue);
                    ParentService.SendRequestToSensor(tiltValue);
                }
                catch (Exception e)
                {
                    Log.Instance.WriteError(e.Message, e);
                }
            }
            else
            {
                throw new Exception("This action not supported.");
            }
        }

        /// <summary>
        /// Walks all child elements of the first sensor entry's parent and acts only on the two src
        /// values below.
        /// </summary>
        private void GetSensorValue()
        {
            var sensorInfo = ParentService.VideoSensorsList[0].Parent;

            foreach (XElement sensor in sensorInfo.Elements())
            {
                switch (sensor.Attribute("src").Value)
                {
                    case "/camera/colorlut":
                        string path = sensor.Element("current").Attribute("path").Value;
                        string value = ParentService.GetSensorValue(path);
                        // Writes the field directly, not through the setter, so no request is
                        // sent; the stored form is the device value, ';', then the index from
                        // ColorLutPossibleValues.
                        m_ColorLut = value + ";" + ColorLutPossibleValues.Split(';')[1];
                        break;
                    case "/ptz/pantiltdegrees":
                        string currentRaw = ParentService.GetSensorValue(sensor.Element("current").Attribute("path").Value);
                        // The reading is tilt first, then pan. Each is rounded by the F0 format in
                        // the current culture, so "12.6,-3.4" gives tilt 13 and pan -3.
                        string[] sensorValue = currentRaw.Split(',');
                        string panValue = sensorValue[1];
                        string tiltValue = sensorValue[0];
                        InternalSensorValues.PanValue = int.Parse(double.Parse(panValue).ToString("F0"));
                        InternalSensorValues.TiltValue = int.Parse(double.Parse(tiltValue).ToString("F0"));
                        break;
                }
            }
        }

        private void UpdateSensorValues()
        {
            // Assigning m_ColorLut to ColorLut sends nothing, since the setter returns when the
            // value equals the field; the GetSensorValue call after it refreshes color, pan and
            // tilt from the sensor.
            if (m_ColorLut != null)
            {
                ColorLut = m_ColorLut;
                GetSensorValue();
            }
            Log.Instance.WriteDebug("{0} {1} {2} {3}", DateTime.Now.ToString(Framework.Tracing.LogConstants.LogDateFormat), this.InstanceName, "Post BootZoomLevel is ", BootZoomLevel);
            // Zoom and position are restored in the same order as Reset, with debug logs around
            // the zoom assignment.
            ZoomLevel = BootZoomLevel;
            Log.Instance.WriteDebug("{0} {1} {2} {3}", DateTime.Now.ToString(Framework.Tracing.LogConstants.LogDateFormat), this.InstanceName, "Post UpdateSensorValues is ", ZoomLevel);
            MoveToPosition(false, new ImageCoordinate(1.0, 1.0), 0, 0, 0);
        }
    }
}

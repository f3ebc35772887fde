using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    public partial class VideoInputManagerService : BaseService, IVideoInputManager
    {
        #region IService Members

        /// <summary>
        /// save all VideoInput database
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="memory"></param>
        public override void ExportConfiguration(StreamWriter writer, bool memory)
        {
            // check if the configuration is loaded
            m_Configuration?.Export(writer, memory);

            // export all videoinput parameters
            foreach (var m_ViInput in m_VideoInputs)
            {
                // When memory is false only the first entry of each collection is written; with
                // memory true every entry is written.
                m_ViInput.Value.Export(writer, memory);
                if (!memory) break;
            }

            // export all videosource parameters
            foreach (var video_source in m_VideoSources)
            {
                // Same rule as above: without memory only the first video source is exported.
                video_source.Export(writer, memory);
                if (!memory)
                    break;
            }

            // export all motion detector parameters
            foreach (var m_VideoMotionRoi in m_VideoMotionRois)
            {
                m_VideoMotionRoi.Export(writer, memory);
                if (!memory) break;

            }

            // export all p2p parameters
            foreach (var m_VideoConn in m_P2PVideoConnections)
            {

                m_VideoConn.Export(writer, memory);

                if (!memory) break;
            }

            // export all video sensor parameters
            foreach (var m_VideoSensor in m_VideoSensors)
            {
                m_VideoSensor.Export(writer, memory);
                if (!memory) break;
            }

            // export all video privacy parameters
            foreach (var m_VideoPrivacy in m_VideoPrivacys)
            {
                m_VideoPrivacy.Export(writer, memory);
                if (!memory) break;
            }

            // export all video text parameters
            foreach (var m_VideoText in m_VideoTexts)
            {
                m_VideoText.Export(writer, memory);
                if (!memory) break;
            }

            // export all video ptz parameters
            foreach (var m_VideoPtz in m_VideoPtzs)
            {
                m_VideoPtz.Export(writer, memory);
                if (!memory) break;
            }

            // export all video ptz privacy parameters
            foreach (var m_VideoPtzPrivacy in m_VideoPtzPrivacies)
            {
                m_VideoPtzPrivacy.Export(writer, memory);
                if (!memory) break;
            }

            // Sensor text parameters follow the same first-entry-only rule when memory is false.
            foreach (var m_VideoSensorText in m_VideoSensorTexts)
            {
                m_VideoSensorText.Export(writer, memory);
                if (!memory) break;
            }

            // PTZ custom commands follow the same first-entry-only rule when memory is false.
            foreach (var m_VideoPtzCustomCommand in m_VideoPtzCustomCommands)
            {
                m_VideoPtzCustomCommand.Export(writer, memory);
                if (!memory) break;
            }

            // IVE marking parameters follow the same first-entry-only rule when memory is false.
            foreach (var videoIveMarkingParameters in m_VideoInputIveMarking)
            {
                videoIveMarkingParameters.Export(writer, memory);
                if (!memory) break;
            }

        }

        /// <summary>
        /// Validates the appropriate configuration.
        /// </summary>
        /// <returns>
        /// The result of the validation.
        /// </returns>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Only image quality and signal loss conditions affect this service's health state; any
        /// other type leaves the error code at NONE and changes nothing.
        /// </summary>
        public override void HealthConditionChanged(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            HealthCheckErrorCode errorCode = HealthCheckErrorCode.unknown;
            switch (type)
            {
                case HealthConditionType.ImageQuality:
                    errorCode = HealthCheckErrorCode.image_quality_invalid;
                    break;
                case HealthConditionType.VideoSignalLoss:
                    errorCode = HealthCheckErrorCode.video_signal_loss;
                    break;
            }

            if (HealthCheckErrorCode.unknown != errorCode)
            {
                // A return to Normal marks the service Up and clears only the error code for this
                // condition type, even if the other condition type is still reported.
                if (HealthCondition.Nothreat == newHealthCondition)
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
                    HealthCheckManager.GetInstance().RemoveErrorCode(Description.Identifier, errorCode);
                }
                else
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, errorCode);
                }
            }
        }

        #endregion


        /// <summary>
        /// Get the video sensor object
        /// </summary>
        /// <param name="inputName">the video input Id form.
        /// VideoInput_%d:%d
        /// </param>
        /// <returns></returns>
        public Common.ICommonVideoSensor GetAssociatedSensor(string inputName)
        {

            Common.ICommonVideoSensor sensor = null;

            // The name must contain an underscore; for "VideoInput_1:0" the key looked up is
            // "1:0". A name without an underscore throws IndexOutOfRangeException here.
            string videoInputId = inputName.Split('_')[1];

            if (m_VideoInputs.TryGetValue(videoInputId, out IVideoInput viInput))
            {
                sensor = viInput.Base.GetVideoSensor();
            }

            return sensor;
        }

        /// <summary>
        /// Gets the Videoinput's associated IveMarking
        /// </summary>
        /// <param name="inputName"></param>
        /// <returns></returns>
        public Common.ICommonVideoInputIveMarking GetIveMarking(string inputName)
        {
            if (string.IsNullOrWhiteSpace(inputName))
            {
                return null;
            }
            // The marking is looked up with an empty name, so the input's default marking is
            // returned; any missing link in the chain yields null.
            return this.GetVideoInputObjects(inputName)?.VIInstance?.Base?.GetVideoInputIveMarking(string.Empty);
        }

        /// <summary>
        /// Given a videoinput name and verifies if it is maintained by this service
        /// </summary>
        /// <param name="videoInput"><see cref="IP2PMediaConnection.GetVideoInput()"/></param>
        /// <returns>True if videoinput was found, otherwise false</returns>
        public bool IsVideoInputValid(string videoInput)
        {
            return this.IsVideoInputValid(videoInput, false);
        }

        /// <summary>
        /// Determines whether [is video input valid] [the specified video input].
        /// </summary>
        /// <param name="videoInput">The video input.</param>
        /// <param name="verifyVideoSource">if set to <c>true</c> [verify video source].</param>
        /// <returns></returns>
        public bool IsVideoInputValid(string videoInput, bool verifyVideoSource)
        {
            bool result = false;

            // Any exception from the lookup, such as a malformed name, is treated as "not valid"
            // so callers get false instead of an exception.
            try
            {
                VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
                if (verifyVideoSource)
                {
                    result = vio.VIInstance != null && vio.VSInstance != null;
                }
                else
                {
                    result = vio.VIInstance != null;
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Given a video input returns the jpeg streamId.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <returns>Id if video input has jpeg streaming enabled, 0 otherwise</returns>
        public uint GetJpegStreamId(string videoInput)
        {
            uint result = 0;

            if (this.IsVideoInputValid(videoInput))
            {
                VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
                if (vio.VIInstance != null)
                {
                    result = vio.VIInstance.JpegStreamId;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the maximum jpeg frame size based on all video inputs in this service
        /// </summary>
        /// <returns>size to allocate a block for jpeg image download.</returns>
        public uint GetJpegMaxFrameSize()
        {
            // 256000 is the floor: the result is the largest per-input jpeg frame size, but never
            // less than this value.
            uint result = 256000;

            foreach (string videoInput in this.VideoInputNameList)
            {
                if (this.IsVideoInputValid(videoInput))
                {
                    VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
                    if (vio.VIInstance != null)
                    {
                        if (vio.VIInstance.GetJpegMaxFrameSize > result)
                        {
                            result = vio.VIInstance.GetJpegMaxFrameSize;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Given a video input returns the maximum jpeg frame size.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <returns>size to allocate a block for jpeg image download.</returns>
        public uint GetJpegMaxFrameSize(string videoInput)
        {
            // Falls back to 256000 when the input is not valid; otherwise the input's own size is
            // returned even if it is smaller.
            uint result = 256000;
            if (this.IsVideoInputValid(videoInput))
            {
                VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
                if (vio.VIInstance != null)
                {
                    result = vio.VIInstance.GetJpegMaxFrameSize;
                }
            }

            return result;
        }

        /// <summary>
        /// Given a video input returns if it supports jpeg streaming or not.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <returns>True if the jpeg video source is enabled else false</returns>
        public bool IsJpegEnabled(string videoInput)
        {
            bool result = false;

            if (!this.IsVideoInputValid(videoInput))
            {
                // Unlike the other queries, an unknown input throws VideoInputException here
                // instead of returning false.
                throw new VideoInputException();
            }

            VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null && vio.VIInstance.Enabled)
            {
                foreach (IVideoSource vso in vio.VIInstance.VideoSourceList)
                {
                    if (vso.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        result = vso.Enabled;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Given a video input return if a jpeg stream suports multispart compliant.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <param name="HeaderBoundry">the header boundry string.</param>
        /// <param name="BodyBoundry">the body boundry string.</param>
        /// <returns>True if jpeg supports multipart compliant else false.</returns>
        public bool IsJpegMultipartCompliant(string videoInput, ref string HeaderBoundry, ref string BodyBoundry)
        {
            // Defaults to true, so an unknown, disabled or jpeg-less input reports compliant and
            // the boundary strings are left untouched.
            bool result = true;

            VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null && vio.VIInstance.Enabled)
            {
                foreach (IVideoSource vso in vio.VIInstance.VideoSourceList)
                {
                    if (vso.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        result = vso.MultipartCompliant;
                        if (result == false)
                        {
                            // Boundaries are only written back when the jpeg source is not
                            // multipart compliant.
                            HeaderBoundry = vso.MultipartHeaderBoundry;
                            BodyBoundry = vso.MultipartBodyBoundry;
                        }
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Given a video input request that it begins transmitting video for an streaming type 
        /// and source index.
        /// This is used for a video stream. <see cref="RequestJpegStream"/> for image streaming.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <param name="videoSourceType">VideoSourceType.</param>
        /// <param name="videoSourceIndex">The video source index to stream, for all others.</param>
        public void RequestStream(string videoInput, VideoSourceType videoSourceType, uint videoSourceIndex)
        {
            this.SetStreamState(videoInput, videoSourceType, videoSourceIndex, 1);
        }

        /// <summary>
        /// Given a video input request that it begins transmiting jpeg images.
        /// <see cref="ReleaseJpegStream"/> to stop transmit images.
        /// <see cref="RequestJpeg"/> to get a single image.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        public void RequestJpegStream(string videoInput)
        {
            this.SetStreamState(videoInput, VideoSourceType.mjpeg, 0, 1);
        }

        /// <summary>
        /// Given a video input release the stream for the videosource videotype and id.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <param name="videoSourceType">VideoSourceType.</param>
        /// <param name="videoSourceIndex">The video source index to stream, for all others.</param>
        public void ReleaseStream(string videoInput, VideoSourceType videoSourceType, uint videoSourceIndex)
        {
            this.SetStreamState(videoInput, videoSourceType, videoSourceIndex, 0);
        }

        /// <summary>
        ///  Given a video input release the stream for jpegs.
        ///  <see cref="RequestJpegStream"/> for starting a jpeg image stream.
        ///  <see cref="RequestJpeg"/> for getting a single jpeg image.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        public void ReleaseJpegStream(string videoInput)
        {
            this.SetStreamState(videoInput, VideoSourceType.mjpeg, 0, 0);
        }

        /// <summary>
        /// Given a video input and video source request an I-Frame for the 
        /// video stream specified. This instructs the encoder to do so.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <param name="videoSourceIndex">The video source to request the iframe for.</param>
        public void RequestIFrame(string videoInput, uint videoSourceIndex)
        {
            if (!this.IsVideoInputValid(videoInput))
            {
                throw new VideoInputException();
            }

            VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null)
            {
                foreach (IVideoSource vso in vio.VIInstance.VideoSourceList)
                {
                    if (vso.VideoSourceIndex == videoSourceIndex)
                    {
                        // Encoder failures are ignored so that a failed key-frame request never
                        // reaches the caller.
                        try
                        {
                            vso.RequestIFrame();
                        }
                        catch (Exception) { }
                    }
                }
            }
        }

        /// <summary>
        /// Given a video input returns a byte[] with the full jpeg image.
        /// The caller takes ownership  of the memory returned and is responsible for the
        /// deallocation. See<see cref="RequestJpegStream"/> for stream type Jpegs.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <returns>a jpeg image, null if an error occurs.</returns>
        public byte[] RequestJpeg(string videoInput)
        {
            if (!this.IsVideoInputValid(videoInput))
            {
                throw new VideoInputException();
            }

            return this.GetVideoInputObjects(videoInput)?.VIInstance?.RequestJpeg();
        }

        /// <summary>
        /// Given a video input returns and it's associated jpeg stream.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <param name="buffer">the stream to store the jpeg image.</param>
        /// <returns>Success if a jpeg image was returned, Failure otherwise.</returns>
        public IonResult RequestJpegToStream(string videoInput, Stream buffer)
        {
            // A name such as "VideoInput_1:100" splits into three tokens; a third token of 100 or
            // more selects the full-stream snapshot path.
            string[] connectionTokens = videoInput.Split(new char[] { '_', ':' }, StringSplitOptions.RemoveEmptyEntries);
            bool viewEntireStream = false;
            JpegClientSession session = null;

            try
            {
                if (connectionTokens.Length == 3)
                {
                    // A non-numeric third token throws here and is reported as Failure by the
                    // catch below.
                    if (Convert.ToInt32(connectionTokens[2]) >= 100)
                    {
                        viewEntireStream = true;
                    }
                }

                if (viewEntireStream)
                {
                    byte[] jpegFrame = this.RequestJpeg(videoInput);
                    // RequestJpeg can return null, which throws here and ends up as Failure.
                    buffer.Write(jpegFrame, 0, jpegFrame.Length);
                    return IonResult.Success;
                }
                else
                {
                    uint id = GetJpegStreamId(videoInput);
                    if (id == 0)
                    {
                        throw new IonException("E_REQUEST_INVALID_UNKNOWNCOMPONENT", 101, videoInput);
                    }
                    else if (id > 0 && this.IsJpegEnabled(videoInput))
                    {
                        // The jpeg encoder is turned on before the session starts so that a frame
                        // is available; the finally block turns it back off.
                        this.RequestStream(videoInput, VideoSourceType.mjpeg, 0);
                        session = new JpegClientSession(1, GetJpegMaxFrameSize(videoInput));

                        session.Start(id, true);

                        return session.GetFrame(buffer) > 0 ? IonResult.Success : IonResult.Failure;
                    }
                    else
                    {
                        throw new IonException("E_REQUEST_INVALID_STREAMNOTENABLED", 102, videoInput);
                    }
                }
            }
            catch (Exception e)
            {
                this.m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.CRITICAL, "RequestJpegToStream: Exception requesting jpeg {0}", e);
                return IonResult.Failure;
            }
            finally
            {
                // Cleanup runs only when a session was created, so the stream is released exactly
                // for the requests that started it, including when GetFrame throws.
                if (session != null)
                {
                    session.Stop();
                    session.Dispose();
                    this.ReleaseStream(videoInput, VideoSourceType.mjpeg, 0);
                }
            }
        }

        public void SetTriggerSnapshotSettings(string videoInput)
        {
            IServiceManager mgr = ServiceManager.GetInstance();
            if (mgr != null)
            {
                // Both snapshot exposure and gain properties must exist; if either is missing
                // nothing is applied and the sensor keeps its current settings.
                PropertyDescription exposurePropertyDesctiptor = mgr.GetPropertyDescription(videoInput + ".sensor.snapshotexposuretime");
                if (exposurePropertyDesctiptor != null)
                {
                    PropertyDescription gainPropertyDescriptor = mgr.GetPropertyDescription(videoInput + ".sensor.snapshotgainlevel");
                    if (gainPropertyDescriptor != null)
                    {
                        // Snapshot settings force manual exposure so that the configured exposure
                        // time and gain are used as given.
                        ApplySnapshotSettings(videoInput, exposurePropertyDesctiptor.Value, gainPropertyDescriptor.Value,
                            MediaProviderRpcSensorAutomaticExposureMode.MANUAL);
                    }
                }
            }
        }

        public void ResetTriggerSnapshotSettings(string videoInput)
        {
            IServiceManager mgr = ServiceManager.GetInstance();
            if (mgr != null)
            {
                // Restores the regular exposure, gain and auto exposure properties; all three must
                // exist or nothing is applied.
                PropertyDescription exposurePropertyDesctiptor = mgr.GetPropertyDescription(videoInput + ".sensor.exposuretime");
                if (exposurePropertyDesctiptor != null)
                {
                    PropertyDescription gainPropertyDescriptor = mgr.GetPropertyDescription(videoInput + ".sensor.gainlevel");
                    if (gainPropertyDescriptor != null)
                    {
                        PropertyDescription autoExposurePropertyDescriptor = mgr.GetPropertyDescription(videoInput + ".sensor.automaticexposure");
                        if (autoExposurePropertyDescriptor != null)
                        {
                            ApplySnapshotSettings(videoInput, exposurePropertyDesctiptor.Value, gainPropertyDescriptor.Value,
                                autoExposurePropertyDescriptor.Value);
                        }
                    }
                }
            }
        }

        private void ApplySnapshotSettings(string videoInput, object exposurePropertyValue, object gainPropertyValue, object autoExposurePropertyValue)
        {
            try
            {
                // Conversion errors for any of the three values are caught below and logged, and
                // the sensor is left unchanged.
                VariantList propList = new VariantList();
                propList.Insert(Convert.ToInt64(exposurePropertyValue), (uint)MediaProviderRpcSensorPropId.ION_SENSOR_EXPOSURE_TIME);
                propList.Insert(Convert.ToUInt32(gainPropertyValue), (uint)MediaProviderRpcSensorPropId.ION_SENSOR_GAIN_LEVEL);
                propList.Insert(Convert.ToUInt32(autoExposurePropertyValue), (uint) MediaProviderRpcSensorPropId.ION_SENSOR_AUTO_EXPOSURE);
                if (propList.Count > 0)
                {
                    this.GetVideoInput(videoInput)?.Base?.GetVideoSensor()?.Base?.DoConfigureSensor(propList);
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.VIDEOINPUT, TraceLevel.WARNING, "ApplySnapshotSettings: Error configuring sensor: " + ex.Message);
            }
            
            
        }

        #region Stream Helpers

        /// <summary>
        /// Sets the stream state to videoInput for videoSourceType and videoSourceIndex
        /// with the specified state.
        /// </summary>
        /// <param name="videoInput">The video input name. <see cref="IsVideoInputValid"/></param>
        /// <param name="videoSourceType">The videosource type to apply the state change</param>
        /// <param name="videoSourceIndex">The index of a video source to apply the state change</param>
        /// <param name="state">0 for stop streaming, otherwise 1.</param>
        /// <returns>always 0.</returns>
        private uint SetStreamState(string videoInput, VideoSourceType videoSourceType, uint videoSourceIndex, uint state)
        {
            uint result = 0;

            // Rules: a jpeg stream must use index 0; any other stream must use type Error together
            // with a non-zero index to select the source by index.
            if (!this.IsVideoInputValid(videoInput))
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "SetStreamState: IsVideoInputValid failed");
                throw new VideoInputException();
            }
            else if (videoSourceType == VideoSourceType.mjpeg)
            {
                if (videoSourceIndex != 0)
                {
                    m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "SetStreamState: Trying to access a jpeg stream and also setting an index");
                    throw new VideoInputException();
                }
            }
            else
            {
                if (videoSourceType != VideoSourceType.Error)
                {
                    m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "SetStreamState: Trying to access a stream by type");
                    throw new VideoInputException();
                }
                else
                {
                    if (videoSourceIndex == 0)
                    {
                        m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "SetStreamState: Trying to access a stream by with index 0");
                        throw new VideoInputException();
                    }
                }
            }

            VideoInputObjects vio = this.GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null)
            {
                List<IVideoSource> videoSources = vio.VIInstance.VideoSourceList;

                IVideoSource videoSource = null;
                if (videoSourceType == VideoSourceType.mjpeg)
                {
                    // First() throws InvalidOperationException when no matching source exists, so
                    // the null check below never sees a missing source.
                    videoSource = videoSources.Where(vs => vs.VideoSourceType == videoSourceType).First();
                }
                else
                {
                    videoSource = videoSources.Where(vs => vs.VideoSourceIndex == videoSourceIndex).First();
                }

                if (videoSource != null)
                {
                    try
                    {
                        // A false result is turned into an exception, and the catch below logs it
                        // again and rethrows as VideoInputException.
                        if (!videoSource.StreamRequest(state != 0))
                            {
                            this.m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "Encoder {1} on input {2} return error while {0} ", 1 == state ? "enabling" : "disabling", videoSourceType.ToString() + "_" + videoSourceIndex.ToString(), videoInput);
                            throw new VideoInputException();
                        }
                    }
                    catch (Exception)
                    {
                        this.m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "Error while {0} encoder {1} on input {2}", 1 == state ? "enabling" : "disabling", videoSourceType.ToString() + "_" + videoSourceIndex.ToString(), videoInput);
                        throw new VideoInputException();
                    }
                }
            }

            return result;
        }
        #endregion

        #region IProperties Members

        /// <summary>
        /// Gets the list of possible values for the specified property.
        /// </summary>
        /// <param name="objectType">The object type to look for the property.</param>
        /// <param name="propName">The name of the property to query for values.</param>
        /// <returns>A space delimited string of the possible values to the querying
        /// property.
        /// </returns>
        public string GetPossibleValues(Type objectType, string propName)
        {
            if (objectType.Equals(typeof(VideoInput)))
            {
                IVideoInput viObject = null;
                // Only the first registered input is read, as an instance to reflect the property
                // on; with no inputs an empty string is returned.
                if (m_VideoInputs.Count > 0)
                {
                    lock (m_LockService)
                    {
                        foreach (var viInput in m_VideoInputs.Values)
                        {
                            viObject = viInput;
                            break;
                        }
                    }
                }

                if (viObject != null)
                {
                    return new PropertyDescription(viObject.GetType().GetProperty(propName),
                        null, viObject, true).PossibleValues;
                }
            }

            return String.Empty;
        }

        #endregion

        public IVideoInput GetVideoInput(string name)
        {
            return GetVideoInputObjects(name).VIInstance;
        }

        public IEncoderProfile GetEncoderProfile(string name)
        {
            // Profile keys carry a ":0" suffix; "VideoInput_1" becomes "VideoInput_1:0" before the
            // lookup.
            if (!name.EndsWith(":0"))
            {
                name = name + ":0";
            }

            if (m_EncoderProfiles.ContainsKey(name))
            {
                return m_EncoderProfiles[name];
            }
            return null;
        }

        /// <summary>
        /// Register a video input on the service.
        /// </summary>
        /// <param name="videoInput"></param>
        public void RegisterVideoInput(IVideoInput videoInput)
        {
            // A duplicate Id is not added again, but the registration events below are still fired
            // every time.
            if (!m_VideoInputsUID.ContainsKey(videoInput.Id))
            {
                m_VideoInputsUID.Add(videoInput.Id, videoInput);
                m_VideoInputs.Add(videoInput.VideoInputId, videoInput);
                m_VideoSources.AddRange(videoInput.Base.VideoSourceList);
            }

            // register an event to the framework
            var args = new EventManagerArgs(videoInput.ToString());
            args.Args.Add("videoinput", videoInput);
            EventManager.GetInstance().Fire(this, "VideoInput/RegisterVideoSource", args);

            args = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
        }

        /// <summary>
        /// Remove video input from this service
        /// </summary>
        /// <param name="videoInput">Video input object</param>
        /// <param name="deleted">Flag if it is required to call to delete in DB</param>
        public void UnregisterVideoInput(IVideoInput videoInput, bool deleted)
        {
            //stop motion detection and remove it
            RemoveVideo(videoInput.BoardId, deleted);

            // register an event to the framework
            var args = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", args);
        }

        public IPtz GetPtz(int id)
        {
            if (m_PtzCollection.ContainsKey(id))
            {
                return m_PtzCollection[id];
            }
            return null;
        }

        public bool ResetSensor(string Input)
        {
            bool ret = IsVideoInputValid(Input);
            if (ret)
            {
                VideoInputObjects vio = GetVideoInputObjects(Input);
                if (vio.VIInstance != null)
                {
                    IVideoSensor SensorInstance = vio.VIInstance.Base.GetVideoSensor();
                    if (SensorInstance != null)
                    {
                        SensorInstance.Reset();
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }

        public void SetFtpJpegMode(string Input, bool Enable)
        {
            VideoInputObjects vio = GetVideoInputObjects(Input);
            if (vio.VIInstance != null)
            {
                foreach (IVideoSource vso in vio.VIInstance.VideoSourceList)
                {
                    if (vso.VideoSourceType == VideoSourceType.mjpeg)
                    {
                        vso.FtpJpegMode = Enable;
                    }
                }
            }
            else
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "SetFtpJpegMode: GetVideoInputObjects {0} return null", Input);
            }
        }

        public void TriggerAutoFocus(string videoInput)
        {
            VideoInputObjects vio = GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null)
            {
                IVideoSensor tmpObj = vio.VIInstance.Base.GetVideoSensor();
                tmpObj?.TriggerFocus();
            }
            else
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "TriggerAutoFocus: GetVideoInputObjects {0} return null", videoInput);
            }
        }

        public void TriggerWhiteBalance(string videoInput)
        {
            VideoInputObjects vio = GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null)
            {
                IVideoSensor tmpObj = vio.VIInstance.Base.GetVideoSensor();
                tmpObj?.TriggerWhiteBalance();
            }
            else
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "TriggerWhiteBalance: GetVideoInputObjects {0} return null", videoInput);
            }
        }

        public void TriggerImageCalibration(string videoInput, uint keepShutterOpen)
        {
            VideoInputObjects vio = GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null)
            {
                IVideoSensor tmpObj = vio.VIInstance.Base.GetVideoSensor();
                tmpObj?.TriggerImageCalibration(keepShutterOpen);
            }
            else
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "TriggerImageCalibration: GetVideoInputObjects {0} return null", videoInput);
            }
        }

        public void DeleteCalibration(string videoInput)
        {
            VideoInputObjects vio = GetVideoInputObjects(videoInput);
            if (vio.VIInstance != null)
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "DeleteCalibration: Deleting file");
                File.Delete(Path.Combine(EnvironmentInfo.GetIonDataDirectory().FullName, "database/FPNConf.bin"));
            }
            else
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "DeleteCalibration: GetVideoInputObjects {0} return null", videoInput);
            }
        }

        #region IEventSubscribers Members


        /// <summary>
        /// Only the TD3500 board type applies the HDMI special mode; other board types ignore this
        /// event.
        /// </summary>
        [EventSubscriber("System/CpuDetected")]
        public void CpuDetected(object sender, string topicName, EventArgs e)
        {
            try
            {
                if (this.m_BoardType == BoardInfoBoardType.TD3500)
                {
                    var eventArgs = (EventManagerArgs)e;
                    var boardId = (BoardInfoBoard)eventArgs[EventArgsNames.BoardId];
                    var cpuId = (BoardInfoCpu)eventArgs[EventArgsNames.CpuId];
                    m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "Cpu {0}.{1} detected.", boardId, cpuId);
                    LibWrap.VideoInputManagerSetHdmiSpecialMode(boardId, cpuId, this.HdmiSpecialMode ? 1 : 0);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, ex);
                // Rethrowing with "throw ex" resets the stack trace; the full exception was
                // already logged on the line above.
                throw ex;
            }
        }

        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            ProfilerHelper.Start("OnCpuStart", "VideoInputManagerService");
            try
            {
                var myArgs = (EventManagerArgs)e;

                m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "Board {0} started.", myArgs[EventArgsNames.BoardId]);

                var isNew = Convert.ToBoolean(myArgs[EventArgsNames.IsNew]);
                // Board ids of 100 or more are skipped and get no video setup.
                if (Convert.ToInt32(myArgs[EventArgsNames.BoardId]) >= 100)
                {
                    return;
                }

                // Setup and removal share m_AddRemLockObj, so board start and board stop never
                // change the inputs at the same time.
                lock (m_AddRemLockObj)
                {
                    SetupVideo(myArgs[EventArgsNames.BoardId], isNew);
                }

                // InstancesUpdated is only fired for new boards; a restarted board keeps its
                // instance list.
                if (isNew)
                {
                    myArgs = new EventManagerArgs(GetType().Name);
                    EventManager.GetInstance().Fire(this, "System/InstancesUpdated", myArgs);
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.VIDEOINPUT, ex);
                throw ex;
            }
            // Not reached when an exception is thrown, so the profiler entry stays open on
            // failure.
            ProfilerHelper.Stop("OnCpuStart", "VideoInputManagerService");
        }

        [EventSubscriber("System/BoardStopped")]
        public void OnCpuStop(object sender, string topicName, EventArgs e)
        {
            var myArgs = (EventManagerArgs)e;

            m_Logger.Log(TraceModule.VIDEOINPUT, TraceLevel.ERROR, "Board {0} stopped.", myArgs[EventArgsNames.BoardId]);

            Int32 boardId = Convert.ToInt32(myArgs[EventArgsNames.BoardId]);

            lock (m_AddRemLockObj)
            {
                //stop motion detection and remove it
                foreach (KeyValuePair<string, IVideoInput> kvp in m_VideoInputs)
                {
                    IVideoInput vi = kvp.Value;
                    // RemoveVideo is called once for each input on the stopped board, always with
                    // deleted set to false so database records are kept.
                    if (vi.BoardId == boardId)
                    {
                        RemoveVideo(vi.BoardId, false);
                    }
                }
            }

            // Fired on every stop, even when no input belonged to the board.
            myArgs = new EventManagerArgs(GetType().Name);
            EventManager.GetInstance().Fire(this, "System/InstancesUpdated", myArgs);
        }

        #endregion
    }
}

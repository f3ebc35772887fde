/*
 * Checks a batch of requested video input property changes before they are applied, marking
 * rejected properties invalid and often rewriting their value to the current one.
 * PreValidateProperties works through the batch one device entry at a time. On Theh boards it
 * first caps enabled camera inputs at two. For each entry it then rejects sensor changes sent
 * alongside an HdSensor change, and keeps video source resolutions within what the input and
 * source 1 allow. It also forces a single NTSC/PAL standard (and on Thei a single HD sensor)
 * across internal inputs, then hands each object to its input's own ValidateProperties. The first
 * accepted standard and sensor, and the service's VideoStandard, carry over from one device entry
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;

namespace Ion.Services.Media.Video {
    #region VideoInput Service Class
    public partial class VideoInputManagerService : BaseService, IVideoInputManager {
        #region PreValidateProperties when MultipleSet
        /// <summary>
        /// Returns true when an accepted NTSC/PAL request changed the standard of at least one
        /// other internal input; Thea boards skip every check and always get true.
        /// </summary>
        private bool PreValidateProperties(SortedPropList properties) {
            if (m_BoardType == BoardInfoBoardType.Thea)
                return true;
            // These hold the first accepted standard and HD sensor for the whole batch, so a later
            // device entry asking for a different one is rejected and rewritten to the first.
            string currentVideoStandard = null;
            bool propagateVideoStandard = false;
            string currentHdSensor = null;
            bool propagateHdSensor = false;
            int countToCheck = 0;

            // Validate the camera's input aren't more than 2 now
            if (m_BoardType == BoardInfoBoardType.Theh)
            {
                int candidateCnt = 0;
                int enabledCnt = 0;
                int disabledCnt = 0;

                // candidateCnt counts inputs enabled right now; the batch's Enabled requests are
                // then tallied as enabling or disabling, regardless of each input's current state.
                candidateCnt = m_VideoInputs.Values.Where(x => x.Enabled).Count();
                foreach (var instId in properties.Keys)
                {
                    var theEnabled = properties[instId].Values.Cast<VideoInputObjects>().Where(x => x.IsVideoInput).Select(x => x.GetPropDesc("Enabled")).Where(x => x != null);
                    foreach (var mediaObject in theEnabled.ToList())
                    {
                        if (!Convert.ToBoolean(mediaObject.Value))
                            ++disabledCnt;
                        else
                            ++enabledCnt;
                    }
                }
                // Free slots as shown in the log: with 1 input enabled and one disable request, 2
                // - 1 + 1 = 2.
                countToCheck = 2 - candidateCnt + disabledCnt;
                // Projected total after the batch: 2 enabled now plus 1 enable request gives 3 >
                // 2, so every Enabled request in the batch, disabling ones included, is marked
                // invalid rather than just the surplus.
                if (candidateCnt + enabledCnt - disabledCnt > 2)
                {
                    m_Logger.Log(TraceModule.DETAILED, TraceLevel.ERROR, "PreValidateProperties Available camera inputs = {0}.Max allowed={1}. Discard the 'Enabled' request(s).", countToCheck, 2);
                    countToCheck = 0;
                    foreach (var instId in properties.Keys)
                    {
                        var theEnabled = properties[instId].Values.Cast<VideoInputObjects>().Where(x => x.IsVideoInput).Select(x => x.GetPropDesc("Enabled")).Where(x => x != null);
                        foreach (var mediaObject in theEnabled.ToList())
                        {
                            mediaObject.Status = Ion.Framework.AttributeStatus.invalid;
                        }
                    }
                }
            }

            foreach (var instId in properties.Keys)
            {
                Dictionary<string, MediaObjects> data = properties[instId];
                // The device id is the text before the first '.' of the entry's first key, so keys
                // in one entry are expected to share that prefix. The trailing '.' is kept for
                // building source keys and stripped for the m_VideoInputs lookup. An entry with no
                // keys makes the [0] index throw.
                string deviceId = new List<string>(data.Keys)[0].Split(".".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0] + ".";
                IVideoInput videoInput = m_VideoInputs[deviceId.Substring(0, deviceId.Length - 1)];
                IVideoSensor videoInputSensor = videoInput.Base.GetVideoSensor();
                IVideoSource[] videoInputSource = new IVideoSource[4];
                MediaObjects[] attrCollection = new MediaObjects[4];
                Ion.Framework.Service.PropertyDescription[] attrCollectionResolution = new Ion.Framework.Service.PropertyDescription[4];

                if(videoInputSensor != null)
                {
                    string sensor = videoInput.ComponentName;
                    // The state key is the component name after its first '_', or the whole name
                    // when there is none, since IndexOf returns -1. The sensor's own key is built
                    // the same way below.
                    string statekey = sensor.Substring(sensor.IndexOf('_') + 1);
                    MediaObjects mediaObject;
                    var first = data.TryGetValue(statekey, out mediaObject);
                    if (first && mediaObject is VideoInputObjects) {
                        var hdSensor = ((VideoInputObjects)mediaObject).GetPropDesc("HdSensor");
                        // When the batch changes this input's HdSensor, every property requested
                        // in the same batch for the sensor's own entry is marked invalid, with its
                        // value left as sent.
                        if (hdSensor != null) {
                            try {
                                var resSensor = videoInputSensor.ComponentName;
                                var resKey = resSensor.Substring(resSensor.IndexOf('_') + 1);
                                MediaObjects resolutionMediaObject;
                                bool res = data.TryGetValue(resKey, out resolutionMediaObject);
                                if (res)
                                {
                                    // Mark all the sensor's properties as MultiSetError
                                    var propertyEnumerator = resolutionMediaObject.GetPropertyDescEnumerator();
                                    while (propertyEnumerator.MoveNext())
                                    {
                                        propertyEnumerator.Current.Status = Ion.Framework.AttributeStatus.invalid;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures here are logged and not rethrown, so the remaining
                                // checks for the entry still run.
                                m_Logger.Log(TraceModule.DETAILED, TraceLevel.ERROR, "PreValidateProperties sensor exception: {0}", ex.ToString());
                            }
                        }
                    }
                }

                // VideoSourceIndex is 1-based; only indexes 1 to 4 fill slots 0 to 3, and a later
                // source with the same index overwrites an earlier one.
                foreach (var videoSource in videoInput.VideoSourceList) {
                    uint key = videoSource.VideoSourceIndex - 1;
                    if ((key >= 0) && (key < 4))
                        videoInputSource[key] = videoSource;
                }

                for (int i = 0; i < 4; i++) {
                    if (videoInputSource[i] != null) {
                        // A source's request entry is keyed as the device id plus the source's
                        // SubComponentName; only sources with a Resolution request in the batch
                        // get a slot in attrCollectionResolution.
                        if (data.TryGetValue(deviceId + videoInputSource[i].SubComponentName, out attrCollection[i]))
                            attrCollectionResolution[i] = attrCollection[i].GetPropDesc("Resolution");
                    }
                }

                // All resolution checks below run only when the batch sets source 1's resolution;
                // requests for other sources alone go straight to the standard and sensor checks.
                if (attrCollectionResolution[0] != null) {
                    // check and change the other resolutions accordingly
                    if (m_BoardFamily == BoardInfoBoardFamily.Black) {
                        if (attrCollectionResolution[1] != null) {
                            if (VideoHelper.IsResolutionBigger(VideoStandard, Convert.ToString(attrCollectionResolution[1].Value), Convert.ToString(attrCollectionResolution[0].Value))) {
                                attrCollectionResolution[1].Status = Ion.Framework.AttributeStatus.invalid;
                                attrCollectionResolution[1].Value = videoInputSource[1].Resolution;
                            }
                        }

                        if (attrCollectionResolution[2] != null) {
                            if (VideoHelper.IsResolutionBigger(VideoStandard, Convert.ToString(attrCollectionResolution[2].Value), Convert.ToString(attrCollectionResolution[0].Value))) {
                                attrCollectionResolution[2].Status = Ion.Framework.AttributeStatus.invalid;
                                attrCollectionResolution[2].Value = videoInputSource[2].Resolution;
                            }
                        }
                    }


                    // If the capture resolution is in the same or less, then downgrade any upperstream videosource resolutions
                    foreach (var videoSource in videoInput.VideoSourceList) {                        
                        // The capture resolution depends only on the input, so every pass gets the
                        // same value: it comes from whether InputSelect is HD (case-insensitive)
                        // and from DigitalInputFormat.
                        var captureResolution = VideoHelper.GetCaptureResolution(string.Compare(videoInput.InputSelect, "HD", true) == 0, videoInput.DigitalInputFormat);
                        // This changes the live source objects, not the request. A current
                        // resolution above capture is lowered to the capture resolution, or to the
                        // first comma-separated ResolutionList entry when capture is not listed.
                        if (VideoHelper.IsResolutionBigger(videoInput.Standard, videoSource.Resolution, captureResolution)) {
                            if (AttributeValidation.CheckStringPossibleValue(captureResolution, videoSource.ResolutionList)) {
                                videoSource.Resolution = Convert.ToString(captureResolution);
                            }
                            else {
                                // Fall back to the first entry of the videoSource.ResolutionList
                                videoSource.Resolution = videoSource.ResolutionList.Split(new char[] { ',' })[0];
                            }
                        }
                    }

                    foreach (var videoSource in videoInput.VideoSourceList) {
                        var key = videoSource.VideoSourceIndex - 1;
                        // Requests already rejected by the Black check are skipped, so their
                        // reverted value is not checked again.
                        if ((key >= 0) && (key < 4) && (videoInputSource[key] != null) && (attrCollectionResolution[key] != null) && (attrCollectionResolution[key].Status != Ion.Framework.AttributeStatus.invalid))
                        {
                            // Test to make sure videoSource.ResolutionList contains configured resolution (e.g. a "*.*.VideoSource_3.Resolution" instance)
                            string tempStr = Convert.ToString(attrCollectionResolution[key].Value);

                            // A value given as a digital input format is first mapped to a
                            // resolution; an empty mapping keeps the value as sent.
                            string convertedResolution = VideoHelper.GetResolutionFromDigitalInputFormat(tempStr);
                            if (!string.IsNullOrEmpty(convertedResolution))
                            {
                                tempStr = convertedResolution;
                            }

                            // Values ending in a letter are upper-cased before the list lookup;
                            // values ending in a digit are compared as sent.
                            if (!char.IsDigit(tempStr[tempStr.Length - 1]))
                                tempStr = tempStr.ToUpper();
                            try {
                                // A value missing from ResolutionList, or a check that throws,
                                // rejects the request and resets it to the source's current
                                // resolution.
                                if (!AttributeValidation.CheckStringPossibleValue(tempStr, videoSource.ResolutionList)) {
                                    attrCollectionResolution[key].Status = Ion.Framework.AttributeStatus.invalid;
                                    attrCollectionResolution[key].Value = videoInputSource[key].Resolution;
                                }
                            }
                            catch {
                                attrCollectionResolution[key].Status = Ion.Framework.AttributeStatus.invalid;
                                attrCollectionResolution[key].Value = videoInputSource[key].Resolution;
                            }
                        }
                    }
                }

                // Every object in the entry is cast to VideoInputObjects. Only those flagged
                // IsVideoInput get the standard and sensor checks, but all of them are validated
                // at the end.
                foreach (VideoInputObjects mediaObject in data.Values.Cast<VideoInputObjects>()) {
                    if (mediaObject.IsVideoInput) {
                        var videoStandardPd = mediaObject.GetPropDesc("Standard");
                        // With format auto-detect on, any Standard request is rejected outright
                        // and its value left as sent.
                        if (mediaObject.VIInstance.FormatAutoDetect && videoStandardPd != null) {
                            videoStandardPd.Status = Ion.Framework.AttributeStatus.invalid;
                            videoStandardPd = null;
                        }
                        if (videoStandardPd != null) {
                            string requestedStandard = Convert.ToString(videoStandardPd.Value).ToUpper();
                            // Only NTSC and PAL are arbitrated here; any other value is left for
                            // the input's own ValidateProperties.
                            if (string.Compare(requestedStandard, "NTSC", true) == 0 || string.Compare(requestedStandard, "PAL", true) == 0) {
                                // The first NTSC/PAL request in the batch wins. It becomes the
                                // service's VideoStandard, which later device entries use for
                                // resolution comparisons, and it is written to every other
                                // internal input. The return flag is raised if any of those inputs
                                // had a different standard.
                                if (currentVideoStandard == null) {
                                    currentVideoStandard = requestedStandard;
                                    VideoStandard = currentVideoStandard;
                                    foreach (var key in m_VideoInputs.Values) {
                                        if (key.IsInternal && (key.Id != mediaObject.VIInstance.Id)) {
                                            if ((string.Compare(currentVideoStandard, key.Standard, true) != 0) && !propagateVideoStandard)
                                                propagateVideoStandard = true;
                                            key.Standard = currentVideoStandard;
                                        }
                                    }
                                }
                                else {
                                    // A later request for the other standard is rejected and
                                    // rewritten to the winner; the exact comparison works because
                                    // both sides were upper-cased.
                                    if (currentVideoStandard != requestedStandard) {
                                        videoStandardPd.Status = Ion.Framework.AttributeStatus.invalid;
                                        videoStandardPd.Value = currentVideoStandard;
                                    }
                                }
                            }
                        }
                    }

                    // Thei boards get the same first-wins rule for HdSensor across internal
                    // inputs, limited to the three listed sensor names; a changed sensor does not
                    // affect the return value.
                    if (m_BoardType == BoardInfoBoardType.Thei && mediaObject.IsVideoInput) {
                        var videoHdSensorPd = mediaObject.GetPropDesc("HdSensor");
                        if (videoHdSensorPd != null) {
                            string requestedHdSensor = Convert.ToString(videoHdSensorPd.Value).ToUpper();
                            if (string.Compare(requestedHdSensor, "OV12A10", true) == 0 ||
                                string.Compare(requestedHdSensor, "IMX415", true) == 0 ||
                                string.Compare(requestedHdSensor, "OV12A10_DUAL", true) == 0) {
                                if (currentHdSensor == null) {
                                    currentHdSensor = requestedHdSensor;
                                    foreach (var key in m_VideoInputs.Values) {
                                        if (key.IsInternal && (key.Id != mediaObject.VIInstance.Id)) {
                                            if ((string.Compare(requestedHdSensor, key.HdSensor, true) != 0) && !propagateHdSensor)
                                                propagateHdSensor = true;
                                            key.HdSensor = currentHdSensor;
                                        }
                                    }
                                }
                                else {
                                    if (currentHdSensor != requestedHdSensor) {
                                        videoHdSensorPd.Status = Ion.Framework.AttributeStatus.invalid;
                                        videoHdSensorPd.Value = currentHdSensor;
                                    }
                                }
                            }
                        }
                    }

                    // Runs after the checks above, so the input's own validation receives the
                    // already rewritten values and statuses.
                    mediaObject.VIInstance.ValidateProperties(mediaObject);
                }
            }

            // Only standard changes on other internal inputs set this flag.
            return propagateVideoStandard;
        }
        #endregion 

        #region API Helper

        /// <summary>
        /// Gets the video input.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        internal IVideoInput GetVideoInput(int id) {
            // Direct indexer lookup by id into m_VideoInputsUID.
            return m_VideoInputsUID[id];
        }
        #endregion
    }
    #endregion
}

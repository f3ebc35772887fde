/*
 * Manager contract for all video inputs, mostly addressed by input name. It covers lookup and
 * registration, JPEG access and stream requests, sensor and camera triggers, calibration and P2P
 * connection updates per board.
 */
using System;
using System.Collections.Generic;
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IVideoInputManager : IBaseVideoInputManager
    {
        int Count
        {
            get;
        }

        String VideoStandard
        {
            get;
        }

        List<String> VideoInputNameList
        {
            get;
        }

        /// <summary>
        /// Get all the video inputs of this service.
        /// </summary>
        List<IVideoInput> VideoInputList
        {
            get;
        }

        Boolean IsVideoInputValid(String videoInput);
        /// <summary>
        /// The JPEG stream id is looked up per input. GetJpegMaxFrameSize has one overload with no
        /// input name and one that takes an input name.
        /// </summary>
        UInt32 GetJpegStreamId(String videoInput);
        UInt32 GetJpegMaxFrameSize();
        UInt32 GetJpegMaxFrameSize(String videoInput);
        String GetPossibleValues(Type objectType, String propName);
        IVideoInput GetVideoInput(String name);
        IEncoderProfile GetEncoderProfile(String name);

        Boolean IsJpegEnabled(String videoInput);
        /// <summary>
        /// The two boundary strings are ref parameters, so the call can both read and fill them.
        /// </summary>
        Boolean IsJpegMultipartCompliant(String videoInput, ref String HeaderBoundry, ref String BodyBoundry);
        /// <summary>
        /// RequestStream and ReleaseStream take the same three arguments, identifying a stream by
        /// input name, source type and source index.
        /// </summary>
        void RequestStream(String videoInput, VideoSourceType videoSourceType, UInt32 videoSourceIndex);
        void ReleaseStream(String videoInput, VideoSourceType videoSourceType, UInt32 videoSourceIndex);
        void RequestIFrame(String videoInput, UInt32 videoSourceIndex);
        /// <summary>
        /// There are two JPEG paths: one returns the bytes, and the other writes into the caller's
        /// stream and returns an IonResult.
        /// </summary>
        byte[] RequestJpeg(String videoInput);
        IonResult RequestJpegToStream(String videoInput, System.IO.Stream buffer);

        void RegisterVideoInput(IVideoInput videoInput);
        /// <summary>
        /// UnregisterVideoInput takes a Deleted flag that has no counterpart in RegisterVideoInput.
        /// </summary>
        void UnregisterVideoInput(IVideoInput videoInput, Boolean Deleted);
        bool ResetSensor(String Input);
        void SetFtpJpegMode(String Input, Boolean Enable);
        void TriggerAutoFocus(String videoInput);
        void TriggerWhiteBalance(String videoInput);
        void TriggerImageCalibration(string videoInput, UInt32 keepShutterOpen);
        void DeleteCalibration(string videoInput);

        /// <summary>
        /// Takes a board and a P2PUpdateReason rather than an input name.
        /// </summary>
        void UpdateP2PConnections(BoardInfoBoard boardId, P2PUpdateReason reason);
        /// <summary>
        /// Trigger snapshot settings have a set method and a reset method, both keyed by input
        /// name.
        /// </summary>
        void SetTriggerSnapshotSettings(string videoInput);
        void ResetTriggerSnapshotSettings(String videoInput);
    }
}

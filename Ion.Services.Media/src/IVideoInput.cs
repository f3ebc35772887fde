/*
 * Describes a video input in full: image adjustments, format and sensor selections, JPEG stream
 * details, statistics, PTZ position, zoom and north, lock state and configuration transfer. It
 * also takes on the temporary-text, database, data-object and API-component contracts. The lists
 * of attached sources, sensors, ROIs, connections, texts and PTZ objects are reached through Base.
 */
using System;
using System.Collections.Generic;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Media.Common;

namespace Ion.Services.Media
{
    public interface IVideoInput : ITemporaryText, IDatabase, IDataObject, IApiComponent
    {
        /// <summary>
        /// Base returns an IVideoInputBase, which holds lists of sources, sensors, motion ROIs, P2P
        /// connections, texts, privacy and PTZ objects.
        /// </summary>
        IVideoInputBase Base
        {
            get;
        }

        int BoardInput
        {
            get;
        }

        int Brightness
        {
            get;
            set;
        }

        int Contrast
        {
            get;
            set;
        }

        String Deinterlacing
        {
            get;
            set;
        }

        int Hue
        {
            get;
            set;
        }

        int Saturation
        {
            get;
            set;
        }

        double SourceFrameRate
        {
            get;
        }

        UInt32 JpegStreamId
        {
            get;
        }

        /// <summary>
        /// Despite its Get prefix, this is a read-only property. IVideoInputManager offers
        /// GetJpegMaxFrameSize as methods.
        /// </summary>
        UInt32 GetJpegMaxFrameSize
        {
            get;
        }

        String MediaAssociation
        {
            get;
            set;
        }

        /// <summary>
        /// InputSelect is writable, while CreationInputSelect is read-only.
        /// </summary>
        String InputSelect
        {
            get;
            set;
        }

        String DigitalInputFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only companion to the writable DigitalInputFormat, in the same way that
        /// HdSensorValues pairs with HdSensor.
        /// </summary>
        String DigitalInputFormatValues
        {
            get;
        }

        String DigitalInputAspectRatio
        {
            get;
        }

        String HdSensor
        {
            get;
            set;
        }

        String HdSensorValues
        {
            get;
        }

        String SecondEncoderSelect
        {
            get;
            set;
        }

        BoardInfoBoardCpuInfo RemoteCpu
        {
            get;
        }

        String Standard
        {
            get;
            set;
        }

        String VideoInputId
        {
            get;
        }

        List<IVideoSource> VideoSourceList
        {
            get;
        }

        String MotionEncoder
        {
            get;
            set;
        }

        bool UseOnlyOneInput
        {
            get;
        }

        Boolean UseSensorMotionDetection
        {
            get;
        }

        String CreationInputSelect
        {
            get;
        }

        Boolean PositionRequired
        {
            get;
        }

        Boolean RennedorReducedMode
        {
            get;
        }

        bool FormatAutoDetect
        {
            get;
        }

        uint CaptureCount
        {
            get;
        }

        Boolean Force25Fps
        {
            get;
        }

        string EncoderMirror
        {
            get;
        }

        bool DewarpingEnabled
        {
            get;
        }

        int DistortionRatio
        {
            get;
        }

        /// <summary>
        /// GetConfigFromDestination and SetConfigToDestination mirror each other over a
        /// property-name list.
        /// </summary>
        void GetConfigFromDestination(PropertyNameList propNameList);
        /// <summary>
        /// Both statistics calls take the caller's list by ref together with a path prefix string,
        /// so an implementation can add to or replace that list.
        /// </summary>
        void GetInputAdvanceStatistics(ref List<StatisticElement> seList, string pathBase);
        void GetInputStatistics(ref List<StatisticElement> seList, string pathBase);
        void SetConfigToDestination(PropertyNameList propNameList);
        void ValidateProperties(IVideoInputObjects videoInputObjects);
        /// <summary>
        /// Validate video sources.
        /// </summary>
        /// <returns>True if update is need in all output connection else false</returns>
        Boolean ValidateSource();

        /// <summary>
        /// Pan and tilt are written and read together, and zoom on its own. The getters use out
        /// parameters.
        /// </summary>
        void SetPtzPosition(int Pan, int Tilt);
        void GetPtzPosition(out int Pan, out int Tilt);

        void SetPtzZoom(int Zoom);
        void GetPtzZoom(out int Zoom);

        /// <summary>
        /// The north setting is written as a pan value and returned directly by GetPtzNorth.
        /// </summary>
        void SetPtzNorth(int Pan);
        int GetPtzNorth();

        bool HighSpeedPositionQuery();
        /// <summary>
        /// Lock state appears twice: as an InputLockState value through these two methods, and as a
        /// string through the InputLockState property.
        /// </summary>
        InputLockState GetCurrentLockState();
        void UpdateLockState(InputLockState NewLockState);
        String InputLockState{get;}

        String GetDeviceSerial();
        String ToString();

        /// <summary>
        /// Refreshes input alive status. 
        /// </summary>
        void RefreshAlive();

        /// <summary>
        /// Refreshes the frame rate retrieved from the video sources and
        /// then sets the frame rate to the video inputs.
        /// </summary>
        void RefreshVideoSourceFramerate();

        /// <summary>
        /// Returns JPEG bytes, matching IVideoInputManager.RequestJpeg, which takes an input name.
        /// </summary>
        byte[] RequestJpeg();

        /// <summary>
        /// Handler-style signature taking a sender, a topic name and EventArgs.
        /// </summary>
        void OnResetConfiguration(object sender, string topicName, EventArgs e);
    }
}

/*
 * Holds the collections attached to one video input: sensors, sources, motion ROIs, P2P input
 * connections, texts, privacy and PTZ objects, PTZ custom commands and IVE markings. It offers add
 * or set methods and lookups by instance name or index, plus export, refresh and persist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IVideoInputBase
    {
        /// <summary>
        /// A sensor list is exposed, yet GetVideoSensor and SetVideoSensor work with a single
        /// sensor and take no name.
        /// </summary>
        List<IVideoSensor> VideoSensorList
        {
            get;
        }

        List<IVideoSource> VideoSourceList
        {
            get;
        }

        List<IVideoMotionRoi> VideoMotionRoiList
        {
            get;
        }

        /// <summary>
        /// P2P input connections are added and looked up by instance name, and this contract has no
        /// remove method.
        /// </summary>
        List<IP2PMediaInputConnection> P2PConnectionList
        {
            get;
        }

        List<IVideoText> VideoTextList
        {
            get;
        }

        List<IVideoSensorText> VideoSensorTextList
        {
            get;
        }

        /// <summary>
        /// Video privacy when PTZ function is not available.
        /// </summary>
        List<IVideoPrivacy> VideoPrivacyList
        {
            get;
        }
        
        /// <summary>
        /// List of the PTZ commands. 
        /// </summary>
        List<IVideoPtz> VideoPtzList
        {
            get;
        }

        /// <summary>
        /// Video privacy each to be linked to a separate VideoPtz object.
        /// (i.e. replace the VideoPrivacyList)
        /// </summary>
        List<IVideoPtzPrivacy> VideoPtzPrivacyList
        {
            get;
        }

        List<IVideoPtzCustomCommand> VideoPtzCustomCommandList
        {
            get;
        }

        List<IVideoInputIveMarking> VideoInputIveMarkingList
        {
            get;
        }

        void AddVideoSource(IVideoSource videoSource);
        /// <summary>
        /// Sources can be looked up by numeric index or by instance name.
        /// </summary>
        IVideoSource GetVideoSource(UInt32 videoSourceIndex);
        IVideoSource GetVideoSource(String instanceName);

        IVideoSensor GetVideoSensor();
        void SetVideoSensor(IVideoSensor sensor);

        void AddVideoMotionRoi(IVideoMotionRoi videoMotionRoi);
        IVideoMotionRoi GetVideoMotionRoi(String instanceName);
        int GetVideoMotionRoiCount();

        void AddP2PConnection(IP2PMediaInputConnection conn);
        IP2PMediaInputConnection GetP2PConnection(String instanceName);

        /// <summary>
        /// Texts, sensor texts, privacy, PTZ and IVE marking objects use a Set method paired with a
        /// Get by instance name.
        /// </summary>
        void SetVideoText(IVideoText text);
        IVideoText GetVideoText(String instanceName);

        void SetVideoSensorText(IVideoSensorText text);
        IVideoSensorText GetVideoSensorText(String instanceName);

        void SetVideoPrivacy(IVideoPrivacy privacy);
        IVideoPrivacy GetVideoPrivacy(String instanceName);
        void SetVideoPtz(IVideoPtz ptz);
        IVideoPtz GetVideoPtz(String instanceName);
        /// <summary>
        /// This is the only clear method here. Together with AddVideoPtzPrivacy, it lets a caller
        /// rebuild the PTZ privacy list from scratch.
        /// </summary>
        void ClearVideoPtzPrivacy();
        void AddVideoPtzPrivacy(IVideoPtzPrivacy videoMotionRoi);
        IVideoPtzPrivacy GetVideoPtzPrivacy(String instanceName);

        void AddVideoPtzCustomCommand(IVideoPtzCustomCommand videoPtzCustomCommand);
        IVideoPtzCustomCommand GetVideoPtzCustomCommand(string instanceName);

        void SetVideoInputIveMarking(IVideoInputIveMarking videoInputIveMarking);
        IVideoInputIveMarking GetVideoInputIveMarking(string instanceName);

        void Export(StreamWriter writer, bool memory);

        /// <summary>
        /// Refresh and Persist both take a property-name list and return property descriptions.
        /// </summary>
        List<PropertyDescription> Refresh(PropertyNameList propertyNames);

        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}

/*
 * Extends IMediaObjects with writable slots for a video input, sensor, source, motion ROI and P2P
 * input connection, each paired with a read-only flag of the same name.
 */
using System;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Point_to_Point;

namespace Ion.Services.Media
{
    public interface IVideoInputObjects : IMediaObjects
    {
        IVideoInput VIInstance
        {
            get;
            set;
        }

        IVideoSensor VSensorInstance
        {
            get;
            set;
        }

        IVideoSource VSInstance
        {
            get;
            set;
        }

        IVideoMotionRoi VMInstance
        {
            get;
            set;
        }

        IP2PMediaInputConnection VP2PInstance
        {
            get;
            set;
        }

        /// <summary>
        /// The five Is flags have getters only, so callers cannot set them directly.
        /// </summary>
        Boolean IsVideoInput
        {
            get;
        }

        Boolean IsVideoSensor
        {
            get;
        }

        Boolean IsVideoSource
        {
            get;
        }

        Boolean IsVideoMotionRoi
        {
            get;
        }

        Boolean IsP2PVideoConnection
        {
            get;
        }

    }
}

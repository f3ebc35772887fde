/*
 * Describes one motion region of interest within a video input. It carries ids and names, a string
 * position, and writable frame count, threshold, sensitivity and alarm delay settings, plus
 * configuration push, export, refresh and persist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IVideoMotionRoi
    {
        int Id
        {
            get;
        }

        /// <summary>
        /// Refers to the video input by int unique id.
        /// </summary>
        int VideoInputUniqueId
        {
            get;
        }

        int InternalId
        {
            get;
        }
        string InstanceName
        {
            get;
        }

        String FullName
        {
            get;
        }

        Boolean Enabled
        {
            get;
            set;
        }

        String Position
        {
            get;
            set;
        }

        int FrameCount
        {
            get;
            set;
        }

        /// <summary>
        /// The on and off thresholds are separate writable ints, and this contract does not tie
        /// them to each other.
        /// </summary>
        int MotionOnThreshold
        {
            get;
            set;
        }

        int MotionOffThreshold
        {
            get;
            set;
        }

        int Sensitivity
        {
            get;
            set;
        }

        /// <summary>
        /// The alarm on and off delays are likewise separate writable ints.
        /// </summary>
        int AlarmOnDelay
        {
            get;
            set;
        }

        int AlarmOffDelay
        {
            get;
            set;
        }

        void SetConfigToDestination(PropertyNameList propNameList);

        void Export(StreamWriter writer, bool memory);

        List<PropertyDescription> Refresh(PropertyNameList propertyNames);

        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}

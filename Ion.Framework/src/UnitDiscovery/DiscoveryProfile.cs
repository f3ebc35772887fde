/*
 * Holds one media profile as discovered on a unit: the video source and encoder configuration it
 * uses, its encoding and stream settings, the addresses to fetch streams or JPEG snapshots from,
 * and the unit's PTZ capabilities. Every member is an automatic property with no validation, so
 * the object carries whatever the filling code sets, and any string or number never set stays null
 * or zero.
 */
using System;

namespace Ion.Framework.UnitDiscovery
{
    public class DiscoveryProfile : IDiscoveryProfile
    {
        #region IDiscoveryProfile Members

        public string Name
        {
            get;
            set;
        }

        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// SourceIndex, SourceToken and the source configuration fields are stored separately, and
        /// nothing here keeps them consistent with one another.
        /// </summary>
        public int SourceIndex
        {
            get;
            set;
        }

        public string SourceToken
        {
            get;
            set;
        }

        public string SourceConfigurationName
        {
            get;
            set;
        }

        public string SourceConfigurationToken
        {
            get;
            set;
        }

        public string EncoderConfigurationName
        {
            get;
            set;
        }

        public string EncoderConfigurationToken
        {
            get;
            set;
        }

        public VideoSourceEncoding VideoEncoding
        {
            get;
            set;
        }

        /// <summary>
        /// None of the stream and snapshot addresses has an initializer, so any address that was
        /// never set is null and must be checked before use.
        /// </summary>
        public string StreamingUri
        {
            get;
            set;
        }

        public string JpegUri
        {
            get;
            set;
        }

        public string Resolution
        {
            get;
            set;
        }

        /// <summary>
        /// Video bitrate (bps)
        /// </summary>
        public int Bitrate
        {
            get;
            set;
        }

        /// <summary>
        /// Video Framerate (img per sec)
        /// </summary>
        public int Framerate
        {
            get;
            set;
        }

        public string RtspHttpStreamingUri
        {
            get;
            set;
        }

        public string RtspTcpStreamingUri
        {
            get;
            set;
        }

        public string RtspMulticastStreamingUri
        {
            get;
            set;
        }

        public string PtzToken
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike PtzToken, this property is initialized to String.Empty, so it is never null
        /// unless a caller assigns null.
        /// </summary>
        public string PtzNodeToken
        {
            get;
            set;
        } = System.String.Empty;

        public bool PtzContinuousPanTilt
        {
            get;
            set;
        }

        public bool PtzContinuousZoom
        {
            get;
            set;
        }

        public bool PtzAbsolutePanTilt
        {
            get;
            set;
        }

        public bool PtzAbsoluteZoom
        {
            get;
            set;
        }

        public bool PtzRelativePanTilt
        {
            get;
            set;
        }

        public bool PtzRelativeZoom
        {
            get;
            set;
        }

        /// <summary>
        /// This stays 0 until set, so a value of 0 cannot be told apart from a unit that reports no
        /// presets.
        /// </summary>
        public int PtzMaximumPresets
        {
            get;
            set;
        }

        public bool PtzHomeSupported
        {
            get;
            set;
        }

        /// <summary>
        /// This starts as a zero-length array, so callers can enumerate it without a null check
        /// unless something assigns null.
        /// </summary>
        public string[] PtzAuxiliaryCommands
        {
            get;
            set;
        } = new string[0];

        #endregion IDiscoveryProfile Members

    }
}

using System;

using Ion.Common;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Logging;
using Ion.Services.Apps;
using Ion.Services.Media.Common;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Video Decoder
    /// </summary>
    public class VideoDecoder : DataObject, IVideoDecoder
    {
        #region Constructor

        /// <summary>
        /// VideoDecoder constructor
        /// </summary>
        /// <param name="videoDecoderBase"></param>
        public VideoDecoder(VideoDecoderBase videoDecoderBase, IntPtr unmanagedInst, VideoOutputManagerService service)
        {           
        }

        #endregion

        #region IVideoDecoder Members

        /// <summary>
        /// Video Decoder Base
        /// </summary>
        public IVideoDecoderBase Base { get { return null; } }

        /// <summary>
        /// Video Output Unique Id
        /// </summary>
        public int VideoOutputUniqueId { get {return 0;} }

        /// <summary>
        /// Internal Id
        /// </summary>
        public int InternalId { get {return 0;} }

        /// <summary>
        /// Full Name
        /// </summary>
        public string FullName
        {
            // FullName and Uri both return null, so callers building display strings or addresses
            // must handle null.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// URI
        /// </summary>
        public string Uri
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Starve
        /// </summary>
        [Property(ComponentAttributeName = "#.starve",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            PossibleValues = "StarvePossibleValues")]
        public string Starve
        {
            // The Property attribute sets only ReadAccess, so no write level is declared for
            // "#.starve" through this attribute.
            get { return null; }
            set { }
        }
        /// <summary>
        /// Starve possible values
        /// </summary>
        string StarvePossibleValues
        {
            // This property is private, yet it is referenced by name from Starve's PossibleValues,
            // so the name must stay unchanged.
            get { return null; }
        }

        /// <summary>
        /// Low latency flag
        /// </summary>
        [Property(ComponentAttributeName = "#.lowlatency",
            IsPublic = true,
            ReadAccess = UserLevel.administrator)]
        public bool LowLatency
        {
            // Low latency always reads as true, and assignments are ignored.
            get { return true; }
            set { }
        }

        /// <summary>
        /// Decoder
        /// </summary>
        [Property(ComponentAttributeName = "#.codec",
            IsPublic = true,
            ReadAccess = UserLevel.administrator,
            PossibleValues = "CodecPossibleValues")]
        public string Decoder
        {
            // Decoder is the settable "#.codec" attribute, while Codec below is a separate
            // read-only property.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Codec
        /// </summary>
        public string Codec
        {
            get { return null; }
        }

        /// <summary>
        /// Possible Values for Codec
        /// </summary>
        public string CodecPossibleValues
        {
            // This property is named by string from Decoder's PossibleValues, so renaming it
            // breaks the lookup.
            get { return null; }
        }
        /// <summary>
        /// Video decoder type
        /// </summary>
        public VideoDecoderType VideoDecoderType
        {
            // Reads return the enum default, the member whose value is 0, whatever was assigned.
            get { return default(VideoDecoderType); }
            set { }
        }

        /// <summary>
        /// Stream id from stream manager
        /// </summary>
        public uint StreamManagerStreamId { get {return 0;} }

        /// <summary>
        /// OSD Top line text
        /// </summary>
        public string OsdScreenTopText
        {
            // This is an auto-property, so unlike the other members it keeps what is set. It
            // starts as null.
            get;
            set;
        }

        /// <summary>
        /// OSD Bottom line text
        /// </summary>
        public string OsdScreenBottomText
        {
            get;
            set;
        }
        #endregion

        #region IVideoDestination Members
        /// <summary>
        /// Set video object's config value to destination
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
        }
        #endregion

        /// <summary>
        /// To String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // ToString returns null, so string formatting and logging of this object get no text.
            return null;
        }

    }
}

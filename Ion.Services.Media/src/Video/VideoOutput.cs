/*
 * Exposes one video output of a board as a set of validated configuration properties, and pushes
 * those properties to the unmanaged output manager. Most setters check a value against a fixed
 * list, a board-dependent list or a numeric range, then store it in the shared VideoOutputBase
 * without contacting hardware. SetConfigToDestination later reads the stored values back through
 * the getters and maps them to MediaProviderRpc codes in a VariantList. It serializes that list
 * and sends it through OutputLibWrap, and turns per-parameter failures reported back into an
 * InvalidRangeException. GetStatus uses the same serialize, call and release pattern to read live
 * status such as Connected. Calling SetConfigToDestination with null first sends every setting and
 * then marks the initial setup as done, which changes later format handling on some boards.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Wraps a VideoOutputBase that holds the stored values, plus a native instance handle; this
    /// class adds validation and the translation of stored text into native codes.
    /// </summary>
    public class VideoOutput : DataObject, IVideoOutput
    {
        /// <summary>
        /// Backing store for every setting; setters write here and SetConfigToDestination reads the
        /// values back through the getters.
        /// </summary>
        private VideoOutputBase m_base;
        /// <summary>
        /// Captured once in the constructor from the system service; when false,
        /// SetConfigToDestination replaces any chosen background color with yellow.
        /// </summary>
        private bool m_Valid;

        private bool m_InitialSetupCompleted;

        /// <summary>
        /// Native output manager instance, passed as the first argument to every OutputLibWrap call
        /// made here.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        /// <summary>
        /// The DataObject id is built as videooutput_{Id}:{BoardId}, so Id 2 on board 1 gives
        /// videooutput_2:1; ToString uses VideoOutputId instead.
        /// </summary>
        public VideoOutput(VideoOutputBase videoOutputBase, IntPtr unmanagedInst)
            : base(string.Format("videooutput_{0}:{1}", videoOutputBase.Id, videoOutputBase.BoardId), videoOutputBase.BoardId, videoOutputBase.DataConfiguration, false)
        {
            m_base = videoOutputBase;
            m_UnmanagedInst = unmanagedInst;

            // The validity flag is read only here, so a later change in the system service does
            // not affect the background color sent by this instance.
            ISystemService sysSrv = (ISystemService)ServiceManager.GetInstance().GetService("SystemService");
            m_Valid = sysSrv.IsValid;

            // Names each property with the base class before the component's attributes are
            // registered with the service manager at the end of the constructor.
            AddPropertyRegInfo("OutputConnector");
            AddPropertyRegInfo("OutputFormat");
            AddPropertyRegInfo("OutputHdFormat");
            AddPropertyRegInfo("Connected");
            AddPropertyRegInfo("Brightness");
            AddPropertyRegInfo("Contrast");
            AddPropertyRegInfo("Saturation");
            AddPropertyRegInfo("Hue");
            AddPropertyRegInfo("BgColor");
            AddPropertyRegInfo("EnableContrastDivider");
            AddPropertyRegInfo("Layout");
            AddPropertyRegInfo("DecoderSequence");
            AddPropertyRegInfo("DecoderSequenceDuration");

            // Codecs and ConnectionType are registered as well, though their attributes mark them
            // as not public.
            AddPropertyRegInfo("Codecs");
            AddPropertyRegInfo("ConnectionType");

            ServiceManager.GetInstance().RegisterComponentAttributes(this);
        }

        /// <summary>
        /// Called only from the null-list branch of SetConfigToDestination after the recursive full
        /// push returns; if that push throws, the flag stays false.
        /// </summary>
        private void InitialSetupCompleted()
        {
            m_InitialSetupCompleted = true;
        }

        public IVideoOutputBase Base
        {
            get
            {
                return m_base;
            }
        }

        public String VideoOutputId
        {
            get
            {
                return m_base.VideoOutputId;
            }
        }

        /// <summary>
        /// Input index used to resolve the decoder location in HueRange, and passed as the channel
        /// argument to the native configure and status calls.
        /// </summary>
        public int BoardInput
        {
            get
            {
                return m_base.BoardInput;
            }
        }


        [PropertyAttribute(
            ComponentAttributeName = "#.outputconnector",
            PossibleValues = "OutputConnectorPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public String OutputConnector
        {
            get
            {
                return m_base.OutputConnector;
            }
            // Uppercases the value before matching it against the board's list, so 'hdmi' is
            // stored as HDMI on a board that allows it; any other value throws
            // InvalidRangeException and leaves the stored value unchanged.
            set
            {
                List<String> avail = new List<String>(this.OutputConnectorPossibleValues.Split(','));
                String outputConnector = value.ToUpper();
                if (!avail.Contains(outputConnector))
                {
                    throw new InvalidRangeException();
                }
                m_base.OutputConnector = outputConnector;
            }

        }

        private String OutputConnectorPossibleValues
        {
            get
            {
                string val = string.Empty;
                bool bnc = true;
                bool hdmi = false;

                if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId) == BoardInfoBoardType.WOLVERINE2)
                {
                    bnc = false;
                    hdmi = true;
                }
                else if (BoardInfoWrapper.GetBoardType((BoardInfoBoard)this.BoardId) == BoardInfoBoardType.WOLVERINE4)
                {
                    bnc = true;
                    hdmi = true;

                    // Features that need DOM to become 1.1.0.0 in order to work properly
                    if (BoardInfoWrapper.GetBoardVersion((BoardInfoBoard)this.BoardId) == new IonVersion(1, 0, 0, 0))
                    {
                        hdmi = false;
                    }
                }

                if (bnc)
                    val = "BNC";

                if (hdmi)
                {
                    // The comma is added only when BNC was already written, so the result never
                    // starts with a separator.
                    if (bnc)
                        val += ",";

                    val += "HDMI";
                }

                return val;
            }

        }

        [PropertyAttribute(
            ComponentAttributeName = "#.outputformat",
            PossibleValues = "OutputFormatPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public String OutputFormat
        {
            get
            {
                return m_base.OutputFormat;
            }
            // Uppercases before checking, so 'pal' is accepted and stored as PAL, the exact
            // spelling SetConfigToDestination compares against when picking the native format.
            set
            {
                List<String> avail = new List<String>(this.OutputFormatPossibleValues.Split(','));
                String outputFormat = value.ToUpper();
                if (!avail.Contains(outputFormat))
                {
                    throw new InvalidRangeException();
                }
                m_base.OutputFormat = outputFormat;
            }

        }

        /// <summary>
        /// Fixed SD list, independent of the board type.
        /// </summary>
        private String OutputFormatPossibleValues
        {
            get
            {
                return "NTSC,PAL";
            }

        }

        [PropertyAttribute(
            ComponentAttributeName = "#.outputhdformat",
            PossibleValues = "OutputHdFormatPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public String OutputHdFormat
        {
            get
            {
                return m_base.OutputHdFormat;
            }
            // A value starting with a digit is compared exactly as given, because the list spells
            // its entries with a lowercase p. So '720p' and '1080p30' pass, while '1080P30' is
            // kept as typed and rejected. An empty value fails at value[0] before the list check
            // is reached.
            set
            {
                List<String> avail = new List<String>(this.OutputHdFormatPossibleValues.Split(','));
                String outputHdFormat = string.Empty;
                //1080p30 case
                if (char.IsDigit(value[0]))
                    outputHdFormat = value;
                else
                    outputHdFormat = value.ToUpper();

                if (!avail.Contains(outputHdFormat))
                {
                    throw new InvalidRangeException();
                }
                m_base.OutputHdFormat = outputHdFormat;
            }

        }

        private String OutputHdFormatPossibleValues
        {
            get
            {
                return "720p,1080i,1080p30";

            }

        }

        /// <summary>
        /// Read-only and not cached: each read issues a native status query through GetStatus. If
        /// that query fails, GetStatus returns the request list, whose placeholder is false, so a
        /// failed query reads as disconnected.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.connected",
            MinValue = 0,
            MaxValue = 100,
            IsPublic = true,
            ReadAccess = 4,
            WriteAccess = 1000,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public Boolean Connected
        {
            get
            {
                PropertyNameList vlParams = new PropertyNameList();
                vlParams.AddPropertyName("Connected");
                VariantList vlRet = GetStatus(vlParams);
                return vlRet[0].Boolean;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.brightness",
            MinValue = 0,
            MaxValue = 100,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public int Brightness
        {
            get
            {
                return m_base.Brightness;
            }
            // Range is 0 to 100 inclusive, matching the attribute; an out-of-range value throws
            // before the base object is touched.
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.Brightness = value;

            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.contrast",
            MinValue = 0,
            MaxValue = 100,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public int Contrast
        {
            get
            {
                return m_base.Contrast;
            }
            // Stored undivided; halving for EnableContrastDivider happens only when the value is
            // sent in SetConfigToDestination.
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }

                m_base.Contrast = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.saturation",
            MinValue = 0,
            MaxValue = 100,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public int Saturation
        {
            get
            {
                return m_base.Saturation;
            }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new InvalidRangeException();
                }
                m_base.Saturation = value;
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.hue",
            PossibleValues = "HueRange",
            IsPossibleValuesDynamic = true,
            IsPublic = true,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public int Hue
        {
            get
            {
                return m_base.Hue;
            }
            // Parses the bounds out of the HueRange text. Splitting "-180 - 179" on hyphens and
            // spaces, with empty entries removed, gives "180" and "179". The leading hyphen of the
            // string is then restored to the first bound, giving -180 to 179 inclusive; "-22 - 22"
            // likewise gives -22 to 22.
            set
            {

                string[] vals = HueRange.Split("- ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                int[] range = new int[vals.Length];

                for (int i = 0; i < vals.Length; i++)
                {
                    range[i] = Convert.ToInt32(vals[i]);
                    // Only the first bound can come out negative, since the split discards every
                    // hyphen and only the string's first character is checked for a sign.
                    if (i == 0 && '-' == HueRange[0])
                    {
                        range[i] = -range[i];
                    }
                }

                if (value < range[0] || value > range[1])
                {
                    throw new InvalidRangeException();
                }

                m_base.Hue = value;
            }
        }

        /// <summary>
        /// Resolves the decoder behind this output's board input and asks for its codec type. A LEO
        /// decoder narrows the range to -22 - 22; any other type keeps -180 - 179. Each read
        /// repeats this board lookup.
        /// </summary>
        public string HueRange {

            get {

                string hueRange = "-180 - 179";

                // Check codec is LEO or not

                BoardInfoMediaIoLocation ioLocation = default(BoardInfoMediaIoLocation);
                BoardInfoWrapper.ResolveVideoInput((BoardInfoBoard)this.BoardId, (uint)BoardInput, ref ioLocation);

                // The id describes a video decode path on the resolved CPU and codec; the decoder
                // index from the same lookup is passed separately.
                BoardInfoEncDecId encDecId;
                encDecId.Cpu = ioLocation.Cpu;
                encDecId.CodecId = ioLocation.CodecId;
                encDecId.Media = BoardInfoEncDecMediaType.VIDEO;
                encDecId.Dir = BoardInfoEncDecDir.DECODE;

                BoardInfoEncDecType codecType = BoardInfoWrapper.GetEncDecType(ref encDecId, ioLocation.DecoderId);

                if (BoardInfoEncDecType.ENCDEC_LEO == codecType)
                {
                    hueRange = "-22 - 22";
                }

                return hueRange;
            }


        }


        [PropertyAttribute(ComponentAttributeName = "#.bgcolor",
                                    PossibleValues = "BgColorPossibleValues",
                                    IsPossibleValuesDynamic = true,
                                    IsPublic = true,
                                    ReadAccess = 4,
                                    HttpServiceName = "media",
                                    ServiceName = "VideoOutputManagerService")]
        public String BgColor
        {
            get
            {
                return m_base.BgColor;
            }
            // Matched case-sensitively, with no uppercasing, so 'black' is accepted while 'Black'
            // is rejected.
            set
            {
                List<string> avail = new List<string>(this.BgColorPossibleValues.Split(','));

                if (!avail.Contains(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.BgColor = value;
            }
        }

        /// <summary>
        /// The names here are the ones SetConfigToDestination maps to native background colors.
        /// </summary>
        public String BgColorPossibleValues
        {
            get
            {
                return "lblue,black,gray,white";
            }
        }


        [PropertyAttribute(
                ComponentAttributeName = "#.enablecontrastdivider",
                IsPublic = true,
                ReadAccess = 4,
                HttpServiceName = "media",
                ServiceName = "VideoOutputManagerService")]
        public Boolean EnableContrastDivider
        {
            get
            {
                return m_base.EnableContrastDivider;
            }
            // No validation; the flag only takes effect when Contrast or this flag is next sent,
            // where it halves the contrast value.
            set
            {
                m_base.EnableContrastDivider = value;
            }
        }


        [PropertyAttribute(ComponentAttributeName = "#.layout",
                                    PossibleValues = "LayoutPossibleValues",
                                    IsPossibleValuesDynamic = true,
                                    IsPublic = true,
                                    ReadAccess = 4,
                                    HttpServiceName = "media",
                                    ServiceName = "VideoOutputManagerService")]
        public String Layout
        {
            get
            {
                return m_base.Layout;
            }
            // Case-sensitive like BgColor; 'sequence' is sent to the device as SEQUENCE_1X1.
            set
            {
                List<string> avail = new List<string>(this.LayoutPossibleValues.Split(','));

                if (!avail.Contains(value))
                {
                    throw new InvalidRangeException();
                }

                m_base.Layout = value;
            }
        }

        public String LayoutPossibleValues
        {
            get
            {
                return "1x1,2x2,sequence";
            }
        }


        [PropertyAttribute(
                ComponentAttributeName = "#.decodersequence",
                IsPublic = true,
                ReadAccess = 4,
                HttpServiceName = "media",
                ServiceName = "VideoOutputManagerService",
                MaxSize = 255)]
        public String DecoderSequence
        {
            get
            {
                return m_base.DecoderSequence;
            }
            // Accepts one to four comma-separated decoder indexes, each 0 to 4 and all distinct.
            // For example '2,0,3' is accepted, while '1,1', '0,5' and '0,1,2,3,4' are rejected.
            // The text is stored as given once it passes.
            set
            {
                if (value == String.Empty)
                {
                    throw new InvalidRangeException();
                }
                String[] decoderArray = value.Split(',');
                if (decoderArray.Length > 4)
                {
                    throw new InvalidRangeException();
                }
                UInt32[] decoderSeqArr = new UInt32[decoderArray.Length];
                // Any parse failure, such as a letter, a negative number or the empty item in
                // '1,,2', is reported as InvalidRangeException instead of the parser's own
                // exception.
                try
                {
                    for (int i = 0; i < decoderArray.Length; i++)
                    {
                        decoderSeqArr[i] = UInt32.Parse(decoderArray[i]);
                    }
                }
                catch
                {
                    throw new InvalidRangeException();
                }
                // Every pair of entries is compared for duplicates; with at most four entries this
                // is at most sixteen comparisons.
                for (int i = 0; i < decoderSeqArr.Length; i++)
                {
                    if (decoderSeqArr[i] > 4u)
                    {
                        throw new InvalidRangeException();
                    }

                    for (int j = 0; j < decoderSeqArr.Length; j++)
                    {
                        if (i != j && decoderSeqArr[i] == decoderSeqArr[j])
                        {
                            throw new InvalidRangeException();
                        }
                    }
                }

                m_base.DecoderSequence = value;
            }
        }

        [PropertyAttribute(
                ComponentAttributeName = "#.decodersequenceduration",
                MinValue = 5,
                MaxValue = 600,
                MeasuringUnit = "sec",
                IsPublic = true,
                ReadAccess = 4,
                HttpServiceName = "media",
                ServiceName = "VideoOutputManagerService")]
        public int DecoderSequenceDuration
        {
            get
            {
                return m_base.DecoderSequenceDuration;
            }
            // Duration in seconds, 5 to 600 inclusive as in the attribute.
            set
            {
                if (value < 5 || value > 600)
                {
                    throw new InvalidRangeException();
                }

                m_base.DecoderSequenceDuration = value;
            }
        }


        /// <summary>
        /// Not public and read-only; the value is constant and never sent by
        /// SetConfigToDestination.
        /// </summary>
        [PropertyAttribute(
            ComponentAttributeName = "#.codecs",
            IsPublic = false,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public String Codecs
        {
            get
            {
                // For a Video Output (Transcoder replacement), the codec should always be set to h264
                return "h264";
            }
        }

        [PropertyAttribute(
            ComponentAttributeName = "#.connectiontype",
            IsPublic = false,
            ReadAccess = 4,
            HttpServiceName = "media",
            ServiceName = "VideoOutputManagerService")]
        public String ConnectionType
        {
            // Enum ToString yields the member names, so this always returns Legacy,FeatureRich
            // regardless of the board.
            get
            {
                string conType = string.Empty;

                conType = StreamingConnectionType.Legacy.ToString();
                conType += "," + StreamingConnectionType.FeatureRich.ToString();

                return conType;
            }
        }

        /// <summary>
        /// Supplies the board and CPU ids passed to the native configure and status calls.
        /// </summary>
        public BoardInfoBoardCpuInfo RemoteCpu
        {
            get
            {
                return this.m_base.RemoteCpu;
            }
        }

        /// <summary>
        /// Sends the stored values named in propNameList to the native output manager in one call.
        /// A null list stands for every configurable setting: the method builds that list, calls
        /// itself with it, and only then marks the initial setup complete. Connected, Codecs and
        /// ConnectionType are never sent from here.
        /// </summary>
        public void SetConfigToDestination(PropertyNameList propNameList)
        {
            try
            {
                if (propNameList == null)
                {
                    propNameList = new PropertyNameList();
                    propNameList.AddPropertyName("OutputConnector");
                    propNameList.AddPropertyName("OutputFormat");
                    propNameList.AddPropertyName("OutputHdFormat");
                    propNameList.AddPropertyName("Brightness");
                    propNameList.AddPropertyName("Contrast");
                    propNameList.AddPropertyName("Saturation");
                    propNameList.AddPropertyName("Hue");
                    propNameList.AddPropertyName("BgColor");
                    propNameList.AddPropertyName("EnableContrastDivider");
                    propNameList.AddPropertyName("Layout");
                    propNameList.AddPropertyName("DecoderSequence");
                    propNameList.AddPropertyName("DecoderSequenceDuration");


                    this.SetConfigToDestination(propNameList);//run again after init all value
                    InitialSetupCompleted();
                }
                else
                {
                    VariantList vlParams = new VariantList();

                    // The connector and both format names share one native parameter, so a change
                    // to any of them resends the display format derived from all three current
                    // values.
                    if (propNameList["OutputFormat"] != null
                        || propNameList["OutputHdFormat"] != null
                        || propNameList["OutputConnector"] != null)
                    {
                        bool bSetFormat = true;

                        // If this is QvT2xTranscoding board (DM385 version 1_0_0_0) and if we already sent the initial configuring
                        if (BoardInfoWrapper.GetBoardType(BoardInfoWrapper.BoardLocalId) == BoardInfoBoardType.WOLVERINE4)
                        {
                            if (BoardInfoWrapper.GetBoardVersion(BoardInfoWrapper.BoardLocalId) == new IonVersion(1, 0, 0, 0) ||
                                BoardInfoWrapper.GetBoardVersion(BoardInfoWrapper.BoardLocalId) == new IonVersion(1, 0, 0, 1))
                            {
                                if (m_InitialSetupCompleted)
                                {
                                    bSetFormat = false;
                                }
                            }
                        }

                        if (bSetFormat)
                        {
                            // BNC with PAL gives FORMAT_PAL and HDMI with 1080i gives
                            // FORMAT_1080i60. The SD format is ignored for HDMI and the HD format
                            // for BNC. A combination not covered, such as HDMI with an empty HD
                            // format, is still sent as FORMAT_INVALID.
                            MediaProviderRpcVideoOutFormat format = MediaProviderRpcVideoOutFormat.FORMAT_INVALID;
                            if (this.OutputConnector.CompareTo("BNC") == 0)
                            {
                                if (this.OutputFormat.CompareTo("NTSC") == 0)
                                {
                                    format = MediaProviderRpcVideoOutFormat.FORMAT_NTSC;
                                }
                                else if (this.OutputFormat.CompareTo("PAL") == 0)
                                {
                                    format = MediaProviderRpcVideoOutFormat.FORMAT_PAL;
                                }
                            }
                            else if (this.OutputConnector.CompareTo("HDMI") == 0)
                            {
                                if (this.OutputHdFormat.CompareTo("720p") == 0)
                                {
                                    format = MediaProviderRpcVideoOutFormat.FORMAT_720p60;
                                }
                                else if (this.OutputHdFormat.CompareTo("1080i") == 0)
                                {
                                    format = MediaProviderRpcVideoOutFormat.FORMAT_1080i60;
                                }
                                else if (this.OutputHdFormat.CompareTo("1080p30") == 0)
                                {
                                    format = MediaProviderRpcVideoOutFormat.FORMAT_1080p30;
                                }
                            }

                            vlParams.Insert((uint)format, (uint)MediaProviderRpcOutputConfig.DISPLAY_FORMAT);
                        }
                    }
                    if (propNameList["Brightness"] != null)
                    {
                        vlParams.Insert((uint)this.Brightness, (uint)MediaProviderRpcOutputConfig.BRIGHTNESS);
                    }
                    // Contrast is resent when either it or the divider flag is listed, because the
                    // value sent depends on both. With the divider on, stored contrast 75 is sent
                    // as 37: the uint cast applies first, then integer division.
                    if (propNameList["Contrast"] != null || propNameList["EnableContrastDivider"] != null)
                    {
                        if (this.EnableContrastDivider)
                            vlParams.Insert((uint)this.Contrast / 2, (uint)MediaProviderRpcOutputConfig.CONTRAST);
                        else
                            vlParams.Insert((uint)this.Contrast, (uint)MediaProviderRpcOutputConfig.CONTRAST);
                    }
                    // A negative hue is cast to uint in an unchecked context, so -10 is sent as
                    // its two's-complement bit pattern 4294967286.
                    if (propNameList["Hue"] != null)
                    {
                        vlParams.Insert((uint)this.Hue, (uint)MediaProviderRpcOutputConfig.HUE);
                    }
                    if (propNameList["Saturation"] != null)
                    {
                        vlParams.Insert((uint)this.Saturation, (uint)MediaProviderRpcOutputConfig.SATURATION);
                    }
                    if (propNameList["BgColor"] != null)
                    {
                        // Text that matches none of the names below falls back to light blue.
                        MediaProviderRpcVideoOutBgColor bgColor = MediaProviderRpcVideoOutBgColor.LIGHT_BLUE;
                        if (this.BgColor.CompareTo("lblue") == 0)
                        {
                            bgColor = MediaProviderRpcVideoOutBgColor.LIGHT_BLUE;
                        }
                        else if (this.BgColor.CompareTo("black") == 0)
                        {
                            bgColor = MediaProviderRpcVideoOutBgColor.BLACK;
                        }
                        else if (this.BgColor.CompareTo("gray") == 0)
                        {
                            bgColor = MediaProviderRpcVideoOutBgColor.GRAY;
                        }
                        else if (this.BgColor.CompareTo("white") == 0)
                        {
                            bgColor = MediaProviderRpcVideoOutBgColor.WHITE;
                        }

                        // if the device is not valid, then use yellow color, since the current is unavailable color.
                        if (!m_Valid)
                            bgColor = MediaProviderRpcVideoOutBgColor.YELLOW;

                        vlParams.Insert((uint)bgColor, (uint)MediaProviderRpcOutputConfig.BACKGROUND_COLOR);
                    }
                    if (propNameList["Layout"] != null)
                    {
                        // Text that matches none of the names below falls back to STATIC_1X1.
                        MediaProviderRpcVideoOutLayout layout = MediaProviderRpcVideoOutLayout.STATIC_1X1;
                        if (this.Layout.CompareTo("1x1") == 0)
                        {
                            layout = MediaProviderRpcVideoOutLayout.STATIC_1X1;
                        }
                        else if (this.Layout.CompareTo("2x2") == 0)
                        {
                            layout = MediaProviderRpcVideoOutLayout.STATIC_2X2;
                        }
                        else if (this.Layout.CompareTo("sequence") == 0)
                        {
                            layout = MediaProviderRpcVideoOutLayout.SEQUENCE_1X1;
                        }
                        vlParams.Insert((uint)layout, (uint)MediaProviderRpcOutputConfig.LAYOUT);
                    }
                    if (propNameList["DecoderSequence"] != null)
                    {
                        // Packs the sequence into 4-bit nibbles, with the first decoder in the
                        // lowest nibble: '2,0,3' gives 2 | 0<<4 | 3<<8 = 0x302 = 770. The setter's
                        // limit of four entries keeps the result within 16 bits.
                        string[] decoderArray = this.DecoderSequence.Split(',');
                        uint decoderSeqInt = 0;
                        for (int i = 0; i < decoderArray.Length; i++)
                        {
                            decoderSeqInt |= (uint.Parse(decoderArray[i]) & 0xF) << i * 4;
                        }
                        vlParams.Insert(decoderSeqInt, (uint)MediaProviderRpcOutputConfig.SEQUENCE);
                    }
                    if (propNameList["DecoderSequenceDuration"] != null)
                    {
                        vlParams.Insert((uint)this.DecoderSequenceDuration, (uint)MediaProviderRpcOutputConfig.SEQUENCE_SWITCH_TIME);
                    }

                    // Nothing is sent if no listed name produced a parameter, for example a list
                    // holding only Connected.
                    if (vlParams.Count > 0)
                    {
                        IntPtr pIn = IntPtr.Zero;
                        IntPtr pOut = IntPtr.Zero;
                        string errString = string.Empty;
                        vlParams.SerializeToUnmanaged(out pIn);
                        // A non-zero return is treated as failure and pOut is read as a result
                        // list; a zero return skips error handling and only frees the streams
                        // below.
                        if (0 != OutputLibWrap.VideoOutputManagerConfigureOutput(this.m_UnmanagedInst,
                            this.RemoteCpu.BoardId,
                            this.RemoteCpu.CpuId,
                            this.BoardInput,
                            pIn,
                            ref pOut))
                        {
                            VariantList vlRet = new VariantList();
                            vlRet.DeserializeFromUnmanaged(pOut);

                            // Streams are freed before the error text is built; the later release
                            // block then sees zeroed pointers and does nothing.
                            if (pIn != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(pIn);
                                pIn = IntPtr.Zero;
                            }
                            if (pOut != IntPtr.Zero)
                            {
                                LibWrap.VariantListReleaseStream(pOut);
                                pOut = IntPtr.Zero;
                            }

                            // A single returned element carries only the overall result, so no
                            // per-parameter detail is available.
                            if (1 == vlRet.Count)
                            {
                                errString = "VideoOutputManagerConfigureOutput: Error in parsing data";
                            }
                            else if (vlRet.Count > 1)
                            {
                                // Each element after the first names a rejected parameter by its
                                // MediaProviderRpcOutputConfig identifier, followed by its result
                                // code.
                                StringBuilder sb = new StringBuilder();
                                sb.AppendLine("Error on Parameters for VideoOutput " + this.Id.ToString() + " :");
                                //first element is result, start from 1
                                List<Variant>.Enumerator enumer = vlRet.GetEnumerator();
                                enumer.MoveNext();
                                while (enumer.MoveNext())
                                {
                                    string identify = ((MediaProviderRpcOutputConfig)enumer.Current.Identifier).ToString();
                                    sb.AppendLine("\t" + identify + " Code " + enumer.Current.Result.ToString());
                                }
                                errString += sb.ToString();
                            }
                        }

                        // Covers the success path, where the streams were not yet released in the
                        // failure branch.
                        if (pIn != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(pIn);
                            pIn = IntPtr.Zero;
                        }
                        if (pOut != IntPtr.Zero)
                        {
                            LibWrap.VariantListReleaseStream(pOut);
                            pOut = IntPtr.Zero;
                        }

                        // A failed call that returns an empty result list leaves errString empty,
                        // so no exception is raised in that case.
                        if (errString != string.Empty)
                        {
                            throw new InvalidRangeException(errString);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows the caught exception unchanged, keeping its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Requests only the status names it handles, currently Connected, with a false placeholder
        /// for each. On a zero return the native reply replaces the request list; otherwise the
        /// request list with its placeholders is returned. An empty request returns an empty list
        /// without any native call.
        /// </summary>
        public VariantList GetStatus(PropertyNameList propNameList)
        {
            VariantList vlParams = new VariantList();

            if (propNameList["Connected"] != null)
            {
                vlParams.Insert(false, (uint)MediaProviderRpcOutputStatus.CONNECTED);
            }

            if (vlParams.Count > 0)
            {
                IntPtr pIn = IntPtr.Zero;
                IntPtr pOut = IntPtr.Zero;
                vlParams.SerializeToUnmanaged(out pIn);
                if (0 == OutputLibWrap.VideoOutputManagerGetOutputStatus(this.m_UnmanagedInst, RemoteCpu.BoardId, RemoteCpu.CpuId, this.BoardInput, pIn, ref pOut))
                {
                    vlParams = new VariantList();
                    vlParams.DeserializeFromUnmanaged(pOut);
                }

                if (pIn != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(pIn);
                    pIn = IntPtr.Zero;
                }
                if (pOut != IntPtr.Zero)
                {
                    LibWrap.VariantListReleaseStream(pOut);
                    pOut = IntPtr.Zero;
                }

            }

            return vlParams;
        }

        public List<IVideoDecoder> VideoDecoderList
        {
            get
            {
                return m_base.VideoDecoderList;
            }
        }

        /// <summary>
        /// Uses VideoOutputId alone, unlike the DataObject id built in the constructor from Id and
        /// BoardId.
        /// </summary>
        public override String ToString()
        {
            return ("videooutput_" + this.m_base.VideoOutputId);
        }

    }
}

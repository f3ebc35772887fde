/*
 * Models one point-to-point video connection as a set of administrator-only settings, each
 * published to the "media" HTTP service and to VideoInputManagerService through a Property
 * attribute whose component name begins with "#.". Most settings are plain auto-properties, while
 * Enabled is fixed. Two private routines apply values for particular device models. One picks the
 * source encoder for one connection slot. The other runs only when the selected encoder profile
 * uses H264; it redirects one connection and reconfigures its video input. Both first look up the
 * IUserApplicationUnit service, and they change nothing when that service is absent or when
 * InstanceName matches none of their cases.
 */
using System;
using System.Net.Sockets;
using Ion.Common;
using Ion.Framework.Service;
using Ion.Services.Core;
using Ion.Framework;
using Ion.Services.Media.Video;


namespace Ion.Services.Media.Point_to_Point {
    public class P2PVideoInputConnection : P2PMediaInputConnection {

        #region --Members--
        #endregion

        #region --Properties--

        /// <summary>
        /// Get-only here. OverrideBootupValues reads its selected encoder profile and writes its
        /// Resolution, Codec and Quality in place.
        /// </summary>
        public IVideoInput VideoInput { get; }

        [Property(
            ComponentAttributeName = "#.enabled",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false)]
        public override bool Enabled {
            // Every read returns true and every write is discarded, so the published "#.enabled"
            // attribute cannot switch this connection off.
            get { return true; }
            set { }
        }

        [Property(
            ComponentAttributeName = "#.instance",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false)]
        public override int Instance {
            get; set;
        }

        public override string InstanceName {
            get; 
        }

        public override string FullName {
            get; 
        }

        [Property(
            ComponentAttributeName = "#.description",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 255)]
        public override string Description {
            get; set;
        }
        
        /// <summary>
        /// The attribute marks this ReadOnly, yet the property keeps a public setter, so code can
        /// still assign it directly.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.srcinput",
            ReadOnly = true,
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false)]
        public override string SrcInput { get; set; }

        /// <summary>
        /// OverrideDefaultValues still writes this together with SrcVideoSourceIndex, so readers of
        /// either property see the same source choice.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.srcencoder",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            PossibleValues = "SrcEncoderPossibleValues",
            IsPossibleValuesDynamic = true,
            IsExportable = false)]
        [Obsolete("SrcEncoder attribute is deprecated. The p2p only has to know the index of the source encoder. Use SrcVideoSourceIndex attribute instead.")]
        public string SrcEncoder { get; set; }

        /// <summary>
        /// SrcEncoder's attribute names this property as its PossibleValues source and sets
        /// IsPossibleValuesDynamic. Renaming the property means updating that string too.
        /// </summary>
        public string SrcEncoderPossibleValues { get; }

        /// <summary>
        /// Index of VideoSource
        /// </summary>
        [Property(
            ComponentAttributeName = "#.srcvideosourceindex",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            PossibleValues = "SrcVideoSourceIndexPossibleValues",
            IsPossibleValuesDynamic = true,
            IsExportable = false)]
        public override uint SrcVideoSourceIndex { get; set; }

        /// <summary>
        /// SrcVideoSourceIndex's attribute refers to this property by name for its dynamic list of
        /// allowed values, so the name and that string must stay in step.
        /// </summary>
        public string SrcVideoSourceIndexPossibleValues { get; }

        /// <summary>
        /// MaxSize 15 fits the longest dotted four-part address text: four three-digit groups plus
        /// three dots.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.dstaddress",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15)]
        public override string DstAddress { get; set; }

        /// <summary>
        /// MinValue 1 shuts out port 0, which a ushort could otherwise hold. The upper bound equals
        /// ushort's maximum.
        /// </summary>
        [Property(
            MinValue = 1,
            MaxValue = 65535,
            ComponentAttributeName = "#.dstport",
            ReadAccess = AccessLevel.Administrator,
            WriteAccess = AccessLevel.Administrator,
            HttpServiceName = "media",
            ServiceName = "VideoInputManagerService",
            IsCodeDefined = true,
            IsExportable = false)]
        public override ushort DstPort { get; set; }

        #endregion

        #region --Handlers--
        #endregion

        #region --Methods--
        /// <summary>
        /// Sets a fixed default destination address and port. It assigns through the public
        /// setters, so the values are the same ones the published attributes report.
        /// </summary>
        private void CommonInit()
        {
            DstAddress = "192.168.0.1";
            DstPort = 3335;
        }

        /// <summary>
        /// Applies a model-specific source selection. If the IUserApplicationUnit service is not
        /// registered, the method returns without changing anything.
        /// </summary>
        private void OverrideDefaultValues()
        {
            IUserApplicationUnit userApplicationUnit = GlobalServices.GetService<IUserApplicationUnit>();
            if (userApplicationUnit != null)
            {
                // Both property names for slot 7 fall into one block. That slot gets the same
                // override whichever name the instance carries, and every other name drops to the
                // default branch.
                switch (InstanceName)
                {
                    case "VideoInputConnections[7].SrcEncoder":
                    case "VideoInputConnections[7].SrcVideoSourceIndex":
                        {
                            // The device model is compared with invariant culture and case
                            // ignored. A model name that differs only in letter case still
                            // matches.
                            if (userApplicationUnit.InstanceName.DeviceModelEquals("LogikTV", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Both the deprecated SrcEncoder and its replacement,
                                // SrcVideoSourceIndex, are set, so the string "1" and the index 0
                                // describe the same source.
                                SrcEncoder = "1";
                                SrcVideoSourceIndex = 0;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The method dereferences VideoInput, indexes its EncoderProfiles with
        /// SelectedEncodingProfile, and reads that profile's Codec before anything else. Nothing
        /// happens unless that codec equals "H264" under an ordinal, case-insensitive comparison.
        /// </summary>
        private void OverrideBootupValues()
        {
            // employing "Special Factory Reset" - "Post Install" to set DstAddress or its index in order to consider MRM's DPMs "Media_Base_Master_IPTV" & "Media_Adv_Master_IPTV"
            // which shall set socket ip addresses on IPTV and Media_Board as VIC4-DPM does
            if (VideoInput.EncoderProfiles[VideoInput.SelectedEncodingProfile].Codec.Equals("H264", StringComparison.OrdinalIgnoreCase))
            {
                // The user-application lookup happens only after the codec test passes. On a
                // non-H264 profile the service is never queried.
                IUserApplicationUnit userApplicationUnit = GlobalServices.GetService<IUserApplicationUnit>();
                if (userApplicationUnit != null)
                {
                    switch (InstanceName)
                    {
                        // Only the connection whose InstanceName names slot 2's DstAddress is
                        // affected. All other connections leave the method unchanged.
                        case "VideoInputConnections[2].DstAddress":
                            {
                                if (userApplicationUnit.InstanceName.DeviceModelEquals("LogikIPTV", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Besides replacing the destination, this switches the shared
                                    // video input to 1280x720 MJPEG at quality 80. Other users of
                                    // that VideoInput object see the change as well.
                                    DstAddress = "127.0.0.1";
                                    VideoInput.Resolution = "1280x720";
                                    VideoInput.Codec = "MJPEG";
                                    VideoInput.Quality = 80;
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
        }
        #endregion
    }
}

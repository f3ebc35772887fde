/*
 * Fills in and migrates the stored settings of one video stream when the configuration object is
 * built. The attribute names the XML file and schema that back it, and the constructor reads and
 * writes values through the string-keyed indexer. Simple keys go to GenericConfigurationGuard with
 * a default, while keys whose default or rewrite depends on other keys are handled inline. Each
 * inline write opens a TransactionScope, requires Enlist(true) to succeed, writes, and then calls
 * Complete. The steps run top to bottom because later ones read what earlier ones wrote: multipart
 * boundaries first, then index, type and name, then multicast, and last the codec-based encoder
 * defaults.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;
using System.Transactions;

namespace Ion.Services.Media.Data
{
    [XmlDataProvider("VideoSourceConfiguration.xml", "configuration.xsd")]
    public class VideoSourceConfiguration : Configuration
    {
        /// <summary>
        /// Builds the stream settings from stored XML. An empty document returns early with no
        /// defaults. The order matters: VideoSourceIndex is derived from the older VideoSourceType
        /// before that value is normalized, and the later codec-based defaults read the normalized
        /// type.
        /// </summary>
        public VideoSourceConfiguration(ConfigurationCreateInfo info) : base(info)
        {
            if (!info.RootNode.HasElements)
            {
                return;
            }

            // Each guard call pairs a key with a default, and the type argument matches the type
            // of that default, such as bool for true and string for "main".
            GenericConfigurationGuard<bool>("Enabled", true);
            GenericConfigurationGuard<string>("VbrAggressiveness", "aggressive");
            GenericConfigurationGuard<string>("Profile", "main");
            GenericConfigurationGuard<bool>("AlwaysOn", false);
            GenericConfigurationGuard<string>("RateControl", "variablebitrate");
            GenericConfigurationGuard<bool>("MotionBitMapEnable", false);
            GenericConfigurationGuard<bool>("LowLatency", false);
            // The boundary rewrite below reads MultipartCompliant through Convert.ToBoolean, which
            // turns a null into false. This guard therefore comes before that check, so the check
            // sees a value.
            GenericConfigurationGuard<bool>("MultipartCompliant", true);

            // A missing header boundary gets "mjpegvideo". The older pair "--mjpegvideo" /
            // "----mjpegvideo" in compliant mode is rewritten to drop one leading "--" from each.
            // This runs before the body boundary guard, so a missing body boundary still gets its
            // default.
            if (this["MultipartHeaderBoundry"] == null)
            {
                // TransactionScopeOption.Required joins an ambient transaction if one exists and
                // otherwise starts a new one. If Enlist returns false, the exception leaves the
                // using block before any write, and the scope is disposed without Complete, so
                // nothing is committed.
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    this["MultipartHeaderBoundry"] = "mjpegvideo";

                    // Complete only marks the scope as done. The commit happens when the scope is
                    // disposed at the end of the using block, or later in an outer transaction if
                    // this scope joined one.
                    transactionScope.Complete();
                }
            }
            else if (string.Compare(Convert.ToString(this["MultipartHeaderBoundry"]), "--mjpegvideo", true) == 0
                    && string.Compare(Convert.ToString(this["MultipartBodyBoundry"]), "----mjpegvideo", true) == 0
                    && Convert.ToBoolean(this["MultipartCompliant"]))
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    // Both boundaries are written in one scope, so they are committed together or
                    // not at all.
                    this["MultipartHeaderBoundry"] = "mjpegvideo";
                    this["MultipartBodyBoundry"] = "--mjpegvideo";

                    transactionScope.Complete();
                }
            }

            // This default is the same text the rewrite writes to the body boundary. A migrated
            // configuration and a fresh one therefore end with the same pair, "mjpegvideo" and
            // "--mjpegvideo".
            GenericConfigurationGuard<string>("MultipartBodyBoundry", "--mjpegvideo");

            // The older type values carried the stream number, for example "mjpeg_1" gives index 3
            // and "h264_2" gives index 2. A missing or unknown type gives index 1.
            if (this["VideoSourceIndex"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    // VideoSourceType is read here before the normalization below runs, so older
                    // values such as "h264_2" are still present to be mapped.
                    var oldOpt = this["VideoSourceType"];

                    if (oldOpt == null)
                        this["VideoSourceIndex"] = 1;
                    else
                    {
                        // The switch is exact and case-sensitive. For example, "H264_2" falls to
                        // the default case and gives index 1, and an already plain "mjpeg" also
                        // gives 1.
                        switch (oldOpt.ToString())
                        {
                            case "h264_1":
                                this["VideoSourceIndex"] = 1;
                                break;
                            case "h264_2":
                                this["VideoSourceIndex"] = 2;
                                break;
                            case "mjpeg_1":
                                this["VideoSourceIndex"] = 3;
                                break;
                            default:
                                this["VideoSourceIndex"] = 1;
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            // The type default is written after the index has been derived, so a configuration
            // with no type gets index 1 and type "h264".
            if (this["VideoSourceType"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    this["VideoSourceType"] = "h264";

                    transactionScope.Complete();
                }
            }
            else
            {
                var option = this["VideoSourceType"];

                // A value containing an underscore is the older form. Anything starting with
                // "mjpeg" becomes "mjpeg", and the rest become "h264", so an "h265_" value would
                // also become "h264".
                if (option.ToString().Contains("_"))
                {
                    using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                    {
                        if (!Enlist(true))
                            throw new Exception("");

                        // StartsWith is case-sensitive, so "MJPEG_1" becomes "h264" and "mjpeg_1"
                        // becomes "mjpeg". A value without an underscore, such as "H264", is
                        // stored unchanged and later falls to the default cases of the codec
                        // switches.
                        if (option.ToString().StartsWith("mjpeg"))
                            this["VideoSourceType"] = "mjpeg";
                        else
                            this["VideoSourceType"] = "h264";

                        transactionScope.Complete();
                    }
                }
            }

            // The default name is built from both settings, for example "h264" with index 2 gives
            // "H264 #2". Both must already be set at this point.
            GenericConfigurationGuard<string>("CustomName", this["VideoSourceType"].ToString().ToUpper() + " #" + this["VideoSourceIndex"].ToString());
            // An empty address and port -1 are the same values the reset below writes, so a reset
            // multicast group looks the same as a never-set one.
            GenericConfigurationGuard<string>("MulticastIPAddress", string.Empty);
            GenericConfigurationGuard<string>("MulticastIPv6Address", string.Empty);
            GenericConfigurationGuard<int>("MulticastPort", -1);

            // This exact address, IPv6 address and port triple is reset to empty addresses and
            // port -1. Like the other writes, this scope enlists and calls Complete.
            if (this["MulticastIPAddress"] != null && this["MulticastPort"] != null && this["MulticastIPv6Address"] != null && Convert.ToString(this["MulticastIPAddress"]) == "239.255.255.255" && Convert.ToString(this["MulticastIPv6Address"]) == "FF12::FFFF" && Convert.ToInt32(this["MulticastPort"]) == 1024)
            {
                // The address tests use ordinal ==, so "ff12::ffff" in lower case is not reset.
                // The port goes through Convert.ToInt32, so a stored string "1024" matches as well
                // as the number 1024.
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    this["MulticastIPv6Address"] = string.Empty;
                    this["MulticastIPAddress"] = string.Empty;
                    this["MulticastPort"] = -1;

                    transactionScope.Complete();
                }
            }

            // Automatic multicast is on by default, with a TTL of 1, and the resolution defaults
            // to "4CIF".
            GenericConfigurationGuard<bool>("MulticastAuto", true);
            GenericConfigurationGuard<int>("MulticastTTL", 1);
            GenericConfigurationGuard<string>("Resolution", "4CIF");

            // From here on, the defaults depend on the codec after normalization. A null type
            // takes the first branch, and unknown codecs take the default branch.
            if (this["SkipRate"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    var oldOpt = this["VideoSourceType"];

                    if (oldOpt == null)
                        this["SkipRate"] = 1;
                    else
                    {
                        // For example, "mjpeg" gives 6, while "H264" in upper case falls to the
                        // default case and gives 1.
                        switch (oldOpt.ToString())
                        {
                            case "h264":
                                this["SkipRate"] = 1;
                                break;
                            case "h265":
                                this["SkipRate"] = 1;
                                break;
                            case "mjpeg":
                                // MJPEG keeps one frame in 6, while the other codecs keep every
                                // frame.
                                this["SkipRate"] = 6;
                                break;
                            default:
                                this["SkipRate"] = 1;
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            if (this["BitRate"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    var defVal = this["VideoSourceType"];

                    // With no type, the bit rate falls back to 1 rather than the 2 mbps used for
                    // unknown codecs.
                    if (defVal == null)
                        this["BitRate"] = 1;
                    else
                    {
                        // Only "mjpeg" gets a different value here, 1000000. The "h264", "h265"
                        // and default cases all give 2000000.
                        switch (defVal.ToString())
                        {
                            case "h264":
                                this["BitRate"] = 2000000; // 2 mbps
                                break;
                            case "h265":
                                this["BitRate"] = 2000000; // 2 mbps
                                break;
                            case "mjpeg": // mjpeg
                                this["BitRate"] = 1000000; // 1 mbps
                                break;
                            default:
                                this["BitRate"] = 2000000; // 2 mbps
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            if (this["Quality"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    var defVal = this["VideoSourceType"];

                    if (defVal == null)
                        this["Quality"] = 1;
                    else
                    {
                        // Like the other codec switches, this matches only the lower-case names
                        // that the normalization above writes.
                        switch (defVal.ToString())
                        {
                            case "h264":
                                this["Quality"] = 1;
                                break;
                            case "h265":
                                this["Quality"] = 1;
                                break;
                            case "mjpeg":
                                // MJPEG uses a quality of 85, and the other codecs use 1.
                                this["Quality"] = 85;
                                break;
                            default:
                                this["Quality"] = 1;
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            if (this["MinQp"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    var defVal = this["VideoSourceType"];

                    if (defVal == null)
                        this["MinQp"] = 16;
                    else
                    {
                        // Every branch writes 16, so the codec does not change MinQp. An "mjpeg"
                        // stream reaches the default case.
                        switch (defVal.ToString())
                        {
                            case "h264":
                                this["MinQp"] = 16;
                                break;
                            case "h265":
                                this["MinQp"] = 16;
                                break;
                            default:
                                this["MinQp"] = 16;
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            if (this["MaxQp"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    var defVal = this["VideoSourceType"];

                    // Unknown or missing codecs get a MaxQp of 16, equal to MinQp, while h264 and
                    // h265 get 51.
                    if (defVal == null)
                        this["MaxQp"] = 16;
                    else
                    {
                        // An "mjpeg" stream has no case here and reaches the default, so it ends
                        // with MinQp and MaxQp both at 16.
                        switch (defVal.ToString())
                        {
                            case "h264":
                                this["MaxQp"] = 51;
                                break;
                            case "h265":
                                this["MaxQp"] = 51;
                                break;
                            default:
                                this["MaxQp"] = 16;
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            if (this["IntraInterval"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    // The type read here has already been normalized, so a stored "mjpeg_1" is now
                    // "mjpeg" and gets 120.
                    var defVal = this["VideoSourceType"];

                    if (defVal == null)
                        this["IntraInterval"] = 30;
                    else
                    {
                        switch (defVal.ToString())
                        {
                            case "h264":
                                this["IntraInterval"] = 30;
                                break;
                            case "h265":
                                this["IntraInterval"] = 30;
                                break;
                            case "mjpeg":
                                // MJPEG uses an interval of 120, and the other codecs use 30.
                                this["IntraInterval"] = 120;
                                break;
                            default:
                                this["IntraInterval"] = 30;
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }

            // The brightness filter is off by default. Its region string holds two groups of four
            // zeros, separated by a semicolon, with threshold 0 and frame skip and keep of 1.
            GenericConfigurationGuard<string>("FrameFormat", "FRAME");
            GenericConfigurationGuard<bool>("BrightnessFilterEnable", false);
            GenericConfigurationGuard<string>("BrightnessFilterRoi", "(0,0,0,0);(0,0,0,0)");
            GenericConfigurationGuard<int>("BrightnessFilterThreshold", 0);
            GenericConfigurationGuard<int>("BrightnessFilterFrameSkip", 1);
            GenericConfigurationGuard<int>("BrightnessFilterFrameKeep", 1);

            if (this["GopStructure"] == null)
            {
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required))
                {
                    if (!Enlist(true))
                        throw new Exception("");

                    var defVal = this["VideoSourceType"];

                    if (defVal == null)
                        this["GopStructure"] = "IP";
                    else
                    {
                        // A missing type gets "IP" through the null branch above, and so does any
                        // name other than "mjpeg", such as "H265" in upper case.
                        switch (defVal.ToString())
                        {
                            case "h264":
                                this["GopStructure"] = "IP";
                                break;
                            case "h265":
                                this["GopStructure"] = "IP";
                                break;
                            case "mjpeg":
                                // MJPEG streams use intra frames only.
                                this["GopStructure"] = "I";
                                break;
                            default:
                                this["GopStructure"] = "IP";
                                break;
                        }
                    }

                    transactionScope.Complete();
                }
            }
        }
    }
}

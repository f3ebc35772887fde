/*
 * Converts between three ways of naming video sizes: the standard-definition names D1, 4CIF, VGA,
 * 2CIF and CIF; width-by-height strings such as 720x480; and input format codes such as 1080p30.
 * For named sizes the video standard picks the height: exactly NTSC selects 480 or 240 lines, and
 * any other value selects 576 or 288. GetNumericResolution is the shared parser behind the size
 * and aspect-ratio comparisons. The input-format methods map a code to a size or to a nominal
 * frame rate, and map a size plus a frame rate back to a code. Unrecognised names and codes fall
 * back to defaults, while malformed numbers make Convert throw.
 */
using System;

namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Provide a method to evaluate which resolution is bigger
    /// </summary>
    public class VideoHelper
    {
        /// <summary>
        /// An absolute tolerance on the width-to-height ratio, applied as an open interval in
        /// IsAspectRatioEqual.
        /// </summary>
        private const double ASPECT_RATIO_TOLERANCE = 0.1;
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private VideoHelper()
        {
        }

        /// <summary>
        /// Evaluate if resolution is bigger than another one.        
        /// </summary>
        /// <param name="std">NTSC or PAL</param>
        /// <param name="rez1">Resolution to evaluate</param>
        /// <param name="rez2">Secondary resolution to evaluate</param>
        /// <returns>returns true if resolution 1 is bigger that resolution 2.</returns>
        public static Boolean IsResolutionBigger(String std, String rez1, String rez2)
        {
            // Dimensions start at zero. A name that GetNumericResolution does not recognise
            // therefore compares as 0x0 and is never reported bigger.
            UInt32 w1 = 0;
            UInt32 h1 = 0;
            UInt32 w2 = 0;
            UInt32 h2 = 0;
            String localRez1 = rez1;
            String localRez2 = rez2;

            // Both first characters are read, so strings shorter than two characters throw. Only
            // names (strings not starting with two digits) are uppercased, because
            // GetNumericResolution matches names case-sensitively, so d1 must become D1.
            // Uppercasing 720x480 would turn the separator into X and stop it from being parsed.
            if (!Char.IsDigit(rez1[0]) || !Char.IsDigit(rez1[1]))
            {
                localRez1 = rez1.ToUpper();
            }

            if (!Char.IsDigit(rez2[0]) || !Char.IsDigit(rez2[1]))
            {
                localRez2 = rez2.ToUpper();
            }

            ///switch all to numeric resolution.
            GetNumericResolution(localRez1, std, ref w1, ref h1);
            GetNumericResolution(localRez2, std, ref w2, ref h2);

            ///Just for compare, force the resolution to be landscape and not portrait.
            if(w1 < h1)
            {
                var tmp = w1;
                w1 = h1;
                h1 = tmp;
            }
            if(w2 < h2)
            {
                var tmp = w2;
                w2 = h2;
                h2 = tmp;
            }
            // Bigger means larger in either dimension after orientation is normalised, so this is
            // not an ordering. 1280x720 against 960x960 is true (1280 > 960), and the reverse is
            // also true (960 > 720). Equal sizes give false, and portrait 480x720 counts as equal
            // to 720x480.
            if (w1 > w2 || h1 > h2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// evaluate if both resolution has the same Aspect Ratio.
        /// </summary>
        /// <param name="std">NTSC or PAL</param>
        /// <param name="rez1">Resolution to evaluate</param>
        /// <param name="rez2">Secondary resolution to evaluate</param>
        /// <returns>returns true if resolutions has the same Aspect Ratio.</returns>
        public static Boolean IsAspectRatioEqual(String std, String rez1, String rez2)
        {
            // The same w and h receive both resolutions. Unlike IsResolutionBigger, nothing is
            // uppercased or swapped to landscape, so names must already be upper case and a
            // portrait size yields the inverse ratio.
            UInt32 w = 0; 
            UInt32 h = 0;
       
            GetNumericResolution(rez1, std, ref w, ref h);

            ///Calculate AR for resolution 1.
            double ar1 = (double)w / h;
          
            GetNumericResolution(rez2, std, ref w, ref h);
                        
            ///Calculate AR for resolution 2.
            double ar2 = (double)w / h - ar1;

            // ar2 holds the difference of the two ratios, which must lie strictly between -0.1 and
            // 0.1. 720x480 (1.5) against 704x480 (about 1.467) differs by about 0.033 and counts
            // as equal; against 1280x720 (about 1.778) the difference is 0.278 and it does not. An
            // infinite or NaN difference from a zero height fails both tests and gives false.
            if (ar2 < ASPECT_RATIO_TOLERANCE && ar2 > (ASPECT_RATIO_TOLERANCE * -1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get resolution from a numeric resolution.
        /// </summary>
        /// <param name="rez">Resolution to evaluate</param>
        /// <param name="std">NTSC or PAL</param>
        /// <returns>resolution in D1, CIF, 4CIF, VGA or 2CIF.</returns>
        public static String GetLitteralResolution(String rez, String std)
        {
            // Without an x separator the result is null. Only the first two pieces are parsed, and
            // Convert.ToUInt32 throws on non-numeric text, so 1280x720p30 fails on the piece
            // 720p30.
            UInt32 h = 0;
            UInt32 w = 0;

            if (!rez.Contains("x"))
            {
                return null;
            }

            String[] splited = rez.Split('x');
            w = Convert.ToUInt32(splited[0]);
            h = Convert.ToUInt32(splited[1]);
            
            // A name matches only on its width plus the height for the standard: NTSC needs 480 or
            // 240 lines, and every other standard needs 576 or 288. So 720x576 with NTSC is not D1
            // and falls through to null, and 1280x720 gives null under any standard.
            if (w == 720 && std.CompareTo("NTSC") == 0 && h == 480)
            {
                return "D1";
            }
            else if (w == 720 && std.CompareTo("NTSC") != 0 && h == 576)
            {
                return "D1";
            }
            else if (w == 704 && std.CompareTo("NTSC") == 0 && h == 480)
            {
                return "4CIF";
            }
            else if (w == 704 && std.CompareTo("NTSC") != 0 && h == 576)
            {
                return "4CIF";
            }
            else if (w == 640 && std.CompareTo("NTSC") == 0 && h == 480)
            {
                return "VGA";
            }
            else if (w == 640 && std.CompareTo("NTSC") != 0 && h == 576)
            {
                return "VGA";
            }
            else if (w == 704 && std.CompareTo("NTSC") == 0 && h == 240)
            {
                return "2CIF";
            }
            else if (w == 704 && std.CompareTo("NTSC") != 0 && h == 288)
            {
                return "2CIF";
            }
            else if (w == 352 && std.CompareTo("NTSC") == 0 && h == 240)
            {
                return "CIF";
            }
            else if (w == 352 && std.CompareTo("NTSC") != 0 && h == 288)
            {
                return "CIF";
            }

            return null;
        }

        /// <summary>
        /// Get literal resolution from a numeric resolution (wxh) for original resolution.
        /// </summary>
        /// <param name="rez">Resolution to evaluate</param>
        /// <returns>resolution in D1, CIF, 4CIF, VGA or 2CIF.</returns>
        public static String GetLitteralResolution(String rez)
        {
            // This overload ignores the standard and accepts either height for each name,
            // answering String.Empty rather than null when nothing matches.
            UInt32 h = 0;
            UInt32 w = 0;

            // A missing separator gives String.Empty. Otherwise parsing follows the other overload
            // and throws on non-numeric pieces.
            if (!rez.Contains("x"))
            {
                return String.Empty;
            }

            String[] splitted = rez.Split('x');
            w = Convert.ToUInt32(splitted[0]);
            h = Convert.ToUInt32(splitted[1]);

            if (w == 720)
            {
                if ((h == 480) || (h == 576))
                {
                    return "D1";
                }
            }

            if (w == 704)
            {
                if ((h == 480) || (h == 576))
                {
                    return "4CIF";
                }
            }

            if (w == 640)
            {
                if ((h == 480) || (h == 576))
                {
                    return "VGA";
                }
            }

            // Width 704 is tested a second time because 4CIF and 2CIF share it. Only 240 or 288
            // lines reach this branch, so 704x288 gives 2CIF.
            if (w == 704)
            {
                if ((h == 240) || (h == 288))
                {
                    return "2CIF";
                }
            }

            if (w == 352)
            {
                if ((h == 240) || (h == 288))
                {
                    return "CIF";
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Get numeric resolution for any resolution name.
        /// </summary>
        /// <param name="rez">Resolution to evaluate</param>
        /// <param name="std">NTSC or PAL</param>
        /// <param name="width">returns width of resolution</param>
        /// <param name="height">returns height of resolution</param>
        public static void GetNumericResolution(String rez, String std, ref UInt32 width, ref UInt32 height)
        {
            // Both x and p act as separators and empty pieces are dropped. 1920x1080p30 splits
            // into 1920, 1080 and 30, giving 1920 by 1080 with the rate ignored. A string with an
            // x but fewer than two pieces, such as x480, leaves width and height unchanged.
            if (rez.Contains("x"))
            {
                String[] splited = rez.Split(new char[] {'x', 'p'}, StringSplitOptions.RemoveEmptyEntries);
                if (splited.Length >= 2)
                {
                    width = Convert.ToUInt32(splited[0]);
                    height = Convert.ToUInt32(splited[1]);
                    return;
                }
            }
            else
            {
                // Names are matched exactly and with case. A code such as 1080p has no x and
                // matches no name, so width and height keep the values the caller passed in.
                if (rez.CompareTo("D1") == 0)
                {
                    width = 720;
                    // std is dereferenced here, so it cannot be null for a matched name. Any value
                    // other than exactly NTSC, including PAL or lower-case ntsc, gives the
                    // 576-line height.
                    if (std.CompareTo("NTSC") == 0)
                    {
                        height = 480;
                    }
                    else
                    {
                        height = 576;
                    }
                    return;
                }
                else if (rez.CompareTo("4CIF") == 0)
                {
                    width = 704;
                    if (std.CompareTo("NTSC") == 0)
                    {
                        height = 480;
                    }
                    else
                    {
                        height = 576;
                    }
                    return;
                }
                else if (rez.CompareTo("VGA") == 0)
                {
                    width = 640;
                    if (std.CompareTo("NTSC") == 0)
                    {
                        height = 480;
                    }
                    else
                    {
                        height = 576;
                    }
                    return;
                }
                else if (rez.CompareTo("2CIF") == 0)
                {
                    // 2CIF keeps the 4CIF width of 704 but halves the line count: 240 for NTSC,
                    // 288 otherwise.
                    width = 704;
                    if (std.CompareTo("NTSC") == 0)
                    {
                        height = 240;
                    }
                    else
                    {
                        height = 288;
                    }
                    return;
                }
                else if (rez.CompareTo("CIF") == 0)
                {
                    // CIF halves both 4CIF dimensions: 704 by 480 becomes 352 by 240 for NTSC, and
                    // 352 by 288 otherwise.
                    width = 352;
                    if (std.CompareTo("NTSC") == 0)
                    {
                        height = 240;
                    }
                    else
                    {
                        height = 288;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Gives the nominal framerate for a given HD source format
        /// </summary>
        /// <param name="sensorFormat">The source format (e.g.: 1080p30)</param>
        /// <returns>The framerate in frames/sec.</returns>
        public static double GetHDSourceFrameRate(string sensorFormat)
        {
            // Codes are compared exactly, case included. Any unlisted code, including null, keeps
            // this 30 fps default, so the explicit 30 fps branches below return the same value the
            // default would.
            double framerate = 30;
            // A bare 720p or 1080p means 60 fps, while a numeric suffix gives the rate directly:
            // 720p50 is 50 and 1080p25 is 25.
            if (string.Compare(sensorFormat, "720p") == 0)
            {
                framerate = 60;
            }
            else if (string.Compare(sensorFormat, "720p50") == 0)
            {
                framerate = 50;
            }
            else if (string.Compare(sensorFormat, "720p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "720p25") == 0)
            {
                framerate = 25;
            }
            else if (string.Compare(sensorFormat, "1080p") == 0)
            {
                framerate = 60;
            }
            else if (string.Compare(sensorFormat, "1080i") == 0)
            {
                // Interlaced codes give half the matching progressive rate: 1080i is 30 and
                // 1080i50 is 25.
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1080p50") == 0)
            {
                framerate = 50;
            }
            else if (string.Compare(sensorFormat, "1080i50") == 0)
            {
                framerate = 25;
            }
            else if (string.Compare(sensorFormat, "1080p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1080p25") == 0)
            {
                framerate = 25;
            }
            else if (string.Compare(sensorFormat, "1600x1200") == 0)
            {
                framerate = 30;
            }
           else if (string.Compare(sensorFormat, "1600x1200p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1600x1200p25") == 0)
            {
                framerate = 25;
            }
            else if (string.Compare(sensorFormat, "2592x1944") == 0)
            {
                // The bare large-sensor codes 2592x1944, 3264x2448 and 4128x3096 give 5 fps, while
                // 3264x2448p30 gives 30.
                framerate = 5;
            }
           else if (string.Compare(sensorFormat, "3264x2448") == 0)
            {
                framerate = 5;
            }
            else if (string.Compare(sensorFormat, "3264x2448p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "4128x3096") == 0)
            {
                framerate = 5;
            }
            else if (string.Compare(sensorFormat, "1080p15") == 0)
            {
                framerate = 15;
            }
            else if (string.Compare(sensorFormat, "640x512p60") == 0)
            {
                // The 640x512 and 640x480 codes always carry an explicit suffix, and that number
                // is returned as the rate.
                framerate = 60;
            }
            else if (string.Compare(sensorFormat, "640x512p50") == 0)
            {
                framerate = 50;
            }
            else if (string.Compare(sensorFormat, "640x512p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "640x512p25") == 0)
            {
                framerate = 25;
            }
            else if (string.Compare(sensorFormat, "640x480p60") == 0)
            {
                framerate = 60;
            }
            else if (string.Compare(sensorFormat, "640x480p50") == 0)
            {
                framerate = 50;
            }
            else if (string.Compare(sensorFormat, "640x480p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "640x480p25") == 0)
            {
                framerate = 25;
            }
            //4K
            else if (string.Compare(sensorFormat, "3840x2160") == 0)
            {
                // The bare 3840x2160 code gives 30 fps and the p29 variant also maps to 30. A p30
                // code has no branch and reaches the same 30 through the default.
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "3840x2160p29") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "3840x2160p25") == 0)
            {
                framerate = 25;
            }
            else if (string.Compare(sensorFormat, "3040x2528") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "960x720") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "480i") == 0)
            {
                // 480i and 576i both give 30 fps, whatever their line count.
                framerate = 30;
            }
            else if( string.Compare(sensorFormat, "576i") == 0)
            {
                framerate = 30;
            }
            else if( string.Compare(sensorFormat, "2048x1536")== 0)
            {
                // The remaining unsuffixed width-by-height codes, square and portrait sizes
                // included, all give 30 fps, as does 1920x1440p30.
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "2448x3264") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1536x2048") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "2880x2880") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "2448x2448") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "2048x2048") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1536x1536") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1024x1024") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "800x800") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "3000x4000") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "4000x3000") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "1920x1440p30") == 0)
            {
                framerate = 30;
            }
            else if (string.Compare(sensorFormat, "3072x3072") == 0)
            {
                framerate = 30;
            }
            return framerate;
        }

        /// <summary>
        /// Returns a capture resolution given whether the device is HD and its video input format
        /// </summary>
        /// <param name="isHd">True if the device is HD, false otherwise</param>
        /// <param name="DigitalFormat">Digital Input format</param>
        /// <returns>a capture resolution</returns>
        public static string GetCaptureResolution(bool isHd, string DigitalFormat)
        {
            // Non-HD devices always get the name D1, and the format is not consulted. HD devices
            // get a width-by-height string from the format, or an empty string for an unknown
            // format. Callers may therefore receive either a name or a size string.
            string resolution = string.Empty;
            if (isHd)
            {
                resolution = GetResolutionFromDigitalInputFormat(DigitalFormat);
            }
            else
            {
                resolution = "D1";
            }
            return resolution;
        }

        /// <summary>
        /// returns the sensor resolution given the sensor/input format
        /// </summary>
        /// <param name="sensorResolution">camera sensor resolution</param>
        /// <returns>sensor resolution</returns>
        public static string GetResolutionFromDigitalInputFormat(string sensorResolution)
        {
            // Drops the rate or scan suffix so that every variant of one size maps to a single
            // width-by-height string: 1080i50 and 1080p15 both give 1920x1080. Case labels are
            // exact and case-sensitive; anything else, including null, reaches the default and
            // gives an empty string.
            string resolution = string.Empty;
            switch (sensorResolution)
            {
                case "720p":
                case "720p50":
                case "720p30":
                case "720p25":
                    resolution = "1280x720";
                    break;
                case "1080p":
                case "1080i":
                case "1080p50":
                case "1080i50":
                case "1080p30":
                case "1080p25":
                case "1080p15":
                    resolution = "1920x1080";
                    break;
                case "1600x1200":
                case "1600x1200p30":
                case "1600x1200p25":
                    resolution = "1600x1200";
                    break;
                // Sizes given without a suffix map to themselves. These identity cases keep them
                // from falling into the empty default.
                case "2592x1944":
                    resolution = "2592x1944";
                    break;
                case "3264x2448":
                case "3264x2448p30":
                    resolution = "3264x2448";
                    break;
                case "4128x3096":
                    resolution = "4128x3096";
                    break;
                case "640x512p60":
                case "640x512p50":
                case "640x512p30":
                case "640x512p25":
                    resolution = "640x512";
                    break;
                case "640x480p60":
                case "640x480p50":
                case "640x480p30":
                case "640x480p25":
                    resolution = "640x480";
                    break;
                //4K
                case "3840x2160":
                case "3840x2160p30":
                case "3840x2160p29":
                case "3840x2160p25":
                    resolution = "3840x2160";
                    break;
                case "3040x2528":
                    resolution = "3040x2528";
                    break;
                case "2096x1744":
                    resolution = "2096x1744";
                    break;
                case "960x720":
                    resolution = "960x720";
                    break;
                // The interlaced standard-definition codes map to the D1 sizes: 480i to 720x480
                // and 576i to 720x576.
                case "480i":
                    resolution = "720x480";
                    break;
                case "576i":
                    resolution = "720x576";
                    break;
                case "2048x1536":
                case "2048x1536p30":
                    resolution = "2048x1536";
                    break;
                case "2448x3264":
                    resolution = "2448x3264";
                    break;
                case "1536x2048":
                    resolution = "1536x2048";
                    break;
                case "2880x2880":
                    resolution = "2880x2880";
                    break;
                case "2448x2448":
                    resolution = "2448x2448";
                    break;
                case "2048x2048":
                    resolution = "2048x2048";
                    break;
                case "1536x1536":
                    resolution = "1536x1536";
                    break;
                case "1024x1024":
                    resolution = "1024x1024";
                    break;
                case "800x800":
                    resolution = "800x800";
                    break;
                case "3000x4000":
                    resolution = "3000x4000";
                    break;
                case "4000x3000":
                case "4000x3000p30":
                    resolution = "4000x3000";
                    break;
                // 4096x3072 is accepted only with the p30 suffix; the bare code has no case and
                // gives an empty string.
                case "4096x3072p30":
                    resolution = "4096x3072";
                    break;
                case "1920x1440p30":
                    resolution = "1920x1440";
                    break;
                case "3072x3072":
                    resolution = "3072x3072";
                    break;
                case "2096x1936":
                    resolution = "2096x1936";
                    break;
                case "1680x1544":
                    resolution = "1680x1544";
                    break;
                case "1936x1472p30":
                case "1936x1472p60":
                    resolution = "1936x1472";
                    break;
                case "1408x1056p30":
                case "1408x1056p60":
                    resolution = "1408x1056";
                    break;
                case "1280x1024p30":
                    resolution = "1280x1024";
                    break;
                case "1280x960p30":
                case "1280x960p60":
                    resolution = "1280x960";
                    break;
                default:
                    resolution = string.Empty;
                    break;
            }
            return resolution;
        }

        /// <summary>
        /// Returns what the Digital Input Format (from cms) would be given its resolution and
        /// framerate - for use with GenICam camera format selector
        /// </summary>
        /// <param name="sensorResolution">Sensor resolution</param>
        /// <param name="sensorFramerate">Sensor framerate</param>
        /// <returns>Digital Input Format</returns>
        public static string GetDigitalInputFormatFromResolution(string sensorResolution, uint sensorFramerate)
        {
            // Works roughly in reverse of GetResolutionFromDigitalInputFormat: the size picks a
            // family and the frame rate picks its suffix. For example, 1920x1080 at 25 gives
            // 1080p25, which maps back to 1920x1080 and, in GetHDSourceFrameRate, to 25 fps.
            string digitalInputFormat = string.Empty;

            switch (sensorResolution)
            {
                case "1280x720":
                    switch (sensorFramerate)
                    {
                        case 50:
                            digitalInputFormat = "720p50";
                            break;
                        case 25:
                            digitalInputFormat = "720p25";
                            break;
                        case 30:
                            digitalInputFormat = "720p30";
                            break;
                        // An unlisted rate falls back to the bare code, which GetHDSourceFrameRate
                        // reads as 60 fps. 1920x1080 at 60 below likewise gives the bare 1080p.
                        default:
                            digitalInputFormat = "720p";
                            break;
                    }
                    break;
                case "1920x1080":
                    switch (sensorFramerate)
                    {
                        case 50:
                            digitalInputFormat = "1080p50";
                            break;
                        case 25:
                            digitalInputFormat = "1080p25";
                            break;
                        case 30:
                            digitalInputFormat = "1080p30";
                            break;
                        case 15:
                            digitalInputFormat = "1080p15";
                            break;
                        default:
                            digitalInputFormat = "1080p";
                            break;
                    }
                    break;
                case "1600x1200":
                    switch (sensorFramerate)
                    {
                        case 25:
                            digitalInputFormat = "1600x1200p25";
                            break;
                        case 30:
                            digitalInputFormat = "1600x1200p30";
                            break;
                        default:
                            digitalInputFormat = "1600x1200";
                            break;
                    }
                    break;
                case "2592x1944":
                    digitalInputFormat = "2592x1944";
                    break;
                case "3264x2448":
                    switch (sensorFramerate)
                    {
                        // Both 5 fps and any unlisted rate give the bare code; only 30 selects the
                        // p30 variant.
                        case 5:
                            digitalInputFormat = "3264x2448";
                            break;
                        case 30:
                            digitalInputFormat = "3264x2448p30";
                            break;
                        default:
                            digitalInputFormat = "3264x2448";
                            break;
                    }
                    break;
                case "4128x3096":
                    digitalInputFormat = "4128x3096";
                    break;
                case "640x512":
                    switch (sensorFramerate)
                    {
                        case 30:
                            digitalInputFormat = "640x512p30";
                            break;
                        case 60:
                            digitalInputFormat = "640x512p60";
                            break;
                        case 25:
                            digitalInputFormat = "640x512p25";
                            break;
                        case 50:
                            digitalInputFormat = "640x512p50";
                            break;
                        // For the 640-wide sizes an unlisted rate falls back to the p30 code
                        // rather than to a bare code.
                        default:
                            digitalInputFormat = "640x512p30";
                            break;
                    }
                    break;
                case "640x480":
                    switch (sensorFramerate)
                    {
                        case 30:
                            digitalInputFormat = "640x480p30";
                            break;
                        case 60:
                            digitalInputFormat = "640x480p60";
                            break;
                        case 25:
                            digitalInputFormat = "640x480p25";
                            break;
                        case 50:
                            digitalInputFormat = "640x480p50";
                            break;
                        default:
                            digitalInputFormat = "640x480p30";
                            break;
                    }
                    break;
                //4K
                case "3840x2160":
                    // This inner switch has no default. 60 fps gives the bare 3840x2160 code, 30
                    // and 25 give their suffixed codes, and any other rate leaves the empty string
                    // set at the top. 2048x1536 below behaves the same, with 60 giving its bare
                    // code.
                    switch(sensorFramerate)
                    {
                        case 30:
                            digitalInputFormat = "3840x2160p30";
                            break;
                        case 25:
                            digitalInputFormat = "3840x2160p25";
                            break;
                        case 60:
                            digitalInputFormat = "3840x2160";
                            break;
                    }
                    break;
                case "3040x2528":
                    digitalInputFormat = "3040x2528";
                    break;
                case "960x720":
                    digitalInputFormat = "960x720";
                    break;
                // Standard-definition sizes map back to the interlaced codes whatever the frame
                // rate: 720x480 to 480i and 720x576 to 576i.
                case "720x480":
                    digitalInputFormat = "480i";
                    break;
                case "720x576":
                    digitalInputFormat = "576i";
                    break;
                case "2048x1536":
                    switch(sensorFramerate)
                    {
                        case 30: digitalInputFormat = "2048x1536p30"; break;
                        case 60: digitalInputFormat = "2048x1536"; break;
                    }
                    break;
                case "2448x3264":
                    digitalInputFormat = "2448x3264";
                    break;
                case "1536x2048":
                    digitalInputFormat = "1536x2048";
                    break;
                case "2880x2880":
                    digitalInputFormat = "2880x2880";
                    break;
                case "2448x2448":
                    digitalInputFormat = "2448x2448";
                    break;
                case "2048x2048":
                    digitalInputFormat = "2048x2048";
                    break;
                case "1536x1536":
                    digitalInputFormat = "1536x1536";
                    break;
                case "1024x1024":
                    digitalInputFormat = "1024x1024";
                    break;
                case "800x800":
                    digitalInputFormat = "800x800";
                    break;
                case "3000x4000":
                    digitalInputFormat = "3000x4000";
                    break;
                case "4000x3000":
                    digitalInputFormat = "4000x3000";
                    break;
                // 1920x1440 always gets the p30 code, as 1280x1024 does further down, regardless
                // of the rate passed.
                case "1920x1440":
                    digitalInputFormat = "1920x1440p30";
                    break;
                case "3072x3072":
                    digitalInputFormat = "3072x3072";
                    break;
                case "2096x1936":
                    digitalInputFormat = "2096x1936";
                    break;
                case "1680x1544":
                    digitalInputFormat = "1680x1544";
                    break;
                case "1936x1472":
                    // Only exactly 30 selects p30; every other rate, including 0 or 25, selects
                    // p60.
                    digitalInputFormat = (sensorFramerate == 30) ? "1936x1472p30" : "1936x1472p60";
                    break;
                case "1408x1056":
                    digitalInputFormat = (sensorFramerate == 30) ? "1408x1056p30" : "1408x1056p60";
                    break;
                case "1280x1024":
                    digitalInputFormat = "1280x1024p30";
                    break;
                case "1280x960":
                    digitalInputFormat = (sensorFramerate == 30) ? "1280x960p30" : "1280x960p60";
                    break;
                // Sizes without a case here give an empty string, including 2096x1744 and
                // 4096x3072, which the forward mapping accepts.
                default:
                    digitalInputFormat = string.Empty;
                    break;
            }

            return digitalInputFormat;
        }

        /// <summary>
        /// Returs what the Analog Input Format (from the cms) would be given its resolution and NTSC/PAL designation
        /// </summary>
        /// <param name="ntsc">NTSC value</param>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>
        public static void GetAnalogInputFormat(bool ntsc, out int width, out int height)
        {
            // The width is always 720 and only the line count follows the flag: 480 for NTSC and
            // 576 otherwise, the same D1 sizes that GetNumericResolution returns.
            if (ntsc)
            {
                width = 720;
                height = 480;
            }
            else
            {
                width = 720;
                height = 576;
            }
        }
    }
}

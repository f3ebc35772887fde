namespace Ion.Services.Media
{
    /// <summary>
    /// This is a collection of constants to use when specifying a video format
    /// </summary>
    public sealed class VideoFormatConstants
    {
        // For our own internal use ONLY!
        // Do not break up the formats since these are used
        // in as pattern matching for widthXheight in the form #X# 
        // and this is how they are put into the config file

        #region HD Formats
        /// <summary>
        /// The constant for 1280x720
        /// </summary>
        public const string Format720p = "720p";
        /// <summary>
        /// The constant for 1280x720p50
        /// </summary>
        public const string Format720p50 = "720p50";
        /// <summary>
        /// The constant for 1280x720P30
        /// </summary>
        public const string Format720p30 = "720p30";
        /// <summary>
        /// The constant for 1280x720p25
        /// </summary>
        public const string Format720p25 = "720p25";
        /// <summary>
        /// The constant for 1920x1080p
        /// </summary>
        public const string Format1080p = "1080p";
        /// <summary>
        /// The constant for 1920x1080i
        /// </summary>
        public const string Format1080i = "1080i";
        /// <summary>
        /// The constant for 1920x1080p50
        /// </summary>
        public const string Format1080p50 = "1080p50";
        /// <summary>
        /// The constant for 1920x1080i50
        /// </summary>
        public const string Format1080i50 = "1080i50";
        /// <summary>
        /// The constant for 1920x1080p30
        /// </summary>
        public const string Format1080p30 = "1080p30";
        /// <summary>
        /// The constant for 1920x1080p25
        /// </summary>
        public const string Format1080p25 = "1080p25";
        /// <summary>
        /// The constant for 1920x1080p15
        /// </summary>
        public const string Format1080p15 = "1080p15";

        // SXGA
        /// <summary>
        /// The constant for 1600x1200
        /// </summary>
        public const string Format1600per1200 = "1600x1200";
        /// <summary>
        /// The constant for 1600x1200p30
        /// </summary>
        public const string Format1600per1200p30 = "1600x1200p30";
        /// <summary>
        /// The constant for 1600x1200p25
        /// </summary>
        public const string Format1600per1200p25 = "1600x1200p25";
        #endregion // End HD formats

        #region Quadview or 4k(Quad HD) Formats
        /// <summary>
        /// The format for 1920x1080. Full 1080p
        /// </summary>
        public const string Format1920per1080 = "1920x1080";
        /// <summary>
        /// The format for 2592x1944. Full 4:3
        /// </summary>
        public const string Format2592per1944 = "2592x1944";
        /// <summary>
        /// The format for 3264x2448. Full 4:3
        /// </summary>
        public const string Format3264per2448 = "3264x2448";
        /// <summary>
        /// The format for 4128x3096. Full 4:3
        /// </summary>
        public const string Format4128per3096 = "4128x3096";
        /// <summary>
        /// The format for 2096x1744.
        /// </summary>
        public const string Format2096per1744 = "2096x1744";
        #endregion // end quad hd

        #region nSight formats
        /// <summary>
        /// The constant for 640x512p60
        /// </summary>
        public const string Format640per512p60 = "640x512p60";
        /// <summary>
        /// The constant for 640x512p50
        /// </summary>
        public const string Format640per512p50 = "640x512p50";
        /// <summary>
        /// The constant for 640x512p30
        /// </summary>
        public const string Format640per512p30 = "640x512p30";
        /// <summary>
        /// The constant for 640x512p25
        /// </summary>
        public const string Format640per512p25 = "640x512p25";
        /// <summary>
        /// The constant for 640x480p60
        /// </summary>
        public const string Format640per480p60 = "640x480p60";
        /// <summary>
        /// The constant for 640x480p50
        /// </summary>
        public const string Format640per480p50 = "640x480p50";
        /// <summary>
        /// The constant for 640x480p30
        /// </summary>
        public const string Format640per480p30 = "640x480p30";
        /// <summary>
        /// The constant for 640x480p25
        /// </summary>
        public const string Format640per480p25 = "640x480p25";
        #endregion // End nSight

        #region 4k
        /// <summary>
        /// This string defines a 4K video format 
        /// </summary>
        public const string Format3840per2160 = "3840x2160";
        #endregion

        #region micropix formats
        /// <summary>
        /// The constant for 320x256
        /// </summary>
        public const string Format320per256 = "320x256";
        /// <summary>
        /// The constant for 3040x2528
        /// </summary>
        public const string Format3040per2528 = "3040x2528";

        #endregion // End micropix formats

        #region DMW Formats
        /// <summary>
        /// The constant for 960x720
        /// </summary>
        public const string Format960per720 = "960x720";
        /// <summary>
        /// The constant for 480i
        /// </summary>
        public const string Format480i = "480i";
        /// <summary>
        /// The constant for 576i
        /// </summary>
        public const string Format576i = "576i";
        #endregion // End DMW Formats

        /// <summary>
        /// Same 3840x2160 size as Format3840per2160, with a frame rate suffix; keep the #x# prefix
        /// unbroken so width and height can still be pattern matched from the string.
        /// </summary>
        public const string Format3840per2160p29 = "3840x2160p29";
        /// <summary>
        /// Differs from the p29 constant only in the trailing frame rate; both map to the same
        /// width and height.
        /// </summary>
        public const string Format3840per2160p25 = "3840x2160p25";

        /// <summary>
        /// Plain width x height string with no rate suffix, stored as is in the config file.
        /// </summary>
        public const string Format2048per1536 = "2048x1536";

        /// <summary>
        /// Portrait counterpart of Format3264per2448, with width and height swapped; code that
        /// reads the string as width then height gets a taller than wide frame.
        /// </summary>
        public const string Format2448per3264 = "2448x3264";
        /// <summary>
        /// Portrait counterpart of Format2048per1536; keep the width first order so a #x# match
        /// yields width 1536 and height 2048.
        /// </summary>
        public const string Format1536per2048 = "1536x2048";

        #region FLIR micro calibur
        /// <summary>
        /// Square formats: width equals height, so comparing by width or by height gives the same
        /// order among these.
        /// </summary>
        public const string Format2880per2880 = "2880x2880";
        public const string Format2448per2448 = "2448x2448";
        public const string Format2048per2048 = "2048x2048";
        public const string Format1536per1536 = "1536x1536";
        /// <summary>
        /// Smallest of the square formats in this region; 1024 x 1024 gives 1,048,576 pixels.
        /// </summary>
        public const string Format1024per1024 = "1024x1024";

        #endregion

        #region NDAA 2024 compliant formats
        /// <summary>
        /// Square format, 800 x 800 = 640,000 pixels, smaller than the 640x512 and 640x480 formats
        /// only by neither width nor height, so size comparisons that use one axis can rank it
        /// differently from pixel count.
        /// </summary>
        public const string Format800per800 = "800x800";
        /// <summary>
        /// 4:3 landscape, 4000 x 3000 = 12,000,000 pixels; the portrait form follows with the
        /// numbers swapped.
        /// </summary>
        public const string Format4000per3000 = "4000x3000";
        /// <summary>
        /// Portrait form of Format4000per3000; matching the string must keep 3000 as width and 4000
        /// as height.
        /// </summary>
        public const string Format3000per4000= "3000x4000";

        #endregion
    }
}

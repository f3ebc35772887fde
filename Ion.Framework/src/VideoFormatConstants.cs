/*
 * Gathers video format names as const strings in two styles: line-count names such as "720p" or
 * "1080i", and WIDTHxHEIGHT names, some with a "p" and a rate number added. Being const, each
 * value is copied into calling assemblies at compile time, so changing one takes effect only after
 * those assemblies are rebuilt. Regions group the entries by resolution.
 */
namespace Ion.Framework
{
    /// <summary>
    /// Definition of the input format (1080p, 720p@60fps, etc.) used by video encoders.
    /// </summary>
    public sealed class VideoFormatConstants
    {
        #region 720p Formats
        /// <summary>
        /// The bare "720p" is a separate string from the rate forms below; a text comparison does
        /// not treat "720p" as equal to "720p50".
        /// </summary>
        public const string Format720p = "720p";
        public const string Format720p50 = "720p50";
        public const string Format720p30 = "720p30";
        public const string Format720p25 = "720p25";
        #endregion

        #region 1080p Formats
        public const string Format1080p = "1080p";
        /// <summary>
        /// Interlaced forms use "i" where progressive ones use "p", so 1080i and 1080p are distinct
        /// values.
        /// </summary>
        public const string Format1080i = "1080i";
        public const string Format1080p50 = "1080p50";
        public const string Format1080i50 = "1080i50";
        public const string Format1080p30 = "1080p30";
        public const string Format1080p25 = "1080p25";
        public const string Format1080p15 = "1080p15";
        #endregion

        #region 1600x1200 FORMART
        /// <summary>
        /// Field names spell the "x" as "per", e.g. Format1600per1200 holds "1600x1200".
        /// </summary>
        public const string Format1600per1200 = "1600x1200";
        public const string Format1600per1200p30 = "1600x1200p30";
        public const string Format1600per1200p25 = "1600x1200p25";
        #endregion

        #region 1920x1080 FORMART
        /// <summary>
        /// This is a separate string from "1080p" above; nothing in this class maps one form to the
        /// other.
        /// </summary>
        public const string Format1920per1080 = "1920x1080";
        #endregion

        #region 1920X1440 FORMART
        public const string Format1920per1440p30 = "1920x1440p30";
        #endregion

        #region 3264x2448 FORMART
        /// <summary>
        /// The region label for 3264x2448 appears twice in this class; this region holds the rate
        /// form and the later one holds the bare form.
        /// </summary>
        public const string Format3264per2448p30 = "3264x2448p30";
        #endregion

        #region 2592x1944 FORMART
        public const string Format2592per1944 = "2592x1944";
        #endregion

        #region 2592x1458 FORMART
        public const string Format2592per1458 = "2592x1458";
        #endregion

        #region 1296x972 FORMART
        public const string Format1296per972 = "1296x972";
        #endregion

        #region 3264x2448 FORMART
        public const string Format3264per2448 = "3264x2448";
        #endregion

        #region 4128x3096 FORMART
        public const string Format4128per3096 = "4128x3096";
        #endregion

        #region 2096x1744 FORMART
        public const string Format2096per1744 = "2096x1744";
        #endregion

        #region 640x512 FORMAT
        /// <summary>
        /// At 640x512 and 640x480 each rate has its own constant, from p60 down to p25.
        /// </summary>
        public const string Format640per512p60 = "640x512p60";
        public const string Format640per512p50 = "640x512p50";
        public const string Format640per512p30 = "640x512p30";
        public const string Format640per512p25 = "640x512p25";
        #endregion

        #region 640x480 FORMAT
        public const string Format640per480p60 = "640x480p60";
        public const string Format640per480p50 = "640x480p50";
        public const string Format640per480p30 = "640x480p30";
        public const string Format640per480p25 = "640x480p25";
        #endregion

        #region 3840x2160 FORMAT
        /// <summary>
        /// 3840x2160 appears bare here and with p29, p25 and p30 further down, giving four distinct
        /// strings.
        /// </summary>
        public const string Format3840per2160 = "3840x2160";
        #endregion

        #region 320 x 256 FORMAT
        public const string Format320per256 = "320x256";
        #endregion

        #region 3040 x 2528 FORMAT
        public const string Format3040per2528 = "3040x2528";
        #endregion

        #region 960 x 720 FORMAT
        public const string Format960per720 = "960x720";
        #endregion

        #region 480 INTERLACED
        /// <summary>
        /// 480i and 576i have no progressive or rate variants in this class.
        /// </summary>
        public const string Format480i = "480i";
        #endregion

        #region 576 INTERLACED
        public const string Format576i = "576i";
        #endregion

        #region 3840x1440 FORMART
        public const string Format3840per1440p30 = "3840x1440p30";
        #endregion

        #region 3840x2160p29 FORMART
        /// <summary>
        /// The suffix number varies by format: p29 here, and p25 and p30 in the next two regions.
        /// </summary>
        public const string Format3840per2160p29 = "3840x2160p29";
        #endregion

        #region 3840x2160p25 FORMART
        public const string Format3840per2160p25 = "3840x2160p25";
        #endregion

        #region 3840x2160p30 FORMART
        public const string Format3840per2160p30 = "3840x2160p30";
        #endregion

        #region 4096x2160p30 FORMART
        public const string Format4096per2160p30 = "4096x2160p30";
        #endregion

        #region 2048x1536p30 FORMART
        public const string Format2048per1536p30 = "2048x1536p30";
        #endregion

        #region 2688x1512p30 FORMART
        public const string Format2688per1512p30 = "2688x1512p30";
        #endregion

        #region 2048x1536 FORMART
        public const string Format2048per1536 = "2048x1536";
        #endregion

        #region 2448x3264 FORMART
        /// <summary>
        /// Width comes first, so "2448x3264" and "3264x2448" are distinct values, as are
        /// "1536x2048" and "2048x1536".
        /// </summary>
        public const string Format2448per3264 = "2448x3264";
        #endregion

        #region 1536x2048 FORMART
        public const string Format1536per2048 = "1536x2048";
        #endregion

        #region 2880x2880 FORMART
        /// <summary>
        /// From here down to 800x800 the formats have equal width and height.
        /// </summary>
        public const string Format2880per2880 = "2880x2880";
        #endregion

        #region 2448x2448 FORMART
        public const string Format2448per2448 = "2448x2448";
        #endregion

        #region 2048x2048 FORMART
        public const string Format2048per2048 = "2048x2048";
        #endregion

        #region 1536x1536 FORMART
        public const string Format1536per1536 = "1536x1536";
        #endregion

        #region 1024x1024 FORMART
        public const string Format1024per1024 = "1024x1024";
        #endregion

        #region 800x800 FORMART
        public const string Format800per800 = "800x800";
        #endregion

        #region 4000x3000 FORMART
        public const string Format4000per3000 = "4000x3000";
        #endregion

        #region 4000x3000p30 FORMART
        public const string Format4000per3000p30 = "4000x3000p30";
        #endregion

        #region 4096x3072p30 FORMART
        public const string Format4096per3072p30 = "4096x3072p30";
        #endregion

        #region 4096x3072 FORMART
        public const string Format4096per3072 = "4096x3072";
        #endregion

        #region 3000x4000 FORMART
        /// <summary>
        /// This has the same numbers as 4000x3000 in swapped order.
        /// </summary>
        public const string Format3000per4000 = "3000x4000";
        #endregion

        #region 3072x3072 FORMART
        public const string Format3072per3072 = "3072x3072";
        #endregion

        #region 2096x1936 FORMART
        public const string Format2096per1936 = "2096x1936";
        #endregion

        #region 1680 x 1544 Format
        public const string Format1680per1544 = "1680x1544";
        #endregion

        #region 1936X1472 Format
        /// <summary>
        /// 1936x1472, 1408x1056 and 1280x960 each come in p30 and p60 forms, while 1280x1024 has
        /// only p30.
        /// </summary>
        public const string Format1936per1472p30 = "1936x1472p30";
        public const string Format1936per1472p60 = "1936x1472p60";
        #endregion

        #region 1408X1056 Format
        public const string Format1408per1056p30 = "1408x1056p30";
        public const string Format1408per1056p60 = "1408x1056p60";
        #endregion

        #region 1280X1024 Format
        public const string Format1280per1024p30 = "1280x1024p30";
        #endregion

        #region 1280X960 Format
        public const string Format1280per960p30 = "1280x960p30";
        public const string Format1280per960p60 = "1280x960p60";
        #endregion

    }
}

/*
 * Declares two constant tables for media services. MediaServiceIdentifiers holds plain service
 * names, and MediaServiceCategories holds GUID-formatted category strings that pair with those
 * names by the Category suffix. Each value is a const, so it is compiled into every assembly that
 * uses it, and those assemblies must be rebuilt when a value changes.
 */
namespace Ion.Services.Media.Common
{
    /// <summary>
    /// RtspServerService, RtspClientService, SimpleRecorderService and MediaServicesProviders have
    /// no matching category constant; each of the other names pairs with the category constant that
    /// adds the Category suffix.
    /// </summary>
    public sealed class MediaServiceIdentifiers
    {
        public const string MediaServicesProviders = "MediaServicesProviders";

        public const string RtspServerService = "RtspServerService";
        public const string RtspClientService = "RtspClientService";
        public const string RecorderService = "RecorderService";
        public const string SimpleRecorderService = "SimpleRecorderService";
        public const string SimpleMediaIndexService = "SimpleMediaIndexService";
        public const string SimpleAudioPlaybackService = "SimpleMAudioPlaybackService";
        public const string VideoInputManagerService = "VideoInputManagerService";
        public const string VideoOutputManagerService = "VideoOutputManagerService";
        public const string AudioInputManagerService = "AudioInputManagerService";
        public const string AudioOutputManagerService = "AudioOutputManagerService";
        public const string POSService = "POSService";
        public const string VideoArchiveManagerService = "VideoArchiveManagerService";
        public const string VideoPlaybackService = "VideoPlaybackService";

        public const string JpegUploadService = "JpegUploadService";

        public const string LookDisplayService = "LookDisplayService";
        public const string DisplayManagerService = "DisplayManagerService";

        public const string DecoderUIControllerService = "DecoderUIControllerService";

        public const string SnapshotRecorderService = "SnapshotRecorderService";
    }

    /// <summary>
    /// Some values use lowercase hex letters and others uppercase, so ordinal string comparisons
    /// against stored GUID text depend on the letter case kept here.
    /// </summary>
    public sealed class MediaServiceCategories
    {
        public const string AudioInputManagerServiceCategory = "9734C346-5B79-4afd-B274-A1196D529CD7";
        public const string AudioOutputManagerServiceCategory = "BF7CD907-9537-480c-A441-84572E816C25";
        public const string VideoInputManagerServiceCategory = "FDA54087-E04C-4440-8ADE-279F5A90871B";
        public const string VideoOutputManagerServiceCategory = "CE58E4F8-24DC-4559-BEC6-08C739489F0D";

        public const string RecorderServiceCategory = "A9727246-98DF-4d03-84E7-2E3C916D7D42";
        /// <summary>
        /// Same value as RecorderServiceCategory, so a lookup by this value alone cannot tell the
        /// recorder and the simple media index apart.
        /// </summary>
        public const string SimpleMediaIndexServiceCategory = "A9727246-98DF-4d03-84E7-2E3C916D7D42";
        
        public const string POSServiceCategory = "E9AD8B58-9C47-4bdf-8270-4D4897EF0CFA";

        public const string VideoArchiveManagerServiceCategory = "74FA47D6-C30D-4b46-9BE7-296D60E830D7";
        public const string VideoPlaybackServiceCategory = "1733D522-70C8-4222-84A6-9A50653D8F20";

        public const string JpegUploadServiceCategory = "9F6B3F98-B25A-4708-BB26-75D79E223A33";

        /// <summary>
        /// Same value as VideoPlaybackServiceCategory, so matching on the category value treats
        /// video playback and simple audio playback as one category.
        /// </summary>
        public const string SimpleAudioPlaybackServiceCategory = "1733D522-70C8-4222-84A6-9A50653D8F20";
        public const string LookDisplayServiceCategory = "D1609C00-5D68-45A6-8B16-BBBD3DD25883"; 
        public const string DisplayManagerServiceCategory = "C91ACAF0-A36A-49C1-B2DE-98ED2E35C3E9";

        public const string DecoderUIControllerServiceCategory = "882D1B0E-FF18-42A4-829C-58AC551EC9BE";
        public const string SnapshotRecorderServiceCategory = "B4C7AE6B-36E4-4AAA-B4D2-9096CFF10DA5";
    }
}

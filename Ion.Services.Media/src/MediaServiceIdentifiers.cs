/*
 * Holds string constants for the media services: service identifier names, and in a second class,
 * category strings in GUID form.
 */
namespace Ion.Services.Media {
  public sealed class MediaServiceIdentifiers {

    /// <summary>
    /// Each value is the same text as its constant's name.
    /// </summary>
    public const string 
      MediaServicesProviders = "MediaServicesProviders",
      RtspServerService = "RtspServerService",
      RecorderService = "RecorderService",
      VideoInputManagerService = "VideoInputManagerService",
      VideoOutputManagerService = "VideoOutputManagerService",
      AudioInputManagerService = "AudioInputManagerService",
      AudioOutputManagerService = "AudioOutputManagerService",
      POSService = "POSService",
      VideoArchiveManagerService = "VideoArchiveManagerService",
      VideoPlaybackService = "VideoPlaybackService",
      JpegUploadService = "JpegUploadService";
  }

  public sealed class MediaServiceCategories {
    /// <summary>
    /// Nine category constants, matching by name each identifier above except
    /// MediaServicesProviders and RtspServerService.
    /// </summary>
    public const string
      AudioInputManagerServiceCategory = "9734C346-5B79-4afd-B274-A1196D529CD7",
      AudioOutputManagerServiceCategory = "BF7CD907-9537-480c-A441-84572E816C25",
      VideoInputManagerServiceCategory = "FDA54087-E04C-4440-8ADE-279F5A90871B",
      VideoOutputManagerServiceCategory = "CE58E4F8-24DC-4559-BEC6-08C739489F0D",
      RecorderServiceCategory = "A9727246-98DF-4d03-84E7-2E3C916D7D42",
      POSServiceCategory = "E9AD8B58-9C47-4bdf-8270-4D4897EF0CFA",
      VideoArchiveManagerServiceCategory = "74FA47D6-C30D-4b46-9BE7-296D60E830D7",
      VideoPlaybackServiceCategory = "1733D522-70C8-4222-84A6-9A50653D8F20",
      JpegUploadServiceCategory = "9F6B3F98-B25A-4708-BB26-75D79E223A33";
  }

}

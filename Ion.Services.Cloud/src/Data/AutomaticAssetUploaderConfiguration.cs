/*
 * Names the checkpoint keys for automatic uploads of videos, images and their metadata, and
 * registers a default for each in the configuration read from
 * AutomaticAssetUploaderConfiguration.xml. Each of the four kinds has a pair: a timestamp
 * checkpoint and a file checkpoint.
 */
using System;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Cloud.Data
{
    [XmlDataProvider("AutomaticAssetUploaderConfiguration.xml", "configuration.xsd")]
    public class AutomaticAssetUploaderConfiguration : Configuration
    {
        public static string LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY = "LastVideoMetadataUploadedCheckpoint";
        public static string LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY = "LastVideoMetadataUploadedFileCheckpoint";

        public static string LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY = "LastImageMetadataUploadedCheckpoint";
        public static string LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY = "LastImageMetadataUploadedFileCheckpoint";

        public static string LAST_VIDEO_UPLOADED_CHECKPOINT_KEY = "LastVideoUploadedCheckpoint";
        public static string LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY = "LastVideoUploadedFileCheckpoint";

        public static string LAST_IMAGE_UPLOADED_CHECKPOINT_KEY = "LastImageUploadedCheckpoint";
        public static string LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY = "LastImageUploadedFileCheckpoint";

        public AutomaticAssetUploaderConfiguration(Ion.Framework.Service.ConfigurationCreateInfo info) : base(info)
        {
            // Timestamp keys default to DateTime.MinValue converted to UTC and written in
            // round-trip "o" format; the paired file keys default to an empty string. Each pair is
            // registered through GenericConfigurationGuard with the type string.
            GenericConfigurationGuard<string>(LAST_VIDEO_METADATA_UPLOADED_CHECKPOINT_KEY, DateTime.MinValue.ToUniversalTime().ToString("o"));
            GenericConfigurationGuard<string>(LAST_VIDEO_METADATA_UPLOADED_FILE_CHECKPOINT_KEY, System.String.Empty);

            GenericConfigurationGuard<string>(LAST_VIDEO_UPLOADED_CHECKPOINT_KEY, DateTime.MinValue.ToUniversalTime().ToString("o"));
            GenericConfigurationGuard<string>(LAST_VIDEO_UPLOADED_FILE_CHECKPOINT_KEY, System.String.Empty);

            GenericConfigurationGuard<string>(LAST_IMAGE_METADATA_UPLOADED_CHECKPOINT_KEY, DateTime.MinValue.ToUniversalTime().ToString("o"));
            GenericConfigurationGuard<string>(LAST_IMAGE_METADATA_UPLOADED_FILE_CHECKPOINT_KEY, System.String.Empty);

            GenericConfigurationGuard<string>(LAST_IMAGE_UPLOADED_CHECKPOINT_KEY, DateTime.MinValue.ToUniversalTime().ToString("o"));
            GenericConfigurationGuard<string>(LAST_IMAGE_UPLOADED_FILE_CHECKPOINT_KEY, System.String.Empty);
        }
    }
}

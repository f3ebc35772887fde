/*
 * Desired recording settings: a single automatic-upload flag alongside Frequency, which defaults
 * to 900 and can be set from JSON.
 */
using Ion.Cloud.Client.Interfaces;
using System.Text.Json.Serialization;

namespace Ion.Cloud.Client.Capabilities.Properties.System.Media.Recording
{
    public class SystemMediaRecordingSettingsV1Desired : BaseDesiredProperty<SystemMediaRecordingSettingsV1Desired>
    {
        [JsonInclude]
        public override int Frequency { get; internal set; } = 900;

        public bool AutomaticUploadEnabled { get; set; }

        /// <summary>
        /// Copies the flag from src, then lets the base class apply the rest.
        /// </summary>
        internal override void Update(SystemMediaRecordingSettingsV1Desired src)
        {
            this.AutomaticUploadEnabled = src.AutomaticUploadEnabled;
            base.Update(src);
        }
    }
}

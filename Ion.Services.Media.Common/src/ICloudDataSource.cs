/*
 * A data source that can bind to a cloud service, with HD and SD Onvif profiles and cloud
 * connection and recording status.
 */
using Ion.Framework;
using Ion.OnVif.Client;

namespace Ion.Services.Media.Common
{
    public interface ICloudDataSource : IDataSource, IDeviceInfo
    {
        /// <summary>
        /// IDataSource also declares Name; one public property implements both.
        /// </summary>
        string Name { get; set; }
        bool CloudEnabled { get; }

        bool Bind();
        bool IsBound { get; }

        int UID { get; set; }
        int DeviceId { get; set; }

        Profile HDOnVifProfile { get; }
        Profile SDOnVifProfile { get; }
        
        CloudConnectionStatus CloudConnectionStatus { get; set; }
        CloudRecordingStatus CloudRecordingStatus { get; set; }

        bool ValidateConfiguration();

        void UpdateStatus();
    }
}

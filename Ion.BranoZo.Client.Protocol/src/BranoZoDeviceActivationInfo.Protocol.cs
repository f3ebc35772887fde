/*
 * Holds a device's activation flag, ids and ports, reading them from an activationinfo.json file
 * in a given folder and writing them back with Persist. The path-taking constructor fills the
 * properties from that file when it exists. Persist writes every public property as indented UTF-8
 * JSON to the same path.
 */
using System.IO;
using Newtonsoft.Json;
using Ion.Framework.Helpers;

namespace Ion.BranoZo.Client.Protocol
{
    using Encoding = System.Text.Encoding;

    public class BranoZoDeviceActivationInfo
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, which makes Persist do nothing;
        /// being a private field, it is not written into the JSON.
        /// </summary>
        private readonly string m_ActivationDeviceCachePath;

        public BranoZoDeviceActivationInfo()
        {
        }

        public BranoZoDeviceActivationInfo( string path )
        {
            m_ActivationDeviceCachePath = Path.Combine( path, "activationinfo.json" );
            // With no file present, all properties keep their defaults (false, null and 0).
            if ( File.Exists( m_ActivationDeviceCachePath ) )
            {
                try
                {
                    // The deserializer builds a separate instance through the parameterless
                    // constructor, so values are copied across one by one; an unreadable or
                    // malformed file is ignored and leaves the defaults in place.
                    BranoZoDeviceActivationInfo info = JsonConvert.DeserializeObject<BranoZoDeviceActivationInfo>(
                        File.ReadAllText( m_ActivationDeviceCachePath ) );
                    if ( info != null )
                    {
                        IsActive = info.IsActive;
                        OrganizationId = info.OrganizationId;
                        DeviceId = info.DeviceId;
                        HttpPort = info.HttpPort;
                        HttpsPort = info.HttpsPort;
                        BaseDeviceId = info.BaseDeviceId;
                    }
                }
                catch { }
            }
        }

        public bool IsActive { get; set; }

        public string OrganizationId { get; set; }

        public string DeviceId { get; set; }

        public int HttpPort { get; set; }

        public int HttpsPort { get; set; }

        public int BaseDeviceId { get; set; }

        public void Persist()
        {
            if ( !string.IsNullOrEmpty( m_ActivationDeviceCachePath ) )
            {
                // Serializes the public properties only, giving the same shape that the
                // path-taking constructor reads back.
                var info = JsonConvert.SerializeObject( this, Newtonsoft.Json.Formatting.Indented );
                using ( FileStream stream = TransactedFile.CreateFileStream( m_ActivationDeviceCachePath,
                    TransactedFile.CreationOption.CreateAlways ) )
                {
                    byte[] bytes = Encoding.UTF8.GetBytes( info );
                    stream.Write( bytes, 0, bytes.Length );
                }
            }
        }
    }
}

/*
 * Holds the identity, credentials and connection details of one device as plain settable
 * properties behind IDeviceInfo, with no validation or defaults, so each value stays exactly as
 * assigned.
 */
using System;
using Ion.Framework;

namespace Ion.OnVif.Discovery.Protocol
{
    internal class OnVifDeviceInfo : IDeviceInfo
    {
        public string Host { get; set; }
        public int Id { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int HttpPort { get; set; }
        public bool Secured { get; set; }
        /// <summary>
        /// The primary and secondary streaming paths are stored independently; neither is derived
        /// from Url, Host or StreamingPort.
        /// </summary>
        public string PrimaryStreamingQueryPath { get; set; }
        public DeviceProtocol Protocol { get; set; }
        public string ProtocolVersion { get; set; }
        public string SecondaryStreamingQueryPath { get; set; }
        public string SerialNumber { get; set; }
        public int StreamingPort { get; set; }
        public string Url { get; set; }

        public bool IsEventTopicSupported(string topic)
        {
            throw new NotImplementedException();
        }
    }
}

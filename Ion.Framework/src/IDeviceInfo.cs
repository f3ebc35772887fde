/*
 * Basic identity and connection details shared by devices: protocol, credentials, host, ports,
 * streaming paths and model, plus a check for topic support.
 */
namespace Ion.Framework
{
	public interface IDeviceInfo
    {
        int Id { get; }

        DeviceProtocol Protocol { get; }
        string Name { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        string Host { get; set; }

        /// <summary>
        /// HTTP and streaming ports are kept apart, and each can be set.
        /// </summary>
        int HttpPort { get; set; }
        int StreamingPort { get; set; }

        string Url { get; }

        string PrimaryStreamingQueryPath { get; set; }
        string SecondaryStreamingQueryPath { get; set; }

        string Model { get; }

        //IPCam specific
        string SerialNumber { get; }
        string ProtocolVersion { get; }

        //For any API - query device topics
        bool IsEventTopicSupported(string topic);

        //Security
        bool Secured { get; }
    }
}

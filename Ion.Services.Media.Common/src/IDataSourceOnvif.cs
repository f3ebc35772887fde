namespace Ion.Services.Media.Common
{
    public interface IDataSourceOnvif : IDataSource
    {
        string SourceUri { get; set; }
        string SourceConnectionStatus { get; set; }

        string Username { get; set; }
        string Password { get; set; }

        /// <summary>
        /// Holds an RtspMode name as text; the configuration default is normal.
        /// </summary>
        string RtspStreamMode { get; set; }

        // Backward-compatible
        string Host { get; set; }       // IP address of the Onvif media provider
		int HttpPort { get; set; }      // HTTP port on the Onvif media provider
        string ProfileToken { get; set; }   // Onvif Profile token

        // PTZ capabilities
        DatasourcePtzCapabilities PtzCapabilities { get; set; }

        /// <summary>
        /// The PtzEnabled configuration default is false.
        /// </summary>
        bool PtzEnabled { get; set; }

		// Refer to Onvif: Core ver. 2.1 specification
        string PtzToken { get; set; }

        /// <summary>
        /// Each auxiliary and wiper command string defaults to empty in configuration.
        /// </summary>
        string PtzCommandAux1On { get; set; }
        string PtzCommandAux1Off { get; set; }
        string PtzCommandAux2On { get; set; }
        string PtzCommandAux2Off { get; set; }

        string PtzCommandWiperOn { get; set; }
        string PtzCommandWiperOff { get; set; }
    }

}

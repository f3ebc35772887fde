using Ion.Common.Protocol;
using Ion.Framework;
using Ion.OnVif.Client;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using System.Linq;
using Ion.Framework.Logging;

namespace Ion.OnVif.Protocol
{
    /// <summary>Interface for Onvif Video source</summary>
    public interface IOnVifVideoSource
    {
        /// <summary>Gets the encoder configuraion from this object</summary>
        VideoEncoderConfiguration EncoderConfiguration { get; }

        /// <summary>Initialize this object</summary>
        void Initialize(Profile profile);

        /// <summary>Updates this object's configuration from the specified source</summary>
        void UpdateConfigurationFromDestination(VideoEncoderConfiguration vec);

        /// <summary>Updates the destination from this object's configuration</summary>
        void UpdateConfigurationToDestination(PropertyNameList propNameList);
    }
}

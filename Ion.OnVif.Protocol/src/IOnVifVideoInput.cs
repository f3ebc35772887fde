using Ion.Common.Protocol;
using Ion.Framework;
using Ion.OnVif.Client;
using Ion.Services.Media;
using Ion.Services.Media.Common;
using System.Linq;
using Ion.Framework.Logging;

namespace Ion.OnVif.Protocol
{
    /// <summary>Interface for OnVif video input</summary>
    public interface IOnVifVideoInput
    {
        /// <summary>Gets the source configuration for this object</summary>
        VideoSourceConfiguration SourceConfiguration { get; }

        /// <summary>Initialize this object using the specified Profile</summary>
        void Initialize(Profile profile);

        /// <summary>Updates this object's source configuration from the specified source</summary>
        void UpdateConfigurationFromDestination(VideoSourceConfiguration vsc);

        /// <summary>Updates the destination from this object's configuration</summary>
        void UpdateConfigurationToDestination(PropertyNameList propNameList);
    }
}

using System;

namespace Ion.Framework.UnitDiscovery
{
    /// <summary>
    /// The device's WS-Discovery side: the scopes and types it answers Probes for, the listeners
    /// per network interface, and the probing sessions that discover other devices.
    /// </summary>
    public interface IDiscoveryHelper
    {
        /// <summary>
        /// The registered scopes, as sent in Hello and ProbeMatch messages.
        /// </summary>
        Data.ScopesType Scopes { get; }

        /// <summary>
        /// Drops the configurable scopes and rebuilds the fixed ones.
        /// </summary>
        void ResetScopes();

        bool IsScopeRegistered(string uri);

        bool IsTypeRegistered(string onvifType);

        bool IsScopeConfigurable(string uri);

        void AddScope(string uri, bool isFixed, bool isGeneric);

        void RemoveScope(string uri);

        void AddType(string type);

        /// <summary>
        /// The types sent in Hello and ProbeMatch messages.
        /// </summary>
        string ProbeTypes();

        /// <summary>
        /// Starts the WS-Discovery listener of the network interface.
        /// </summary>
        void StartListeners(int interfaceId);

        void StopListeners();

        /// <summary>
        /// Probes for other devices for timeout milliseconds (-1: until StopProbing).
        /// </summary>
        void StartProbing(Int32 timeout);

        void StopProbing();

        /// <summary>
        /// Sends Hello on every listener.
        /// </summary>
        void ForceAnnoncement();

        /// <summary>
        /// Sends Bye on every listener.
        /// </summary>
        void ForceBye();
    }
}

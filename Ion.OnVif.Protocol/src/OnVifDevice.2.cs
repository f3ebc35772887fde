/*
 * Represents a device that speaks the ONVIF protocol: Start, Stop and the configuration update
 * report success without doing any work, and IsConnected always reports true. The event, component
 * and profile methods have empty bodies. Each event-mapping helper returns null. A static
 * dictionary keyed by integer id is shared by every instance and read through GetNetworkProtocol.
 * The video-input and input-pin managers are looked up by name from ServiceManager on each read.
 */
namespace Ion.OnVif.Protocol
{
    using Ion.Framework;
    using Ion.OnVif.Client;
    using Ion.OnVif.Client.Events;
    using Ion.Services.Core;
    using Ion.Services.Devices;
    using Ion.Services.Media;
    using Ion.Services.Media.Common;
    using Ion.Services.Ports;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.Net.Security;
    using System.Xml;
    using System.Xml.Linq;

    [ProtocolAttribute(DeviceProtocol.OnVif)]
    public class OnVifDevice
        : Device
    {
        /// <summary>
        /// Static, so one id-to-protocol map serves every OnVifDevice instance; it starts empty, so
        /// lookups return null until entries are added.
        /// </summary>
        private static Dictionary<int, OnVifNetworkProtocol> m_ProtocolInstances = new Dictionary<int, OnVifNetworkProtocol>();

        /// <summary>
        /// Static and starts null, so one mapping document would be shared by all device instances.
        /// </summary>
        private static XDocument s_OnVifEventMapping = null;

        /// <summary>
        /// Returns true without doing any work, so a caller always sees start as successful.
        /// </summary>
        public override bool Start()
        {
            return true;
        }

        /// <summary>
        /// Returns true whether or not the device is being deleted.
        /// </summary>
        public override bool Stop(bool deleted)
        {
            return true;
        }

        protected override DeviceProtocol CurrentDeviceProtocol
        {
            get { return DeviceProtocol.OnVif; }
        }

        /// <summary>
        /// Fixed at true, so this device is never reported as disconnected.
        /// </summary>
        public override bool IsConnected
        {
            get { return true; }
        }

        public override void UpdateConfigurationToDestination(PropertyNameList propNameList)
        {
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown id; for example, with no entry for 7,
        /// GetNetworkProtocol(7) gives null, so callers must check before use.
        /// </summary>
        public static OnVifNetworkProtocol GetNetworkProtocol(int id)
        {
            if (m_ProtocolInstances.ContainsKey(id))
            {
                return m_ProtocolInstances[id];
            }
            return null;
        }

        public override void Events(bool start)
        {
        }

        private void CreateIOComponents()
        {
        }

        private void UnregisterInputPins(bool deleted)
        {
        }

        private void CreateVideoComponents()
        {
	
        }

        public override void SetVideoSourceConfigurationFromProfile()
        {}

        private void CreateVideoComponentsAndProfiles()
        {
        }

        // Create video component from profiles already exist in onvif device.
        private void CreateVideoComponentsFromExistingProfiles()
        {
        }

        private void UnregisterVideoInputSource(bool deleted)
        {
        }

        /// <summary>
        /// The list is never read, so any input, even null or empty, yields true.
        /// </summary>
        private bool UpdateConfiguration(List<HttpProperty> httpProperties)
        {
            return true;
        }

        #region IAP Service Access

        /// <summary>
        /// Resolved on every access rather than cached; the "as" cast yields null if the service is
        /// absent or has another type.
        /// </summary>
        private IVideoInputManager VideoInputManager
        {
            get
            {
                return ServiceManager.Get("VideoInputManager") as IVideoInputManager;
            }
        }

        /// <summary>
        /// Same lookup pattern as VideoInputManager, so it can also yield null.
        /// </summary>
        private IInputPinManager InputPinManager
        {
            get
            {
                return ServiceManager.Get("InputPinManager") as IInputPinManager;
            }
        }

        #endregion

        #region Events

        private void PollForEvents()
        {
        }

        private void PollForEventsCompleted(IAsyncResult asyncResult)
        {
        }

	private void ParseEventTopics(XmlElement[] xmlElement)
        {}

	private XElement ParseEventTopic(XmlElement xmlElement, XElement xElement)
        {return null;}

        /// <summary>
        /// Returns null rather than an empty list, so a caller iterating the result must check for
        /// null first.
        /// </summary>
        private List<Tuple<XElement, XElement>> GetMappingSourceElements(List<XElement> listMappingTopics, XDocument message)
        {
            return null;
        }

        private List<Tuple<XElement, XElement>> GetMappingDataElements(XElement mappingTopic, XDocument message)
        {
            return null;
        }

        private void ProcessMotionEvent(List<Tuple<XElement, XElement>> listSourceMapping, List<Tuple<XElement, XElement>> listDataMapping)
        {
        }

        private void ProcessInputPinEvent(List<Tuple<XElement, XElement>> listSourceMapping, List<Tuple<XElement, XElement>> listDataMapping)
        {
        }

        private void ProcessTamperingEvent(List<Tuple<XElement, XElement>> listSourceMapping, List<Tuple<XElement, XElement>> listDataMapping)
        {
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Core.Common;

namespace Ion.Services.Core
{
    /// <summary>
    /// Connection manager of a gateway (product feature "gateway"): follows which network
    /// interface carries the traffic of the device and whether it is connected, from the network
    /// events of SystemService and of the interfaces, and publishes them as the "connmgr" component
    /// that the web system service serves. Each change is raised as System/ConnectionChanged.
    /// </summary>
    [DisplayName("Connection Manager Service")]
    [Description("Connection Manager Service")]
    [ServiceIdentifier(SystemServiceIdentifiers.ConnectionManagerService)]
    [ServiceCategory(SystemServiceCategories.ConnectionManagerServiceCategory)]
    [ServiceVersion("1.0")]
    [EventPublisher("System/ConnectionChanged")]
    public class ConnectionManagerService : BaseService, IEventSubscribers
    {
        private readonly object m_Lock = new object();
        private readonly Dictionary<string, bool> m_InterfaceConnected = new Dictionary<string, bool>();
        private string m_ActiveInterface = string.Empty;

        public ConnectionManagerService() : base("connmgr", true)
        {
            AddPropertyRegInfo("ActiveInterface");
            AddPropertyRegInfo("Connected");
        }

        /// <summary>
        /// Name of the interface that carries the traffic of the device (empty before the first
        /// network event).
        /// </summary>
        [Property(ComponentAttributeName = "#.activeinterface", ReadOnly = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "ConnectionManagerService")]
        public string ActiveInterface
        {
            get
            {
                lock (m_Lock)
                {
                    return m_ActiveInterface;
                }
            }
        }

        /// <summary>
        /// Whether at least one network interface reported itself connected.
        /// </summary>
        [Property(ComponentAttributeName = "#.connected", ReadOnly = true, IsExportable = false, ReadAccess = 4, HttpServiceName = "system", ServiceName = "ConnectionManagerService")]
        public bool Connected
        {
            get
            {
                lock (m_Lock)
                {
                    return m_InterfaceConnected.ContainsValue(true);
                }
            }
        }

        public override bool Validate()
        {
            return true;
        }

        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return new List<EventSubscriberAttribute>
            {
                new EventSubscriberAttribute("System/NetworkConnectionStatusChanged", OnNetworkConnectionStatusChanged),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", OnNetworkActiveInterfaceChanged)
            }.GetEnumerator();
        }

        /// <summary>
        /// An interface reports its state: "id" and "type" name it, "status" is "connected" or
        /// "disconnected".
        /// </summary>
        public void OnNetworkConnectionStatusChanged(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            if (args == null || args["status"] == null)
            {
                return;
            }

            var name = string.Format("{0}_{1}", args["type"], args["id"]);
            var connected = string.Compare(Convert.ToString(args["status"]), "connected", StringComparison.OrdinalIgnoreCase) == 0;
            bool changed;
            lock (m_Lock)
            {
                bool previous;
                changed = !m_InterfaceConnected.TryGetValue(name, out previous) || previous != connected;
                m_InterfaceConnected[name] = connected;
            }
            if (changed)
            {
                RaiseConnectionChanged();
            }
        }

        /// <summary>
        /// SystemService chose another interface for the traffic.
        /// </summary>
        public void OnNetworkActiveInterfaceChanged(object sender, string topicName, EventArgs e)
        {
            var args = e as EventManagerArgs;
            if (args == null)
            {
                return;
            }

            var active = Convert.ToString(args[EventArgsNames.ActiveInterface]) ?? string.Empty;
            bool changed;
            lock (m_Lock)
            {
                changed = m_ActiveInterface != active;
                m_ActiveInterface = active;
            }
            if (changed)
            {
                RaiseConnectionChanged();
            }
        }

        private void RaiseConnectionChanged()
        {
            var args = new EventManagerArgs("ConnectionManagerService");
            args["activeInterface"] = ActiveInterface;
            args["connected"] = Connected;
            RaiseOnEventFired("connmgr", "System/ConnectionChanged", args);
            EventManager.GetInstance().Fire(this, "System/ConnectionChanged", args);
        }
    }
}

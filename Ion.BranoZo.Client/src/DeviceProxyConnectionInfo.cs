/*
 * Carries the result of setting up a device proxy: organization and device ids, the three reserved
 * ports, a state code, and fixed host and login values. Both types copy themselves field by field,
 * so DeviceProxy can hand out snapshots without sharing its ports object.
 */
using System;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Ports of one proxy; DeviceProxy treats a zero value as missing information.
    /// </summary>
    public class DeviceProxyConnectionPorts : System.ICloneable
    {
        public object Clone()
        {
            return (new DeviceProxyConnectionPorts
            {
                HttpPort = this.HttpPort,
                HttpsPort = this.HttpsPort,
                RtspPort = this.RtspPort
            });
        }

        public UInt16 HttpPort{get; set;}
        public UInt16 HttpsPort{get; set;}
        public UInt16 RtspPort{get; set;}
    }

    public class DeviceProxyConnectionInfo : System.IComparable, System.ICloneable
    {
        /// <summary>
        /// Copies the ids and state and clones the ports object, so changing the copy's ports
        /// leaves the original alone. The credentials need no copying because every instance starts
        /// with the same field values.
        /// </summary>
        public object Clone()
        {
            DeviceProxyConnectionInfo newConnectionInfo = new DeviceProxyConnectionInfo
            {
                OrganizationId = this.OrganizationId,
                DeviceId = this.DeviceId,
                ConnectionInfoState = this.ConnectionInfoState,
            };
            if(this.ConnectionPorts != null)
            {
                newConnectionInfo.ConnectionPorts = ((DeviceProxyConnectionPorts)this.ConnectionPorts.Clone());
            }
            else
            {
                newConnectionInfo.ConnectionPorts = null;
            }

            return (newConnectionInfo);
        }

        /// <summary>
        /// Returns 0 when the organization id, device id and all three ports match, and 1
        /// otherwise, so it works as an equality test rather than an ordering. Two instances with
        /// null ports compare equal on ports, since each ?. yields null on both sides.
        /// </summary>
        public int CompareTo(Object obj)
        {
            DeviceProxyConnectionInfo cmp = obj as DeviceProxyConnectionInfo;
            if( cmp != null &&
                cmp.OrganizationId == OrganizationId &&
                cmp.DeviceId == DeviceId &&
                cmp.ConnectionPorts?.HttpPort == ConnectionPorts?.HttpPort &&
                cmp.ConnectionPorts?.HttpsPort == ConnectionPorts?.HttpsPort &&
                cmp.ConnectionPorts?.RtspPort == ConnectionPorts?.RtspPort)
            {
                return (0);
            }

            return (1);
        }

        /// <summary>
        /// Internal setters: only code in this assembly, such as DeviceProxy, can change these.
        /// </summary>
        public String OrganizationId{get; internal set;}
        public String DeviceId{get; internal set;}
        public DeviceProxyConnectionPorts ConnectionPorts{get; internal set;}
        public string Host{get{return "127.0.0.1";}}
        /// <summary>
        /// Credentials that DeviceProxy's readiness poll sends to the proxy.
        /// </summary>
        public string Username{get{return m_Username;}}
        public string Password{get{return m_Password;}}
        public DeviceProxyConnectionInfoState ConnectionInfoState{get; internal set;}

        private String m_Username = "admin";
        private String m_Password = "<device-proxy-password>";
    }
}

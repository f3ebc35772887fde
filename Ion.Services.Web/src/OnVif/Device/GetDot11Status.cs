/*
 * Answers two ONVIF wireless queries from device properties named system.{token}.*. GetDot11Status
 * and ScanAvailableDot11Networks both first pass the request's InterfaceToken to
 * CheckWirelessInterface, which faults unless system.{token}.type parses to Wireless80211. Only
 * after that check are ssid, signalquality or availablessids read. The status SSID and each
 * scanned SSID are sent as UTF-8 bytes, and ToSignalStrength maps the text signal quality onto the
 * ONVIF strength scale. Each handler builds a response object and hands it to
 * OnVifService.Serialize.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{
    /// <summary>
    /// Returns the network a wireless interface (system.{token}) is connected to and its signal strength.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetDot11Status : OnVifBase
    {
        /// <summary>
        /// Interface name placed between "system." and the property suffix; an empty or missing
        /// value faults as an invalid interface.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string InterfaceToken { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IServiceManager sm = ServiceManager.GetInstance();
            // Runs before the ssid lookup, so a bad or non-wireless token gets its own fault
            // rather than the not-connected one.
            CheckWirelessInterface(sm, InterfaceToken);
            string ssid = Convert.ToString(sm.GetPropertyDescription("system." + InterfaceToken + ".ssid")?.Value);
            // An absent ssid property and an empty one both count as not connected.
            if (string.IsNullOrEmpty(ssid))
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.NotConnectedDot11, SoapFaultDetail.NotConnectedDot11);
            }

            Dot11Status status = new Dot11Status { SSID = Encoding.UTF8.GetBytes(ssid) };
            SignalQuality quality;
            // Matching ignores case, so "good" and "GOOD" both parse. A numeric text also parses,
            // and a number with no named member falls to None in ToSignalStrength. When parsing
            // fails, SignalStrengthSpecified stays false and the strength is left out of the
            // response.
            if (Enum.TryParse(Convert.ToString(sm.GetPropertyDescription("system." + InterfaceToken + ".signalquality")?.Value), true, out quality))
            {
                status.SignalStrength = ToSignalStrength(quality);
                status.SignalStrengthSpecified = true;
            }
            return OnVifService.Serialize(new GetDot11StatusResponse { Status = status });
        }

        /// <summary>
        /// Faults unless the token names a network interface of the system whose type is wireless.
        /// </summary>
        internal static void CheckWirelessInterface(IServiceManager sm, string interfaceToken)
        {
            // An empty token is rejected without a lookup; otherwise a missing type property means
            // the token names no interface.
            PropertyDescription type = string.IsNullOrEmpty(interfaceToken) ? null : sm.GetPropertyDescription("system." + interfaceToken + ".type");
            if (type == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidNetworkInterface, SoapFaultDetail.InvalidNetworkInterface);
            }
            NetworkInterfaceType interfaceType;
            // Case-sensitive parse against NetworkInterfaceType: "Wireless80211" or its numeric
            // value passes, while "Ethernet" or unparsable text gives the not-Dot11 fault.
            if (!Enum.TryParse(Convert.ToString(type.Value), out interfaceType) || interfaceType != NetworkInterfaceType.Wireless80211)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NotDot11, SoapFaultDetail.NotDot11);
            }
        }

        /// <summary>
        /// Maps the four named qualities onto three ONVIF levels: Poor to Bad, Moderate to Good,
        /// and both Good and Great to VeryGood; any other value gives None.
        /// </summary>
        internal static Dot11SignalStrength ToSignalStrength(SignalQuality quality)
        {
            switch (quality)
            {
                case SignalQuality.Poor:
                    return Dot11SignalStrength.Bad;
                case SignalQuality.Moderate:
                    return Dot11SignalStrength.Good;
                case SignalQuality.Good:
                case SignalQuality.Great:
                    return Dot11SignalStrength.VeryGood;
                default:
                    return Dot11SignalStrength.None;
            }
        }
    }

    /// <summary>
    /// Lists the networks the last scan of a wireless interface found (system.{token}.availablessids, space delimited).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class ScanAvailableDot11Networks : OnVifBase
    {
        [XmlElement(DataType = "token")]
        public string InterfaceToken { get; set; }

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            IServiceManager sm = ServiceManager.GetInstance();
            GetDot11Status.CheckWirelessInterface(sm, InterfaceToken);
            List<Dot11AvailableNetworks> networks = new List<Dot11AvailableNetworks>();
            // A missing property becomes an empty list rather than a fault, since the interface
            // has already been checked.
            string ssids = Convert.ToString(sm.GetPropertyDescription("system." + InterfaceToken + ".availablessids")?.Value);
            // RemoveEmptyEntries drops runs of spaces, so "home  guest" yields two networks and an
            // empty string yields none; duplicates are kept in order.
            foreach (string ssid in (ssids ?? string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                networks.Add(new Dot11AvailableNetworks { SSID = Encoding.UTF8.GetBytes(ssid) });
            }
            return OnVifService.Serialize(new ScanAvailableDot11NetworksResponse { Networks = networks.ToArray() });
        }
    }
}

namespace Ion.Services.Web.OnVif.Device {
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetServiceCapabilities : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {

        public override OnVifAccess GetAccessLevel
        {
            get{ return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            var response = new GetServiceCapabilitiesResponse();
            response.Capabilities = new DeviceServiceCapabilities();

            response.Capabilities.Network = new NetworkCapabilities1();
            response.Capabilities.Network.DHCPv6 = false;
            response.Capabilities.Network.DHCPv6Specified = true;

            if (!String.IsNullOrEmpty(OnVifHelper.GetInstance().IsWireless80211Supported()))
			    response.Capabilities.Network.Dot11Configuration = true;
			else
			    response.Capabilities.Network.Dot11Configuration = false;

            response.Capabilities.Network.Dot11ConfigurationSpecified = true;
            response.Capabilities.Network.Dot1XConfigurations=(System.Byte)0;
            response.Capabilities.Network.Dot1XConfigurationsSpecified = true;
            response.Capabilities.Network.DynDNS = false;
            response.Capabilities.Network.DynDNSSpecified = true;
            response.Capabilities.Network.HostnameFromDHCP = false;
            response.Capabilities.Network.HostnameFromDHCPSpecified = true;
            response.Capabilities.Network.IPFilter = false;
            response.Capabilities.Network.IPFilterSpecified = true;
            response.Capabilities.Network.IPVersion6 = false;
            response.Capabilities.Network.IPVersion6Specified = true;
            response.Capabilities.Network.NTP = (System.Byte)1;
            response.Capabilities.Network.NTPSpecified = true;
            response.Capabilities.Network.ZeroConfiguration = true;
            response.Capabilities.Network.ZeroConfigurationSpecified = true;

            response.Capabilities.System = new SystemCapabilities1();
            response.Capabilities.System.DiscoveryBye = true;
            response.Capabilities.System.DiscoveryByeSpecified = true;
            response.Capabilities.System.DiscoveryResolve = true;
            response.Capabilities.System.DiscoveryResolveSpecified = true;
            response.Capabilities.System.FirmwareUpgrade = false;
            response.Capabilities.System.FirmwareUpgradeSpecified = true;
            response.Capabilities.System.HttpFirmwareUpgrade = true;
            response.Capabilities.System.HttpFirmwareUpgradeSpecified = true;
            response.Capabilities.System.HttpSupportInformation = false;
            response.Capabilities.System.HttpSupportInformationSpecified = true;
            response.Capabilities.System.HttpSystemBackup = false;
            response.Capabilities.System.HttpSystemBackupSpecified = true;
            response.Capabilities.System.HttpSystemLogging = true;
            response.Capabilities.System.HttpSystemLoggingSpecified = true;
            response.Capabilities.System.RemoteDiscovery = true;
            response.Capabilities.System.RemoteDiscoverySpecified = true;
            response.Capabilities.System.SystemBackup = false;
            response.Capabilities.System.SystemBackupSpecified = true;
            response.Capabilities.System.SystemLogging = false;
            response.Capabilities.System.SystemLoggingSpecified = true;
            response.Capabilities.System.GeoLocationEntries = (System.Byte)1;
            response.Capabilities.System.GeoLocationEntriesSpecified = true;
            response.Capabilities.System.AutoGeo = "Location";
            response.Capabilities.System.AutoGeoSpecified = true;

            response.Capabilities.Security = new SecurityCapabilities1();
            response.Capabilities.Security.AccessPolicyConfig = false;
            response.Capabilities.Security.AccessPolicyConfigSpecified = true;
            response.Capabilities.Security.DefaultAccessPolicy = false;
            response.Capabilities.Security.DefaultAccessPolicySpecified = true;
            response.Capabilities.Security.Dot1X = false;
            response.Capabilities.Security.Dot1XSpecified = true;
            response.Capabilities.Security.HttpDigest = true;
            response.Capabilities.Security.HttpDigestSpecified = true;
            response.Capabilities.Security.KerberosToken = false;
            response.Capabilities.Security.KerberosTokenSpecified = true;
            response.Capabilities.Security.OnboardKeyGeneration = false;
            response.Capabilities.Security.OnboardKeyGenerationSpecified = true;
            response.Capabilities.Security.RELToken = false;
            response.Capabilities.Security.RELTokenSpecified = true;
            response.Capabilities.Security.RemoteUserHandling = false;
            response.Capabilities.Security.RemoteUserHandlingSpecified = true;
            response.Capabilities.Security.SAMLToken = false;
            response.Capabilities.Security.SAMLTokenSpecified = true;
            response.Capabilities.Security.TLS10 = false;
            response.Capabilities.Security.TLS10Specified = true;
            response.Capabilities.Security.TLS11 = false;
            response.Capabilities.Security.TLS11Specified = true;
            response.Capabilities.Security.TLS12 = true;
            response.Capabilities.Security.TLS12Specified = true;
            response.Capabilities.Security.UsernameToken = true;
            response.Capabilities.Security.UsernameTokenSpecified = true;
            response.Capabilities.Security.X509Token = false;

            response.Capabilities.Security.X509TokenSpecified = true;

            OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetServiceCapabilitiesDevice,
                OnVifService.Serialize(response));
            return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetServiceCapabilitiesDevice);
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class GetServiceCapabilitiesResponse {
        
        private DeviceServiceCapabilities capabilitiesField;

        /// <remarks/>
        public DeviceServiceCapabilities Capabilities {
            get {
                return this.capabilitiesField;
            }
            set {
                this.capabilitiesField = value;
            }
        }
    }
}

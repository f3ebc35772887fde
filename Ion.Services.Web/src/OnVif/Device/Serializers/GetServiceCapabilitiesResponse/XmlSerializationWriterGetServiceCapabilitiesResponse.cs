namespace Ion.Services.Web.OnVif.Device.Serializers.GetServiceCapabilitiesResponse {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        protected override void InitCallbacks() {
        }
        
        public void Write8_GetServiceCapabilitiesResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetServiceCapabilitiesResponse", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            this.Write7_GetServiceCapabilitiesResponse("GetServiceCapabilitiesResponse", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse)(o)), false, false);
        }
        
        private void Write7_GetServiceCapabilitiesResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetServiceCapabilitiesResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            this.Write6_DeviceServiceCapabilities("Capabilities", "http://www.onvif.org/ver10/device/wsdl", o.Capabilities, false, false);
            WriteEndElement(o);
        }
        
        private void Write6_DeviceServiceCapabilities(string n, string ns, DeviceServiceCapabilities o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(DeviceServiceCapabilities))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("DeviceServiceCapabilities", "http://www.onvif.org/ver10/device/wsdl");
            }
            this.Write2_NetworkCapabilities1("Network", "http://www.onvif.org/ver10/device/wsdl", o.Network, false, false);
            this.Write3_SecurityCapabilities1("Security", "http://www.onvif.org/ver10/device/wsdl", o.Security, false, false);
            this.Write4_SystemCapabilities1("System", "http://www.onvif.org/ver10/device/wsdl", o.System, false, false);
            this.Write5_MiscCapabilities("Misc", "http://www.onvif.org/ver10/device/wsdl", o.Misc, false, false);
            WriteEndElement(o);
        }
        
        private void Write5_MiscCapabilities(string n, string ns, MiscCapabilities o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(MiscCapabilities))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("MiscCapabilities", "http://www.onvif.org/ver10/device/wsdl");
            }
            System.String[] a_0 = o.AuxiliaryCommands;
            if ((a_0 != null)) {
                Writer.WriteStartAttribute(null, "AuxiliaryCommands", "");
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    string sa_0 = ((string)(a_0[ia_0]));
                    if ((ia_0 != 0)) {
                        Writer.WriteString(" ");
                    }
                    WriteValue(sa_0);
                }
                Writer.WriteEndAttribute();
            }
            System.Xml.XmlAttribute[] a_2 = o.AnyAttr;
            if ((a_2 != null)) {
                for (int ia_2 = 0; (ia_2 < a_2.Length); ia_2++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a_2[ia_2]));
                    WriteXmlAttribute(attr, o);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write4_SystemCapabilities1(string n, string ns, SystemCapabilities1 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(SystemCapabilities1))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("SystemCapabilities", "http://www.onvif.org/ver10/device/wsdl");
            }
            if ((o.DiscoveryResolveSpecified == true)) {
                WriteAttribute("DiscoveryResolve", "", System.Xml.XmlConvert.ToString(((bool)(o.DiscoveryResolve))));
            }
            if ((o.DiscoveryByeSpecified == true)) {
                WriteAttribute("DiscoveryBye", "", System.Xml.XmlConvert.ToString(((bool)(o.DiscoveryBye))));
            }
            if ((o.RemoteDiscoverySpecified == true)) {
                WriteAttribute("RemoteDiscovery", "", System.Xml.XmlConvert.ToString(((bool)(o.RemoteDiscovery))));
            }
            if ((o.SystemBackupSpecified == true)) {
                WriteAttribute("SystemBackup", "", System.Xml.XmlConvert.ToString(((bool)(o.SystemBackup))));
            }
            if ((o.SystemLoggingSpecified == true)) {
                WriteAttribute("SystemLogging", "", System.Xml.XmlConvert.ToString(((bool)(o.SystemLogging))));
            }
            if ((o.FirmwareUpgradeSpecified == true)) {
                WriteAttribute("FirmwareUpgrade", "", System.Xml.XmlConvert.ToString(((bool)(o.FirmwareUpgrade))));
            }
            if ((o.HttpFirmwareUpgradeSpecified == true)) {
                WriteAttribute("HttpFirmwareUpgrade", "", System.Xml.XmlConvert.ToString(((bool)(o.HttpFirmwareUpgrade))));
            }
            if ((o.HttpSystemBackupSpecified == true)) {
                WriteAttribute("HttpSystemBackup", "", System.Xml.XmlConvert.ToString(((bool)(o.HttpSystemBackup))));
            }
            if ((o.HttpSystemLoggingSpecified == true)) {
                WriteAttribute("HttpSystemLogging", "", System.Xml.XmlConvert.ToString(((bool)(o.HttpSystemLogging))));
            }
            if ((o.HttpSupportInformationSpecified == true)) {
                WriteAttribute("HttpSupportInformation", "", System.Xml.XmlConvert.ToString(((bool)(o.HttpSupportInformation))));
            }
            if ((o.GeoLocationEntriesSpecified == true)) {
                WriteAttribute("GeoLocationEntries", "", System.Xml.XmlConvert.ToString(((int)(o.GeoLocationEntries))));
            }
            if ((o.AutoGeoSpecified == true)) {
                WriteAttribute("AutoGeo", "", o.AutoGeo);
            }
            System.Xml.XmlAttribute[] a_15 = o.AnyAttr;
            if ((a_15 != null)) {
                for (int ia_15 = 0; (ia_15 < a_15.Length); ia_15++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a_15[ia_15]));
                    WriteXmlAttribute(attr, o);
                }
            }
            if (o.DiscoveryResolveSpecified) {
            }
            if (o.DiscoveryByeSpecified) {
            }
            if (o.RemoteDiscoverySpecified) {
            }
            if (o.SystemBackupSpecified) {
            }
            if (o.SystemLoggingSpecified) {
            }
            if (o.FirmwareUpgradeSpecified) {
            }
            if (o.HttpFirmwareUpgradeSpecified) {
            }
            if (o.HttpSystemBackupSpecified) {
            }
            if (o.HttpSystemLoggingSpecified) {
            }
            if (o.HttpSupportInformationSpecified) {
            }
            WriteEndElement(o);
        }
        
        private void Write3_SecurityCapabilities1(string n, string ns, SecurityCapabilities1 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(SecurityCapabilities1))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("SecurityCapabilities", "http://www.onvif.org/ver10/device/wsdl");
            }
            if ((o.TLS10Specified == true)) {
                WriteAttribute("TLS1.0", "", System.Xml.XmlConvert.ToString(((bool)(o.TLS10))));
            }
            if ((o.TLS11Specified == true)) {
                WriteAttribute("TLS1.1", "", System.Xml.XmlConvert.ToString(((bool)(o.TLS11))));
            }
            if ((o.TLS12Specified == true)) {
                WriteAttribute("TLS1.2", "", System.Xml.XmlConvert.ToString(((bool)(o.TLS12))));
            }
            if ((o.OnboardKeyGenerationSpecified == true)) {
                WriteAttribute("OnboardKeyGeneration", "", System.Xml.XmlConvert.ToString(((bool)(o.OnboardKeyGeneration))));
            }
            if ((o.AccessPolicyConfigSpecified == true)) {
                WriteAttribute("AccessPolicyConfig", "", System.Xml.XmlConvert.ToString(((bool)(o.AccessPolicyConfig))));
            }
            if ((o.DefaultAccessPolicySpecified == true)) {
                WriteAttribute("DefaultAccessPolicy", "", System.Xml.XmlConvert.ToString(((bool)(o.DefaultAccessPolicy))));
            }
            if ((o.Dot1XSpecified == true)) {
                WriteAttribute("Dot1X", "", System.Xml.XmlConvert.ToString(((bool)(o.Dot1X))));
            }
            if ((o.RemoteUserHandlingSpecified == true)) {
                WriteAttribute("RemoteUserHandling", "", System.Xml.XmlConvert.ToString(((bool)(o.RemoteUserHandling))));
            }
            if ((o.X509TokenSpecified == true)) {
                WriteAttribute("X.509Token", "", System.Xml.XmlConvert.ToString(((bool)(o.X509Token))));
            }
            if ((o.SAMLTokenSpecified == true)) {
                WriteAttribute("SAMLToken", "", System.Xml.XmlConvert.ToString(((bool)(o.SAMLToken))));
            }
            if ((o.KerberosTokenSpecified == true)) {
                WriteAttribute("KerberosToken", "", System.Xml.XmlConvert.ToString(((bool)(o.KerberosToken))));
            }
            if ((o.UsernameTokenSpecified == true)) {
                WriteAttribute("UsernameToken", "", System.Xml.XmlConvert.ToString(((bool)(o.UsernameToken))));
            }
            if ((o.HttpDigestSpecified == true)) {
                WriteAttribute("HttpDigest", "", System.Xml.XmlConvert.ToString(((bool)(o.HttpDigest))));
            }
            if ((o.RELTokenSpecified == true)) {
                WriteAttribute("RELToken", "", System.Xml.XmlConvert.ToString(((bool)(o.RELToken))));
            }
            System.Int32[] a_18 = o.SupportedEAPMethods;
            if ((a_18 != null)) {
                Writer.WriteStartAttribute(null, "SupportedEAPMethods", "");
                for (int ia_18 = 0; (ia_18 < a_18.Length); ia_18++) {
                    int sa_18 = ((int)(a_18[ia_18]));
                    if ((ia_18 != 0)) {
                        Writer.WriteString(" ");
                    }
                    WriteValue(System.Xml.XmlConvert.ToString(sa_18));
                }
                Writer.WriteEndAttribute();
            }
            System.Xml.XmlAttribute[] a_16 = o.AnyAttr;
            if ((a_16 != null)) {
                for (int ia_16 = 0; (ia_16 < a_16.Length); ia_16++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a_16[ia_16]));
                    WriteXmlAttribute(attr, o);
                }
            }
            if (o.TLS10Specified) {
            }
            if (o.TLS11Specified) {
            }
            if (o.TLS12Specified) {
            }
            if (o.OnboardKeyGenerationSpecified) {
            }
            if (o.AccessPolicyConfigSpecified) {
            }
            if (o.DefaultAccessPolicySpecified) {
            }
            if (o.Dot1XSpecified) {
            }
            if (o.RemoteUserHandlingSpecified) {
            }
            if (o.X509TokenSpecified) {
            }
            if (o.SAMLTokenSpecified) {
            }
            if (o.KerberosTokenSpecified) {
            }
            if (o.UsernameTokenSpecified) {
            }
            if (o.HttpDigestSpecified) {
            }
            if (o.RELTokenSpecified) {
            }
            WriteEndElement(o);
        }
        
        private void Write2_NetworkCapabilities1(string n, string ns, NetworkCapabilities1 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(NetworkCapabilities1))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("NetworkCapabilities", "http://www.onvif.org/ver10/device/wsdl");
            }
            if ((o.IPFilterSpecified == true)) {
                WriteAttribute("IPFilter", "", System.Xml.XmlConvert.ToString(((bool)(o.IPFilter))));
            }
            if ((o.ZeroConfigurationSpecified == true)) {
                WriteAttribute("ZeroConfiguration", "", System.Xml.XmlConvert.ToString(((bool)(o.ZeroConfiguration))));
            }
            if ((o.IPVersion6Specified == true)) {
                WriteAttribute("IPVersion6", "", System.Xml.XmlConvert.ToString(((bool)(o.IPVersion6))));
            }
            if ((o.DynDNSSpecified == true)) {
                WriteAttribute("DynDNS", "", System.Xml.XmlConvert.ToString(((bool)(o.DynDNS))));
            }
            if ((o.Dot11ConfigurationSpecified == true)) {
                WriteAttribute("Dot11Configuration", "", System.Xml.XmlConvert.ToString(((bool)(o.Dot11Configuration))));
            }
            if ((o.Dot1XConfigurationsSpecified == true)) {
                WriteAttribute("Dot1XConfigurations", "", System.Xml.XmlConvert.ToString(((int)(o.Dot1XConfigurations))));
            }
            if ((o.HostnameFromDHCPSpecified == true)) {
                WriteAttribute("HostnameFromDHCP", "", System.Xml.XmlConvert.ToString(((bool)(o.HostnameFromDHCP))));
            }
            if ((o.NTPSpecified == true)) {
                WriteAttribute("NTP", "", System.Xml.XmlConvert.ToString(((int)(o.NTP))));
            }
            if ((o.DHCPv6Specified == true)) {
                WriteAttribute("DHCPv6", "", System.Xml.XmlConvert.ToString(((bool)(o.DHCPv6))));
            }
            System.Xml.XmlAttribute[] a_15 = o.AnyAttr;
            if ((a_15 != null)) {
                for (int ia_15 = 0; (ia_15 < a_15.Length); ia_15++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a_15[ia_15]));
                    WriteXmlAttribute(attr, o);
                }
            }
            if (o.IPFilterSpecified) {
            }
            if (o.ZeroConfigurationSpecified) {
            }
            if (o.IPVersion6Specified) {
            }
            if (o.DynDNSSpecified) {
            }
            if (o.Dot11ConfigurationSpecified) {
            }
            if (o.Dot1XConfigurationsSpecified) {
            }
            if (o.HostnameFromDHCPSpecified) {
            }
            if (o.NTPSpecified) {
            }
            if (o.DHCPv6Specified) {
            }
            WriteEndElement(o);
        }
    }
}

using System;
using System.Collections.Generic;

namespace Ion.Services.Web.OnVif.Device {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class SetDynamicDNS {
        
        private Ion.Services.Web.OnVif.Common.DynamicDNSType typeField;
        
        private string nameField;
        
        private string tTLField;
        
        public Ion.Services.Web.OnVif.Common.DynamicDNSType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="token")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string TTL {
            get {
                return this.tTLField;
            }
            set {
                this.tTLField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class SetDynamicDNSResponse {
    }


	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.networkinterface_1.*,system.networkinterface_2.*,system.networkinterface_2.internalmacaddress,system.networkinterface_3.*,system.networkinterface_4.*&format=noformat")]
    public class GetNetworkInterfaces: OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem;}
        }

        public override string SerializeFromGetRequest(Web.Core.HttpRequestArgs args)
        {
          try
          {
            // Récupérer le ServiceManager pour lire les propriétés
            Ion.Framework.Core.IServiceManager sm = Ion.Framework.Core.ServiceManager.GetInstance();
            
            // Construire la réponse dynamiquement
            GetNetworkInterfacesResponse response = new GetNetworkInterfacesResponse();
            var networkInterfacesList = new System.Collections.Generic.List<Common.NetworkInterface>();
            
            // Parcourir les 4 interfaces potentielles
            for (int i = 1; i <= 4; i++)
            {
                // Construire le préfixe (s'il n'existe pas, on passe)
                string interfacePrefix = string.Format("system.networkinterface_{0}", i);
                var enabledProp = sm.GetPropertyDescription($"{interfacePrefix}.enabled")?.Value;
                
                if (enabledProp == null)
                    continue;  // Interface absente, on passe
                
                var networkInterface = BuildNetworkInterface(sm, i, interfacePrefix);
                
                if (networkInterface != null)
                    networkInterfacesList.Add(networkInterface);
            }
            
            // Convertir la liste finale en tableau
            response.NetworkInterfaces = networkInterfacesList.ToArray();
            
            // Mise en cache puis retour de la réponse
            string xmlResponse = Ion.Services.Web.OnVifService.Serialize(response);
            
            OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetNetworkInterfaces, xmlResponse);
            return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetNetworkInterfaces);
          }
          catch (System.Exception ex)
          {
            System.Console.WriteLine("Error in SerializeFromGetRequest: " + ex.Message);
            throw;
          }
        }
        
        // Construit une interface à partir du préfixe donné
        private Common.NetworkInterface BuildNetworkInterface(Ion.Framework.Core.IServiceManager sm, int interfaceNumber, string prefix)
        {
            Common.NetworkInterface networkInterface = new Common.NetworkInterface
            {
                token = string.Format("networkinterface_{0}", interfaceNumber),
                Info = new Common.NetworkInterfaceInfo
                {
                    MTUSpecified = false
                },
                IPv4 = new Common.IPv4NetworkInterface
                {
                    Config = new Common.IPv4Configuration()
                }
            };

            // MAC
            var mac = (sm.GetPropertyDescription($"{prefix}.macaddress")?.Value as string)?.Replace(":", "").Replace("-", "");
            var internalMac = (sm.GetPropertyDescription($"{prefix}.internalmacaddress")?.Value as string)?.Replace(":", "").Replace("-", "");
            if (string.IsNullOrEmpty(mac) && string.IsNullOrEmpty(internalMac))
            {
                return null;
            }

            string selectedMac = !string.IsNullOrEmpty(internalMac) ? internalMac : mac;

            networkInterface.Info.Name = sm.GetPropertyDescription($"{prefix}.name")?.Value as string;
            networkInterface.Info.HwAddress = selectedMac;
            networkInterface.IPv4.Enabled = (bool)sm.GetPropertyDescription($"{prefix}.enabled")?.Value;
            networkInterface.Enabled = networkInterface.IPv4.Enabled;

            // DHCP
            networkInterface.IPv4.Config.DHCP = (bool)sm.GetPropertyDescription($"{prefix}.dhcpv4enabled")?.Value;

            // Adresses
            string address = sm.GetPropertyDescription($"{prefix}.ipaddressv4")?.Value as string;
            string netmask = sm.GetPropertyDescription($"{prefix}.subnetmaskv4")?.Value as string;
            if (!string.IsNullOrEmpty(address))
            {
                if (address.StartsWith("169.254"))
                {
                    networkInterface.IPv4.Config.LinkLocal = new Common.PrefixedIPv4Address
                    {
                        Address = address,
                        PrefixLength = Framework.Helpers.IPAddressEx.GetNetworkPrefixLength(netmask)
                    };
                }
                else
                {
                    if (networkInterface.IPv4.Config.DHCP)
                    {
                        networkInterface.IPv4.Config.FromDHCP = new Common.PrefixedIPv4Address
                        {
                            Address = address,
                            PrefixLength = Framework.Helpers.IPAddressEx.GetNetworkPrefixLength(netmask)
                        };
                    }
                    else
                    {
                        networkInterface.IPv4.Config.Manual = new[]
                        {
                            new Common.PrefixedIPv4Address
                            {
                                Address = address,
                                PrefixLength = Framework.Helpers.IPAddressEx.GetNetworkPrefixLength(netmask)
                            }
                        };
                    }
                }
            }

            // WiFi / Ethernet (extension)
            var type = sm.GetPropertyDescription($"{prefix}.type")?.Value as System.Net.NetworkInformation.NetworkInterfaceType?;
            if (type != null)
            {
                if (type == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                {
                    var ssid = sm.GetPropertyDescription($"{prefix}.ssid")?.Value as string;
                    if (!string.IsNullOrEmpty(ssid))
                    {
                        networkInterface.Extension = new Common.NetworkInterfaceExtension
                        {
                            // IANA ifType ieee80211
                            InterfaceType = 71,
                            Dot11 = new[]
                            {
                                new Common.Dot11Configuration
                                {
                                    Priority = 0.ToString(),
                                    SSID = System.Text.Encoding.ASCII.GetBytes(ssid),
                                    Alias = networkInterface.Info.Name,
                                    Mode = Common.Dot11StationMode.Infrastructure,
                                    Security = new Common.Dot11SecurityConfiguration
                                    {
                                        Mode = Common.Dot11SecurityMode.PSK,
                                        PSK = new Common.Dot11PSKSet(),
                                        Algorithm = Common.Dot11Cipher.Any,
                                        AlgorithmSpecified = true
                                    }
                                }
                            }
                        };
                    }
                }
                else if (type == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                {
                    networkInterface.Extension = new Common.NetworkInterfaceExtension
                    {
                        // IANA ifType ethernetCsmacd
                        InterfaceType = 6
                    };
                }
            }

            return networkInterface;
        }
        
        
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new System.NotImplementedException (); 
		}
		
		public void ReadXml(System.Xml.XmlReader reader)
		{
		}
		

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new System.NotImplementedException (); 
		}
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class GetNetworkInterfacesResponse {
        
        private Common.NetworkInterface[] networkInterfacesField;
        
        [System.Xml.Serialization.XmlElementAttribute("NetworkInterfaces")]
        public Common.NetworkInterface[] NetworkInterfaces {
            get {
                return this.networkInterfacesField;
            }
            set {
                this.networkInterfacesField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetNetworkInterfaces : OnVifBase
    {
        private string interfaceTokenField;
        
        private Common.NetworkInterfaceSetConfiguration networkInterfaceField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }
        
        public override string TranslateRequest()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            m_MustSave = true;

            if(!string.IsNullOrEmpty(interfaceTokenField))
            {
                EnsureSingleLine(this.interfaceTokenField, "InterfaceToken");

                if(this.networkInterfaceField.IPv4 != null && this.networkInterfaceField.IPv4.DHCPSpecified)
                {
                    if(this.networkInterfaceField.IPv4.DHCP)
                    {
                        builder.AppendFormat("system.{0}.dhcpv4enabled={1}{2}", this.interfaceTokenField, true, Environment.NewLine);
                    }
                    else
                    {
                        if(this.networkInterfaceField.IPv4.Manual != null && this.networkInterfaceField.IPv4.Manual.Length > 0)
                        {
                            System.Net.IPAddress ipAddress = null;
                            string[] splittedAddr = this.networkInterfaceField.IPv4.Manual[0].Address.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                            if (!System.Net.IPAddress.TryParse(this.networkInterfaceField.IPv4.Manual[0].Address, out ipAddress) || (splittedAddr.Length != 4))
                            {
                                throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.InvalidIPv4Address, Soap.Common.SoapFaultDetail.ServiceNotSupported);
                            }

                            builder.AppendFormat("system.{0}.dhcpv4enabled={1}{2}", this.interfaceTokenField, false, Environment.NewLine);
                            builder.AppendFormat("system.{0}.ipaddressv4={1}{2}", this.interfaceTokenField, this.networkInterfaceField.IPv4.Manual[0].Address, Environment.NewLine);

                            string netmask = Framework.Helpers.IPNetwork.Parse(this.networkInterfaceField.IPv4.Manual[0].Address +
                                "/" + this.networkInterfaceField.IPv4.Manual[0].PrefixLength.ToString()).Netmask.ToString();
                          
                            builder.AppendFormat("system.{0}.subnetmaskv4={1}{2}", this.interfaceTokenField, netmask, Environment.NewLine);
                        }
                    }                    
                }
                else
                {
                    // If the DHCP attribute is not given but Manual configuration is given, we have to force iondvs to take manual settings
                    // Although, default is supposed to treat unspecified DHCP attribute as false (ONF Networking Test Specification section 4.2)
                    if (this.networkInterfaceField.IPv4 != null && this.networkInterfaceField.IPv4.Manual != null && this.networkInterfaceField.IPv4.Manual.Length > 0)
                    {
                        System.Net.IPAddress ipAddress = null;
                        string[] splittedAddr = this.networkInterfaceField.IPv4.Manual[0].Address.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        if (!System.Net.IPAddress.TryParse(this.networkInterfaceField.IPv4.Manual[0].Address, out ipAddress) || (splittedAddr.Length != 4))
                        {
                            throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.InvalidIPv4Address, Soap.Common.SoapFaultDetail.ServiceNotSupported);
                        }

                        builder.AppendFormat("system.{0}.dhcpv4enabled={1}{2}", this.interfaceTokenField, false, Environment.NewLine);
                        builder.AppendFormat("system.{0}.ipaddressv4={1}{2}", this.interfaceTokenField, this.networkInterfaceField.IPv4.Manual[0].Address, Environment.NewLine);

                        System.Net.IPAddress ipNetmask = Framework.Helpers.IPNetwork.ToNetmask(Framework.Helpers.IPNetwork.ToCidr((uint)this.networkInterfaceField.IPv4.Manual[0].PrefixLength));

                        builder.AppendFormat("system.{0}.subnetmaskv4={1}{2}", this.interfaceTokenField, ipNetmask.ToString(), Environment.NewLine);
                    }
                }

                if (this.networkInterfaceField.Extension != null && this.networkInterfaceField.Extension.Dot11 != null && this.networkInterfaceField.Extension.Dot11.Length != 0)
                {
                    string wifiInterface = Web.OnVifHelper.GetInstance().IsWireless80211Supported();
                    if (!String.IsNullOrEmpty(wifiInterface) && wifiInterface == this.interfaceTokenField)
                    {
                        string ssid = System.Text.Encoding.ASCII.GetString(this.networkInterfaceField.Extension.Dot11[0].SSID);
                        string security = this.networkInterfaceField.Extension.Dot11[0].Security.Mode.ToString();
                        string passkey = this.networkInterfaceField.Extension.Dot11[0].Security.PSK.Passphrase;

                        EnsureSingleLine(ssid, "SSID");
                        EnsureSingleLine(passkey, "Passphrase");

                        builder.Append(String.Concat("system.", this.interfaceTokenField, ".ssid=", ssid, Environment.NewLine));
                        builder.Append(String.Concat("system.", this.interfaceTokenField, ".passkey=", passkey, Environment.NewLine));
                    }
                }
            }

            return GenerateSetParamsPayload(builder.ToString(), true);
        }

        private static void EnsureSingleLine(string value, string name)
        {
            if (value != null && value.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
            {
                throw new ArgumentException("Value must not contain line breaks.", name);
            }
        }

        public override string SerializeFromActionRequest(string ionApiPayload, Web.Core.HttpRequestArgs args)
        {
            // Built an SetNetworkInterfaces response: cannot use anonymous class because of
            // obscure generation and use of those response and default namespace.
            Web.Core.HttpComponent iwebComponent = args.GetHttpComponent("system");

            if (iwebComponent != null)
            {
                IEnumerator<Web.Core.HttpComponent> enumerator = iwebComponent.GetSubComponentsEnumerator();
                bool isReboot = false;
                while (enumerator.MoveNext())
                {
                    Web.Core.HttpComponent subComponent = enumerator.Current;
                    if (subComponent.Name.StartsWith("networkinterface") && subComponent.GetAttributeCount() > 0)
                    {
                        IEnumerator<Web.Core.HttpAttribute> subAttributesEnumerator = subComponent.GetAttributesEnumerator();
                        while (subAttributesEnumerator.MoveNext())
                        {
                            Web.Core.HttpAttribute attr = subAttributesEnumerator.Current;
                            if ((attr != null) && (attr.PropertyDescription != null) && (attr.PropertyDescription.Status != Framework.AttributeStatus.noaccess))
                            {
                                isReboot = true;
                                break;
                            }
                        }                        
                    }
                }

                if (!isReboot)
                {
                    Framework.UnitDiscovery.DiscoveryHelper.GetInstance().ForceAnnoncement();
                }

            }

            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetNetworkInterfaces);
            return OnVifService.Serialize(new SetNetworkInterfacesResponse());
        }        
      
        public string InterfaceToken
        {
            get
            {
                return this.interfaceTokenField;
            }
            set
            {
                this.interfaceTokenField = value;
            }
        }
        
        public Common.NetworkInterfaceSetConfiguration NetworkInterface
        {
            get
            {
                return this.networkInterfaceField;
            }
            set
            {
                this.networkInterfaceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class SetNetworkInterfacesResponse {
        
        private bool rebootNeededField;
        
        public bool RebootNeeded {
            get {
                return this.rebootNeededField;
            }
            set {
                this.rebootNeededField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=webserver.port,webserver.sslport,webserver.usehttps,webserver.accepthttpsonly,rtspserver.port,rtspserver.enabled&format=noformat")]
    public class GetNetworkProtocols: OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(Web.Core.HttpRequestArgs args)
        {
            GetNetworkProtocolsResponse response = new GetNetworkProtocolsResponse();
            response.NetworkProtocols = new Ion.Services.Web.OnVif.Common.NetworkProtocol[3];
            response.NetworkProtocols[0] = new Ion.Services.Web.OnVif.Common.NetworkProtocol();
            response.NetworkProtocols[1] = new Ion.Services.Web.OnVif.Common.NetworkProtocol();
            response.NetworkProtocols[2] = new Ion.Services.Web.OnVif.Common.NetworkProtocol();
            response.NetworkProtocols[0].Name = Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTP;
            response.NetworkProtocols[1].Name = Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTPS;
            response.NetworkProtocols[2].Name = Ion.Services.Web.OnVif.Common.NetworkProtocolType.RTSP;

            IEnumerator<Web.Core.HttpAttribute> enumerator = args.GetHttpComponent("webserver").GetAttributesEnumerator();
            while (enumerator.MoveNext())
            {
                Web.Core.HttpAttribute attr = enumerator.Current;
                if (attr.PropertyDescription != null)
                {
                    if (attr.PropertyDescription.Status == Framework.AttributeStatus.ok || attr.PropertyDescription.Status == Framework.AttributeStatus.notwritable)
                    {
                        switch (attr.AttributeInfo.Name)
                        {
                            case "port":
                                response.NetworkProtocols[0].Port = new int[1] { Convert.ToInt32(attr.PropertyDescription.Value) };
                                break;
                            case "sslport":
                                response.NetworkProtocols[1].Port = new int[1] { Convert.ToInt32(attr.PropertyDescription.Value) };
                                break;
                            case "usehttps":
                                    bool enableValue = Convert.ToBoolean(attr.PropertyDescription.Value);
                                    response.NetworkProtocols[1].Enabled = enableValue;
                                break;
                            case "accepthttpsonly":
                                    bool enableValue2 = Convert.ToBoolean(attr.PropertyDescription.Value);
                                    response.NetworkProtocols[0].Enabled = !enableValue2;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            enumerator = args.GetHttpComponent("rtspserver").GetAttributesEnumerator();
            while (enumerator.MoveNext())
            {
                Web.Core.HttpAttribute attr = enumerator.Current;
                if (attr.PropertyDescription != null)
                {
                    if (attr.PropertyDescription.Status == Framework.AttributeStatus.ok || attr.PropertyDescription.Status == Framework.AttributeStatus.notwritable)
                    {
                        switch (attr.AttributeInfo.Name)
                        {
                            case "port":
                                response.NetworkProtocols[2].Port = new int[1] { Convert.ToInt32(attr.PropertyDescription.Value) };
                                break;
                            case "enabled":
                                bool enableValue = Convert.ToBoolean(attr.PropertyDescription.Value);
                                response.NetworkProtocols[2].Enabled = enableValue;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            return OnVifService.Serialize(response);
        }
        
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new System.NotImplementedException (); 
		}
		
		public void ReadXml(System.Xml.XmlReader reader)
		{
		}
		

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new System.NotImplementedException (); 
		}
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class GetNetworkProtocolsResponse {
        
        private Common.NetworkProtocol[] networkProtocolsField;
        
        [System.Xml.Serialization.XmlElementAttribute("NetworkProtocols")]
        public Common.NetworkProtocol[] NetworkProtocols {
            get {
                return this.networkProtocolsField;
            }
            set {
                this.networkProtocolsField = value;
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetNetworkProtocols : OnVifBase
    {
        private Common.NetworkProtocol[] networkProtocolsField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.writesystem; }
        }

        public override string TranslateRequest()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            m_MustSave = true;

            if(this.networkProtocolsField != null && this.networkProtocolsField.Length > 0)
            {
                foreach(var networkProtocol in this.networkProtocolsField)
                {
                    if(networkProtocol.Port.Length > 0)
                    {
                        if(networkProtocol.Name == Common.NetworkProtocolType.HTTP)
                        {
                            builder.AppendFormat("webserver.port={0}{1}", networkProtocol.Port[0], Environment.NewLine);
                            if (networkProtocol.Enabled)
                            {
                                builder.AppendFormat("webserver.accepthttpsonly={0}{1}", false, Environment.NewLine);
                            }
                            else
                            {
                                builder.AppendFormat("webserver.accepthttpsonly={0}{1}", true, Environment.NewLine);
                            }
                        }
                        else if(networkProtocol.Name == Common.NetworkProtocolType.HTTPS)
                        {
                            builder.AppendFormat("webserver.sslport={0}{1}", networkProtocol.Port[0], Environment.NewLine);
                            if (networkProtocol.Enabled)
                            {
                                builder.AppendFormat("webserver.usehttps={0}{1}", true, Environment.NewLine);
                            }
                            else
                            {
                                builder.AppendFormat("webserver.usehttps={0}{1}", false, Environment.NewLine);
                            }
                        }
                        else if(networkProtocol.Name == Common.NetworkProtocolType.RTSP)
                        {
                            builder.AppendFormat("rtspserver.port={0}{1}", networkProtocol.Port[0], Environment.NewLine);
                            builder.AppendFormat("rtspserver.enabled={0}{1}", networkProtocol.Enabled, Environment.NewLine);
                        }
                        else
                        {
                            throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.SettingsInvalid, Soap.Common.SoapFaultDetail.ServiceNotSupported);
                        }
                    }
                    
                }
            }

            return GenerateSetParamsPayload(builder.ToString(), true);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, Web.Core.HttpRequestArgs args)
        {                        
            foreach(var httpComponent in args.HttpComponentList)
            {
                if(httpComponent.Name == "webserver")
                {
                    Web.Core.HttpAttribute portAttribute = httpComponent.GetAttribute("port");
                    var property = portAttribute != null ? portAttribute.PropertyDescription : null;
                    if(property != null)
                    {
                        if(property.Status != Ion.Framework.AttributeStatus.ok && property.Status != Ion.Framework.AttributeStatus.notwritable && property.Status != Ion.Framework.AttributeStatus.noaccess)
                        {
                            throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.PortAlreadyInUse, Soap.Common.SoapFaultDetail.PortAlreadyInUse);
                        }
                    }
                }
                else
                {
                    Web.Core.HttpAttribute portAttribute = httpComponent.GetAttribute("port");
                    var property = portAttribute != null ? portAttribute.PropertyDescription : null;
                    if(property != null)
                    {
                        if(property.Status != Ion.Framework.AttributeStatus.ok && property.Status != Ion.Framework.AttributeStatus.notwritable && property.Status != Ion.Framework.AttributeStatus.noaccess)
                        {
                            throw new Soap.Common.SoapException(Soap.Common.SoapErrorCode.Sender, Soap.Common.SoapErrorSubCode.InvalidArgVal, Soap.Common.SoapErrorSubSubCode.PortAlreadyInUse, Soap.Common.SoapFaultDetail.PortAlreadyInUse);
                        }
                    }
                }
            }

            // Reset cache
            Web.OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetNetworkProtocols);


            return SerializeXmlResponse(new SetNetworkProtocolsResponse(), 1024);
        }
      
        [System.Xml.Serialization.XmlElementAttribute("NetworkProtocols")]
        public Common.NetworkProtocol[] NetworkProtocols {
            get {
                return this.networkProtocolsField;
            }
            set {
                this.networkProtocolsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    public class SetNetworkProtocolsResponse : System.Xml.Serialization.IXmlSerializable {
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new System.NotImplementedException (); 
		}
		
		public void ReadXml(System.Xml.XmlReader reader)
		{
			throw new System.NotImplementedException (); 
		}
		
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("SetNetworkProtocolsResponse", "http://www.onvif.org/ver10/device/wsdl"); 			
			writer.WriteEndElement();
		}
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/device/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.gatewayv4,system.gatewayv6&format=noformat")]
    public class GetNetworkDefaultGateway : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readsystem; }
        }

        public override string SerializeFromGetRequest(Web.Core.HttpRequestArgs args)
        {            
            GetNetworkDefaultGatewayResponse response = new GetNetworkDefaultGatewayResponse();
            response.NetworkGateway = new Ion.Services.Web.OnVif.Common.NetworkGateway();

            Web.Core.HttpComponent httpComponent = args.GetHttpComponent("system");

            if (httpComponent != null)
            {
                Web.Core.HttpAttribute attr = httpComponent.GetAttribute("gatewayv4");
                if (attr != null)
                {
                    if (attr.PropertyDescription != null)
                    {
                        if (attr.PropertyDescription.Status == Framework.AttributeStatus.ok || attr.PropertyDescription.Status == Framework.AttributeStatus.notwritable)
                        {
                            response.NetworkGateway.IPv4Address = new string[] { Convert.ToString(attr.PropertyDescription.Value) };
                        }
                    }
                }

                attr = httpComponent.GetAttribute("gatewayv6");
                if (attr != null)
                {
                    if (attr.PropertyDescription != null)
                    {
                        if (attr.PropertyDescription.Status == Framework.AttributeStatus.ok || attr.PropertyDescription.Status == Framework.AttributeStatus.notwritable)
                        {
                            response.NetworkGateway.IPv6Address = new string[] { Convert.ToString(attr.PropertyDescription.Value) };
                        }
                    }
                }
            }


            // Update cache
            string xmlResponse = Ion.Services.Web.OnVifService.Serialize(response);
            OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetNetworkDefaultGateway, xmlResponse);

            return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetNetworkDefaultGateway);
        }

        

		public System.Xml.Schema.XmlSchema GetSchema()
		{
			throw new System.NotImplementedException (); 
		}
		
		public void ReadXml(System.Xml.XmlReader reader)
		{
		}
		
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new System.NotImplementedException (); 
		}
    }
}

namespace Ion.Services.Web.OnVif.FENRERO {
    
    
    namespace Ion.Services.Web.OnVif.FENRERO.DeviceConnection {
        using System;
        using System.Collections.Generic;
        using System.Linq;
        using System.Xml.Serialization;
        
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetBluetoothDeviceStatus : OnVifBase, System.Xml.Serialization.IXmlSerializable {
            
            private string bluetoothDeviceTokenField;
            
            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                throw new global::Ion.Soap.Common.SoapException(global::Ion.Soap.Common.SoapErrorCode.Receiver, global::Ion.Soap.Common.SoapErrorSubCode.Action, global::Ion.Soap.Common.SoapErrorSubSubCode.ActionNotSupported, global::Ion.Soap.Common.SoapFaultDetail.NoConfig);
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string BluetoothDeviceToken {
                get {
                    return this.bluetoothDeviceTokenField;
                }
                set {
                    this.bluetoothDeviceTokenField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "BluetoothDeviceToken")
                    {
                        this.bluetoothDeviceTokenField = reader.ReadString();
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable=false)]
        public partial class GetBluetoothDeviceStatusResponse : System.Xml.Serialization.IXmlSerializable {
            
            private BluetoothStatus statusField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public BluetoothStatus Status {
                get {
                    return this.statusField;
                }
                set {
                    this.statusField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                throw new System.NotImplementedException();
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("GetBluetoothDeviceStatusResponse", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                this.statusField.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetBluetoothDevices : OnVifBase, System.Xml.Serialization.IXmlSerializable {

            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                var response = new GetBluetoothDevicesResponse();
                var list = new List<BluetoothDevice>();
                response.BluetoothDevice = list.ToArray();
                return OnVifService.Serialize(response);
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable=false)]
        public partial class GetBluetoothDevicesResponse : System.Xml.Serialization.IXmlSerializable {
            
            private BluetoothDevice[] bluetoothDeviceField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("BluetoothDevice", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public BluetoothDevice[] BluetoothDevice {
                get {
                    return this.bluetoothDeviceField;
                }
                set {
                    this.bluetoothDeviceField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                throw new System.NotImplementedException();
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("GetBluetoothDevicesResponse", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                foreach(var i in this.bluetoothDeviceField)
                    i.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetGpsReceivers : OnVifBase, System.Xml.Serialization.IXmlSerializable {

            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                var response = new GetGpsReceiversResponse();
                var list = new List<GpsReceiver>();
                list.Add(new GpsReceiver() { gpsReceiverToken = "gps", Enabled = true });
                response.GpsReceiver = list.ToArray();
                return OnVifService.Serialize(response);
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable=false)]
        public partial class GetGpsReceiversResponse : System.Xml.Serialization.IXmlSerializable {
            
            private GpsReceiver[] gpsReceiverField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("GpsReceiver", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public GpsReceiver[] GpsReceiver {
                get {
                    return this.gpsReceiverField;
                }
                set {
                    this.gpsReceiverField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                throw new System.NotImplementedException();
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("GetGpsReceiversResponse", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                foreach(var i in this.gpsReceiverField)
                    i.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetNetworkInterfacesStatus : OnVifBase, System.Xml.Serialization.IXmlSerializable {

            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                var response = new GetNetworkInterfacesStatusResponse();
                var intfs = new List<NetworkInterface>();
                var sm = global::Ion.Framework.Core.ServiceManager.GetInstance();
                global::Ion.Framework.Service.PropertyDescription pd = null;
                var activeNI = Convert.ToString(sm.GetPropertyDescription("system.activeinterface").Value);
                bool isWifiorEthActive = false;

                sm.GetPropertySubComponentNames("system", "networkinterface_", true).ForEach(x =>
                {
                    pd = sm.GetPropertyDescription($"system.{x}.type");
                    var niType = (System.Net.NetworkInformation.NetworkInterfaceType)pd.Value;
                    if (niType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet || niType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                    {
                        pd = sm.GetPropertyDescription($"system.{x}.connected");
                        var niface = new NetworkInterface()
                        {
                            Connected = Convert.ToBoolean(pd.Value),
                            interfaceToken = x,
                            InterfaceType = (int)niType,
                            CurrentNetworkInterface = false
                        };
                        if (string.Compare(activeNI, "eth0", true) == 0 && niType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
                        {
                            niface.CurrentNetworkInterface = true;
                            isWifiorEthActive = true;
                        }
                        else
                            if (string.Compare(activeNI, "wlan0", true) == 0 && niType == System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211)
                        {
                            niface.CurrentNetworkInterface = true;
                            isWifiorEthActive = true;
                        }
                        intfs.Add(niface);
                    }
                });
                var simsList = sm.GetPropertySubComponentNames("system", "sim_", true);
                Convert.ToString(sm.GetPropertyDescription($"system.cellular.operator").Value);
                simsList.ForEach(x =>
                {
                    pd = sm.GetPropertyDescription($"system.{x}.state");
                    var simstate = (global::Ion.Framework.Android.SimState)pd.Value;
                    var nInterface = new NetworkInterface()
                    {
                        Connected = simstate == global::Ion.Framework.Android.SimState.Ready ? true : false,
                        interfaceToken = x,
                        InterfaceType = 243,
                        CurrentNetworkInterface = false
                    };
                    pd = sm.GetPropertyDescription($"system.{x}.isactivedatasim");
                    var isActiveDataSim = Convert.ToBoolean(pd.Value);
                    if (!isWifiorEthActive && isActiveDataSim && nInterface.Connected)
                    {
                        nInterface.CurrentNetworkInterface = true;
                    }
                    intfs.Add(nInterface);
                });
                response.NetworkInterface = intfs.ToArray();
                return OnVifService.Serialize(response);
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }
        
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable=false)]
        public partial class GetNetworkInterfacesStatusResponse : System.Xml.Serialization.IXmlSerializable {
            
            private NetworkInterface[]  networkInterfaceField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute("NetworkInterface", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public NetworkInterface[] NetworkInterface {
                get {
                    return this.networkInterfaceField;
                }
                set {
                    this.networkInterfaceField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                throw new System.NotImplementedException();
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("GetNetworkInterfacesStatusResponse", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                foreach(var i in this.NetworkInterface)
                    i.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetWwanInterfaceStatus : OnVifBase, System.Xml.Serialization.IXmlSerializable {
            
            private string wwanInterfaceTokenField;
            
            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                var sm = global::Ion.Framework.Core.ServiceManager.GetInstance();
                global::Ion.Framework.Service.PropertyDescription pd = sm.GetPropertyDescription($"system.{wwanInterfaceTokenField}.state");
                if (pd == null)
                    throw new global::Ion.Soap.Common.SoapException(global::Ion.Soap.Common.SoapErrorCode.Receiver, global::Ion.Soap.Common.SoapErrorSubCode.Action, global::Ion.Soap.Common.SoapErrorSubSubCode.ActionNotSupported, global::Ion.Soap.Common.SoapFaultDetail.NoConfig);

                var response = new GetWwanInterfaceStatusResponse();
                response.Status = new WwanStatus();
                response.Status.NetworkTypeSpecified = false;
                response.Status.SignalStrengthSpecified = false;
                var simstate = (global::Ion.Framework.Android.SimState)Enum.Parse(typeof(global::Ion.Framework.Android.SimState), Convert.ToString(pd.Value), true);
                response.Status.Connected = simstate == global::Ion.Framework.Android.SimState.Ready ? true :  false ;
                pd = sm.GetPropertyDescription($"system.{wwanInterfaceTokenField}.carrier");
                if (pd != null)
                    response.Status.CarrierName = Convert.ToString(pd.Value);
                pd = sm.GetPropertyDescription($"system.cellular.signalquality");
                if (pd == null)
                    throw new global::Ion.Soap.Common.SoapException(global::Ion.Soap.Common.SoapErrorCode.Receiver, global::Ion.Soap.Common.SoapErrorSubCode.Action, global::Ion.Soap.Common.SoapErrorSubSubCode.ActionNotSupported, global::Ion.Soap.Common.SoapFaultDetail.NoConfig);
                response.Status.SignalStrength = SignalStrength.Good;
                response.Status.SignalStrengthSpecified = true;
                switch ((global::Ion.Framework.SignalQuality)pd.Value)
                {
                    case global::Ion.Framework.SignalQuality.None:
                        response.Status.SignalStrength = SignalStrength.None;
                        break;
                    case global::Ion.Framework.SignalQuality.Moderate:
                        response.Status.SignalStrength = SignalStrength.Good;
                        break;
                    case global::Ion.Framework.SignalQuality.Good:
                        response.Status.SignalStrength = SignalStrength.VeryGood;
                        break;
                    case global::Ion.Framework.SignalQuality.Moderate:
                        response.Status.SignalStrength = SignalStrength.Good;
                        break;
                    case global::Ion.Framework.SignalQuality.Poor:
                        response.Status.SignalStrength = SignalStrength.Bad;
                        break;
                    default:
                        response.Status.SignalStrength = SignalStrength.None;
                        break;
                }
                pd = sm.GetPropertyDescription($"system.cellular.type");
                if(pd != null)
                {
                    var cellType = (global::Ion.Framework.CellType)Enum.Parse(typeof(global::Ion.Framework.CellType), Convert.ToString(pd.Value), true);
                    if(cellType == global::Ion.Framework.CellType.Gsm)
                    {
                        response.Status.NetworkType = MobileNetworkType.gsm;
                    }
                    else if(cellType == global::Ion.Framework.CellType.Lte)
                    {
                        response.Status.NetworkType = MobileNetworkType.lte;
                    }
                    else
                    {
                        response.Status.NetworkType = MobileNetworkType.unknown;
                    }
                    response.Status.NetworkTypeSpecified = true;
                }
                return OnVifService.Serialize(response);
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string WwanInterfaceToken {
                get {
                    return this.wwanInterfaceTokenField;
                }
                set {
                    this.wwanInterfaceTokenField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "WwanInterfaceToken")
                    {
                        this.wwanInterfaceTokenField = reader.ReadString();
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable=false)]
        public partial class GetWwanInterfaceStatusResponse : System.Xml.Serialization.IXmlSerializable {
            
            private WwanStatus statusField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public WwanStatus Status {
                get {
                    return this.statusField;
                }
                set {
                    this.statusField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                throw new System.NotImplementedException();
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("GetWwanInterfaceStatusResponse", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                this.statusField.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetMobileCarrierDetails : OnVifBase, System.Xml.Serialization.IXmlSerializable {

            private string carrierTokenField;

            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                var sm = global::Ion.Framework.Core.ServiceManager.GetInstance();
                var response = new GetMobileCarrierDetailsResponse();
                response.CarrierDetails = new MobileCarrierDetails();
                response.CarrierDetails.CarrierToken = this.CarrierToken;
                var namePd = sm.GetPropertyDescription($"{this.CarrierToken}.name");
                if (namePd == null)
                    throw new global::Ion.Soap.Common.SoapException(global::Ion.Soap.Common.SoapErrorCode.Sender, global::Ion.Soap.Common.SoapErrorSubCode.InvalidArgVal, global::Ion.Soap.Common.SoapErrorSubSubCode.NoConfig, global::Ion.Soap.Common.SoapFaultDetail.NoConfig);
                response.CarrierDetails.Name = Convert.ToString(namePd.Value);
                response.CarrierDetails.Mcc = Convert.ToString(sm.GetPropertyDescription($"{this.CarrierToken}.mcc")?.Value);
                response.CarrierDetails.Mnc = string.Format("{0}",sm.GetPropertyDescription($"{this.CarrierToken}.mnc")?.Value);
                var apns = sm.GetPropertySubComponentNames(this.CarrierToken, "apn_", true);
                response.CarrierDetails.ApnsSupported = apns.Select(x =>
                {
                    var port = Convert.ToUInt16(sm.GetPropertyDescription($"{this.CarrierToken}.{x}.port").Value);
                    return new AccessPointName()
                    {
                        Name = Convert.ToString(sm.GetPropertyDescription($"{this.CarrierToken}.{x}.name").Value),
                        Apn = Convert.ToString(sm.GetPropertyDescription($"{this.CarrierToken}.{x}.apn").Value),
                        Username = Convert.ToString(sm.GetPropertyDescription($"{this.CarrierToken}.{x}.username").Value),
                        Password = Convert.ToString(sm.GetPropertyDescription($"{this.CarrierToken}.{x}.password").Value),
                        Proxy = Convert.ToString(sm.GetPropertyDescription($"{this.CarrierToken}.{x}.proxy").Value),
                        PortSpecified = port != 0 ? true : false,
                        Port = port
                    };
                }).ToArray();
                return OnVifService.Serialize(response);
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string CarrierToken {
                get {
                    return this.carrierTokenField;
                }
                set {
                    this.carrierTokenField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "CarrierToken")
                    {
                        this.carrierTokenField = reader.ReadString();
                    }
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable=false)]
        public partial class GetMobileCarrierDetailsResponse : System.Xml.Serialization.IXmlSerializable {
            
            private MobileCarrierDetails carrierDetailsField;
            
            /// <remarks/>
            [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public MobileCarrierDetails CarrierDetails {
                get {
                    return this.carrierDetailsField;
                }
                set {
                    this.carrierDetailsField = value;
                }
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                throw new System.NotImplementedException();
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                writer.WriteStartElement("GetMobileCarrierDetailsResponse", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                writer.WriteStartElement("CarrierDetails", "http://fenrero.com/ver10/deviceconnectionstatus/wsdl");
                if(this.carrierDetailsField != null)
                    this.carrierDetailsField.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fenrero.com/ver10/deviceconnectionstatus/wsdl")]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fenrero.com/ver10/deviceconnectionstatus/wsdl", IsNullable = false)]
        [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
        public partial class GetMobileCarriers : OnVifBase, System.Xml.Serialization.IXmlSerializable {

            public override OnVifAccess GetAccessLevel
            {
                get
                {
                    return OnVifAccess.readmedia;
                }
            }

            public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args)
            {
                var sm = global::Ion.Framework.Core.ServiceManager.GetInstance();
                var response = new GetMobileCarriersResponse();
                var cons = sm.GetPropertyInstanceNames("cellcarrier_", true);
                var carriers = cons.Select(y => {
                    var apns = sm.GetPropertySubComponentNames(y, "apn_", true);
                    return new MobileCarrierDetails()
                    {
                        CarrierToken = y,
                        Name = Convert.ToString(sm.GetPropertyDescription($"{y}.name").Value),
                        Mcc = Convert.ToString(sm.GetPropertyDescription($"{y}.mcc").Value),
                        Mnc = string.Format("{0}", sm.GetPropertyDescription($"{y}.mnc").Value),
                        ApnsSupported = apns.Select(x =>
                        {
                            var port = Convert.ToUInt16(sm.GetPropertyDescription($"{y}.{x}.port").Value);
                            return new AccessPointName()
                            {
                                Name = Convert.ToString(sm.GetPropertyDescription($"{y}.{x}.name").Value),
                                Apn = Convert.ToString(sm.GetPropertyDescription($"{y}.{x}.apn").Value),
                                Username = Convert.ToString(sm.GetPropertyDescription($"{y}.{x}.username").Value),
                                Password = Convert.ToString(sm.GetPropertyDescription($"{y}.{x}.password").Value),
                                Proxy = Convert.ToString(sm.GetPropertyDescription($"{y}.{x}.proxy").Value),
                                PortSpecified = port != 0 ? true : false,
                                Port = port
                            };
                        }).ToArray()
                    };
                }).ToArray();
                response.Carrier = carriers;
                return OnVifService.Serialize(response);
            }

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                throw new System.NotImplementedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new System.NotImplementedException();
            }
        }
    }
}

namespace Ion.Services.Web.OnVif.Device.Serializers.GetCapabilitiesResponse {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public class XmlSerializationReaderGetCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id68_Security;
        
        private string id78_RELToken;
        
        private string id82_Dot1X;
        
        private string id29_RTP_TCP;
        
        private string id92_DiscoveryResolve;
        
        private string id98_SupportedVersions;
        
        private string id77_KerberosToken;
        
        private string id89_AuxiliaryCommands;
        
        private string id9_Imaging;
        
        private string id94_RemoteDiscovery;
        
        private string id52_StreamingCapabilities;
        
        private string id70_SecurityCapabilities;
        
        private string id113_NetworkCapabilitiesExtension;
        
        private string id106_Major;
        
        private string id116_AnalyticsCapabilities;
        
        private string id39_DynamicRecordings;
        
        private string id26_AnalyticsDeviceExtension;
        
        private string id11_PTZ;
        
        private string id41_MaxStringLength;
        
        private string id57_RTPMulticast;
        
        private string id93_DiscoveryBye;
        
        private string id33_ReplayCapabilities;
        
        private string id97_FirmwareUpgrade;
        
        private string id56_RealTimeStreamingCapabilities;
        
        private string id44_DeviceIOCapabilities;
        
        private string id42_DisplayCapabilities;
        
        private string id22_CapabilitiesExtension2;
        
        private string id99_SystemCapabilitiesExtension;
        
        private string id61_WSSubscriptionPolicySupport;
        
        private string id109_IPFilter;
        
        private string id71_TLS11;
        
        private string id47_AudioSources;
        
        private string id18_Replay;
        
        private string id28_RTP_Multicast;
        
        private string id37_ReceiverSource;
        
        private string id91_SystemCapabilities;
        
        private string id5_Item;
        
        private string id67_IO;
        
        private string id110_ZeroConfiguration;
        
        private string id7_Device;
        
        private string id65_Network;
        
        private string id30_RTP_RTSP_TCP;
        
        private string id62_WSPullPointSupport;
        
        private string id14_DeviceIO;
        
        private string id74_AccessPolicyConfig;
        
        private string id76_SAMLToken;
        
        private string id10_Media;
        
        private string id111_IPVersion6;
        
        private string id75_X509Token;
        
        private string id36_RecordingCapabilities;
        
        private string id23_AnalyticsDeviceCapabilities;
        
        private string id21_Extensions;
        
        private string id105_OnvifVersion;
        
        private string id25_RuleSupport;
        
        private string id59_ImagingCapabilities;
        
        private string id79_SecurityCapabilitiesExtension;
        
        private string id117_AnalyticsModuleSupport;
        
        private string id80_TLS10;
        
        private string id100_HttpFirmwareUpgrade;
        
        private string id20_AnalyticsDevice;
        
        private string id96_SystemLogging;
        
        private string id34_SearchCapabilities;
        
        private string id58_Item;
        
        private string id38_MediaProfileSource;
        
        private string id69_DeviceCapabilitiesExtension;
        
        private string id16_Recording;
        
        private string id1_GetCapabilitiesResponse;
        
        private string id84_RemoteUserHandling;
        
        private string id66_System;
        
        private string id115_NetworkCapabilitiesExtension2;
        
        private string id32_MaximumRTSPURILength;
        
        private string id102_HttpSystemLogging;
        
        private string id27_ReceiverCapabilities;
        
        private string id17_Search;
        
        private string id51_MediaCapabilities;
        
        private string id95_SystemBackup;
        
        private string id43_FixedLayout;
        
        private string id46_VideoOutputs;
        
        private string id88_Auxiliary;
        
        private string id63_Item;
        
        private string id4_Capabilities;
        
        private string id35_MetadataSearch;
        
        private string id48_AudioOutputs;
        
        private string id6_Analytics;
        
        private string id12_Extension;
        
        private string id83_SupportedEAPMethod;
        
        private string id85_IOCapabilities;
        
        private string id55_MaximumNumberOfProfiles;
        
        private string id13_CapabilitiesExtension;
        
        private string id54_ProfileCapabilities;
        
        private string id87_IOCapabilitiesExtension;
        
        private string id90_IOCapabilitiesExtension2;
        
        private string id15_Display;
        
        private string id24_XAddr;
        
        private string id60_EventCapabilities;
        
        private string id64_DeviceCapabilities;
        
        private string id81_SecurityCapabilitiesExtension2;
        
        private string id104_SystemCapabilitiesExtension2;
        
        private string id49_RelayOutputs;
        
        private string id53_MediaCapabilitiesExtension;
        
        private string id73_OnboardKeyGeneration;
        
        private string id50_PTZCapabilities;
        
        private string id45_VideoSources;
        
        private string id72_TLS12;
        
        private string id86_InputConnectors;
        
        private string id40_DynamicTracks;
        
        private string id112_DynDNS;
        
        private string id114_Dot11Configuration;
        
        private string id108_NetworkCapabilities;
        
        private string id107_Minor;
        
        private string id31_SupportedReceivers;
        
        private string id19_Receiver;
        
        private string id2_Item;
        
        private string id3_Item;
        
        private string id103_HttpSupportInformation;
        
        private string id101_HttpSystemBackup;
        
        private string id8_Events;
        
        public object Read38_GetCapabilitiesResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_GetCapabilitiesResponse) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read37_GetCapabilitiesResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetCapabilitiesResponse");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse Read37_GetCapabilitiesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse o = new Ion.Services.Web.OnVif.Device.GetCapabilitiesResponse();
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id4_Capabilities) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)) 
                                && !paramsRead[0])) {
                        o.Capabilities = this.Read36_Capabilities(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/device/wsdl:Capabilities");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/device/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.Capabilities Read36_Capabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id4_Capabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Capabilities o = new Ion.Services.Web.OnVif.Common.Capabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount0 = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount0, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id6_Analytics) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.Analytics = this.Read2_AnalyticsCapabilities(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id7_Device) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.Device = this.Read17_DeviceCapabilities(false, false);
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id8_Events) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.Events = this.Read18_EventCapabilities(false, false);
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id9_Imaging) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.Imaging = this.Read19_ImagingCapabilities(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id10_Media) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.Media = this.Read24_MediaCapabilities(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id11_PTZ) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.PTZ = this.Read25_PTZCapabilities(false, false);
                        paramsRead[5] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[6])) {
                        o.Extension = this.Read35_CapabilitiesExtension(false, false);
                        paramsRead[6] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Device, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Imaging, http://www.onvif.org/ver10/schema:Media, http://www.onvif.org/ver10/schema:PTZ, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Analytics, http://www.onvif.org/ver10/schema:Device, http://www.onvif.org/ver10/schema:Events, http://www.onvif.org/ver10/schema:Imaging, http://www.onvif.org/ver10/schema:Media, http://www.onvif.org/ver10/schema:PTZ, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.CapabilitiesExtension Read35_CapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id13_CapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.CapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.CapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount0 = 0;
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id14_DeviceIO) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.DeviceIO = this.Read26_DeviceIOCapabilities(false, false);
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id15_Display) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.Display = this.Read27_DisplayCapabilities(false, false);
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id16_Recording) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.Recording = this.Read28_RecordingCapabilities(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id17_Search) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.Search = this.Read29_SearchCapabilities(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id18_Replay) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.Replay = this.Read30_ReplayCapabilities(false, false);
                        paramsRead[5] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id19_Receiver) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[6])) {
                        o.Receiver = this.Read31_ReceiverCapabilities(false, false);
                        paramsRead[6] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id20_AnalyticsDevice) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[7])) {
                        o.AnalyticsDevice = this.Read33_AnalyticsDeviceCapabilities(false, false);
                        paramsRead[7] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id21_Extensions) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[8])) {
                        o.Extensions = this.Read34_CapabilitiesExtension2(false, false);
                        paramsRead[8] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount0, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:DeviceIO, http://www.onvif.org/ver10/schema:Display, http://www.onvif.org/ver10/schema:Recording, http://www.onvif.org/ver10/schema:Search, http://www.onvif.org/ver10/schema:Replay, http://www.onvif.org/ver10/schema:Receiver, http://www.onvif.org/ver10/schema:AnalyticsDevice, http://www.onvif.org/ver10/schema:Extensions");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.CapabilitiesExtension2 Read34_CapabilitiesExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id22_CapabilitiesExtension2) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.CapabilitiesExtension2 o = new Ion.Services.Web.OnVif.Common.CapabilitiesExtension2();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount0, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AnalyticsDeviceCapabilities Read33_AnalyticsDeviceCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id23_AnalyticsDeviceCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsDeviceCapabilities o = new Ion.Services.Web.OnVif.Common.AnalyticsDeviceCapabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount1 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount1, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount1++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount1, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id25_RuleSupport) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.RuleSupportSpecified = true;
                        o.RuleSupport = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.Extension = this.Read32_AnalyticsDeviceExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:RuleSupport, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:RuleSupport, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount1, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AnalyticsDeviceExtension Read32_AnalyticsDeviceExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id26_AnalyticsDeviceExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsDeviceExtension o = new Ion.Services.Web.OnVif.Common.AnalyticsDeviceExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.ReceiverCapabilities Read31_ReceiverCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id27_ReceiverCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ReceiverCapabilities o = new Ion.Services.Web.OnVif.Common.ReceiverCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount2 = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount2, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount2++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id28_RTP_Multicast) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.RTP_Multicast = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id29_RTP_TCP) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.RTP_TCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id30_RTP_RTSP_TCP) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.RTP_RTSP_TCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id31_SupportedReceivers) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.SupportedReceivers = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id32_MaximumRTSPURILength) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.MaximumRTSPURILength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:RTP_Multicast, http://www.onvif.org/ver10/schema:RTP_TCP, http://www.onvif.org/ver10/schema:RTP_RTSP_TCP, http://www.onvif.org/ver10/schema:SupportedReceivers, http://www.onvif.org/ver10/schema:MaximumRTSPURILength");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.ReplayCapabilities Read30_ReplayCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id33_ReplayCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ReplayCapabilities o = new Ion.Services.Web.OnVif.Common.ReplayCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount3 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount3, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount3++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SearchCapabilities Read29_SearchCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id34_SearchCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SearchCapabilities o = new Ion.Services.Web.OnVif.Common.SearchCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount4 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount4, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount4++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount4, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id35_MetadataSearch) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.MetadataSearch = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:MetadataSearch");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount4, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.RecordingCapabilities Read28_RecordingCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id36_RecordingCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingCapabilities o = new Ion.Services.Web.OnVif.Common.RecordingCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount5 = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount5, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount5++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount5, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount5, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id37_ReceiverSource) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.ReceiverSource = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id38_MediaProfileSource) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.MediaProfileSource = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id39_DynamicRecordings) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.DynamicRecordings = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id40_DynamicTracks) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.DynamicTracks = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id41_MaxStringLength) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.MaxStringLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:ReceiverSource, http://www.onvif.org/ver10/schema:MediaProfileSource, http://www.onvif.org/ver10/schema:DynamicRecordings, http://www.onvif.org/ver10/schema:DynamicTracks, http://www.onvif.org/ver10/schema:MaxStringLength");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount5, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.DisplayCapabilities Read27_DisplayCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id42_DisplayCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.DisplayCapabilities o = new Ion.Services.Web.OnVif.Common.DisplayCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount6 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount6, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount6++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount6, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount6, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id43_FixedLayout) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.FixedLayout = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:FixedLayout");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount6, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.DeviceIOCapabilities Read26_DeviceIOCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id44_DeviceIOCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.DeviceIOCapabilities o = new Ion.Services.Web.OnVif.Common.DeviceIOCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount7 = 0;
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount7, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount7++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount7, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount7, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id45_VideoSources) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.VideoSources = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id46_VideoOutputs) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.VideoOutputs = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id47_AudioSources) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.AudioSources = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id48_AudioOutputs) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.AudioOutputs = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id49_RelayOutputs) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.RelayOutputs = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:VideoSources, http://www.onvif.org/ver10/schema:VideoOutputs, http://www.onvif.org/ver10/schema:AudioSources, http://www.onvif.org/ver10/schema:AudioOutputs, http://www.onvif.org/ver10/schema:RelayOutputs");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount7, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.PTZCapabilities Read25_PTZCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id50_PTZCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZCapabilities o = new Ion.Services.Web.OnVif.Common.PTZCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount8 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount8, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount8++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount8, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount8, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount8, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.MediaCapabilities Read24_MediaCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id51_MediaCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MediaCapabilities o = new Ion.Services.Web.OnVif.Common.MediaCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount9 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount9, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount9++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount9, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id52_StreamingCapabilities) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.StreamingCapabilities = this.Read21_RealTimeStreamingCapabilities(false, false);
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.Extension = this.Read23_MediaCapabilitiesExtension(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:StreamingCapabilities, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount9, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.MediaCapabilitiesExtension Read23_MediaCapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id53_MediaCapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MediaCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.MediaCapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount10 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount10, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount10++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount10, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount10, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id54_ProfileCapabilities) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.ProfileCapabilities = this.Read22_ProfileCapabilities(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:ProfileCapabilities");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount10, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.ProfileCapabilities Read22_ProfileCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id54_ProfileCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ProfileCapabilities o = new Ion.Services.Web.OnVif.Common.ProfileCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount11 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount11, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount11++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount11, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount11, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations15 = 0;
            int readerCount15 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id55_MaximumNumberOfProfiles) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.MaximumNumberOfProfiles = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:MaximumNumberOfProfiles");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations15, ref readerCount15);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount11, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilities Read21_RealTimeStreamingCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id56_RealTimeStreamingCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilities o = new Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount12 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount12, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount12++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount12, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount12, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id57_RTPMulticast) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.RTPMulticastSpecified = true;
                        o.RTPMulticast = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id29_RTP_TCP) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.RTP_TCPSpecified = true;
                        o.RTP_TCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id30_RTP_RTSP_TCP) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.RTP_RTSP_TCPSpecified = true;
                        o.RTP_RTSP_TCP = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.Extension = this.Read20_Item(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:RTPMulticast, http://www.onvif.org/ver10/schema:RTP_TCP, http://www.onvif.org/ver10/schema:RTP_RTSP_TCP, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:RTPMulticast, http://www.onvif.org/ver10/schema:RTP_TCP, http://www.onvif.org/ver10/schema:RTP_RTSP_TCP, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount12, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilitiesExtension Read20_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id58_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.RealTimeStreamingCapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations17 = 0;
            int readerCount17 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations17, ref readerCount17);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.ImagingCapabilities Read19_ImagingCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id59_ImagingCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ImagingCapabilities o = new Ion.Services.Web.OnVif.Common.ImagingCapabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount13 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount13, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount13++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount13, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount13, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount18 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations18, ref readerCount18);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount13, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.EventCapabilities Read18_EventCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id60_EventCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.EventCapabilities o = new Ion.Services.Web.OnVif.Common.EventCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount14 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount14, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount14++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount14, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount14, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id61_WSSubscriptionPolicySupport) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.WSSubscriptionPolicySupport = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id62_WSPullPointSupport) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.WSPullPointSupport = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id63_Item) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.WSPausableSubscriptionManagerInterfaceSupport = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:WSSubscriptionPolicySupport, http://www.onvif.org/ver10/schema:WSPullPointSupport, http://www.onvif.org/ver10/schema:WSPausableSubscriptionManagerInterfaceSupport");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount14, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.DeviceCapabilities Read17_DeviceCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id64_DeviceCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.DeviceCapabilities o = new Ion.Services.Web.OnVif.Common.DeviceCapabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount15 = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount15, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount15++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount15, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount15, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations20 = 0;
            int readerCount20 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id65_Network) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.Network = this.Read5_NetworkCapabilities(false, false);
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id66_System) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.System = this.Read9_SystemCapabilities(false, false);
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id67_IO) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.IO = this.Read12_IOCapabilities(false, false);
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id68_Security) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.Security = this.Read15_SecurityCapabilities(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.Extension = this.Read16_DeviceCapabilitiesExtension(false, false);
                        paramsRead[5] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:Network, http://www.onvif.org/ver10/schema:System, http://www.onvif.org/ver10/schema:IO, http://www.onvif.org/ver10/schema:Security, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:Network, http://www.onvif.org/ver10/schema:System, http://www.onvif.org/ver10/schema:IO, http://www.onvif.org/ver10/schema:Security, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations20, ref readerCount20);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount15, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.DeviceCapabilitiesExtension Read16_DeviceCapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id69_DeviceCapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.DeviceCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.DeviceCapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations21 = 0;
            int readerCount21 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations21, ref readerCount21);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SecurityCapabilities Read15_SecurityCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id70_SecurityCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SecurityCapabilities o = new Ion.Services.Web.OnVif.Common.SecurityCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount16 = 0;
            bool[] paramsRead = new bool[11];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount16, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount16++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount16, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount16, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations22 = 0;
            int readerCount22 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id71_TLS11) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.TLS11 = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id72_TLS12) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.TLS12 = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id73_OnboardKeyGeneration) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.OnboardKeyGeneration = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id74_AccessPolicyConfig) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.AccessPolicyConfig = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id75_X509Token) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.X509Token = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id76_SAMLToken) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.SAMLToken = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id77_KerberosToken) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[6])) {
                        o.KerberosToken = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id78_RELToken) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[7])) {
                        o.RELToken = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[9])) {
                        o.Extension = this.Read14_SecurityCapabilitiesExtension(false, false);
                        paramsRead[9] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:TLS1.1, http://www.onvif.org/ver10/schema:TLS1.2, http://www.onvif.org/ver10/schema:OnboardKeyGeneration, http://www.onvif.org/ver10/schema:AccessPolicyConfig, http://www.onvif.org/ver10/schema:X.509Token, http://www.onvif.org/ver10/schema:SAMLToken, http://www.onvif.org/ver10/schema:KerberosToken, http://www.onvif.org/ver10/schema:RELToken, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations22, ref readerCount22);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount16, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension Read14_SecurityCapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id79_SecurityCapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations23 = 0;
            int readerCount23 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id80_TLS10) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.TLS10 = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.Extension = this.Read13_SecurityCapabilitiesExtension2(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:TLS1.0, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:TLS1.0, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations23, ref readerCount23);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension2 Read13_SecurityCapabilitiesExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id81_SecurityCapabilitiesExtension2) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension2 o = new Ion.Services.Web.OnVif.Common.SecurityCapabilitiesExtension2();
            int[] supportedEAPMethod_list = null;
            int supportedEAPMethod_count = 0;
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SupportedEAPMethod = ((int[])(ShrinkArray(supportedEAPMethod_list, supportedEAPMethod_count, typeof(int), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id82_Dot1X) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.Dot1X = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id83_SupportedEAPMethod) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        supportedEAPMethod_list = ((int[])(EnsureArrayIndex(supportedEAPMethod_list, supportedEAPMethod_count, typeof(int))));
                        supportedEAPMethod_list[supportedEAPMethod_count++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id84_RemoteUserHandling) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.RemoteUserHandling = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Dot1X, http://www.onvif.org/ver10/schema:SupportedEAPMethod, http://www.onvif.org/ver10/schema:RemoteUserHandling");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations24, ref readerCount24);
            }
            o.SupportedEAPMethod = ((int[])(ShrinkArray(supportedEAPMethod_list, supportedEAPMethod_count, typeof(int), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.IOCapabilities Read12_IOCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id85_IOCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IOCapabilities o = new Ion.Services.Web.OnVif.Common.IOCapabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount17 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount17, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount17++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount17, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount17, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations25 = 0;
            int readerCount25 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id86_InputConnectors) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.InputConnectorsSpecified = true;
                        o.InputConnectors = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id49_RelayOutputs) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.RelayOutputsSpecified = true;
                        o.RelayOutputs = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.Extension = this.Read11_IOCapabilitiesExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:InputConnectors, http://www.onvif.org/ver10/schema:RelayOutputs, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:InputConnectors, http://www.onvif.org/ver10/schema:RelayOutputs, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations25, ref readerCount25);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount17, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension Read11_IOCapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id87_IOCapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            string[] auxiliaryCommands_list = null;
            int auxiliaryCommands_count = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount18 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount18, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount18++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AuxiliaryCommands = ((string[])(ShrinkArray(auxiliaryCommands_list, auxiliaryCommands_count, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount18, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AuxiliaryCommands = ((string[])(ShrinkArray(auxiliaryCommands_list, auxiliaryCommands_count, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount18, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations26 = 0;
            int readerCount26 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id88_Auxiliary) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.AuxiliarySpecified = true;
                        o.Auxiliary = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id89_AuxiliaryCommands) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        auxiliaryCommands_list = ((string[])(EnsureArrayIndex(auxiliaryCommands_list, auxiliaryCommands_count, typeof(string))));
                        auxiliaryCommands_list[auxiliaryCommands_count++] = Reader.ReadElementString();
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.Extension = this.Read10_IOCapabilitiesExtension2(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Auxiliary, http://www.onvif.org/ver10/schema:AuxiliaryCommands, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations26, ref readerCount26);
            }
            o.AuxiliaryCommands = ((string[])(ShrinkArray(auxiliaryCommands_list, auxiliaryCommands_count, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount18, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension2 Read10_IOCapabilitiesExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id90_IOCapabilitiesExtension2) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension2 o = new Ion.Services.Web.OnVif.Common.IOCapabilitiesExtension2();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations27 = 0;
            int readerCount27 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations27, ref readerCount27);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SystemCapabilities Read9_SystemCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id91_SystemCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SystemCapabilities o = new Ion.Services.Web.OnVif.Common.SystemCapabilities();
            Ion.Services.Web.OnVif.Common.OnvifVersion[] supportedVersions_list = null;
            int supportedVersions_count = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount19 = 0;
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount19, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount19++] = attr;
                }
            }
            o.SupportedVersions = ((Ion.Services.Web.OnVif.Common.OnvifVersion[])(ShrinkArray(supportedVersions_list, supportedVersions_count, typeof(Ion.Services.Web.OnVif.Common.OnvifVersion), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount19, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SupportedVersions = ((Ion.Services.Web.OnVif.Common.OnvifVersion[])(ShrinkArray(supportedVersions_list, supportedVersions_count, typeof(Ion.Services.Web.OnVif.Common.OnvifVersion), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount19, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations28 = 0;
            int readerCount28 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id92_DiscoveryResolve) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.DiscoveryResolve = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id93_DiscoveryBye) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.DiscoveryBye = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id94_RemoteDiscovery) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.RemoteDiscovery = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id95_SystemBackup) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.SystemBackup = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id96_SystemLogging) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.SystemLogging = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id97_FirmwareUpgrade) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.FirmwareUpgrade = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id98_SupportedVersions) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        supportedVersions_list = ((Ion.Services.Web.OnVif.Common.OnvifVersion[])(EnsureArrayIndex(supportedVersions_list, supportedVersions_count, typeof(Ion.Services.Web.OnVif.Common.OnvifVersion))));
                        supportedVersions_list[supportedVersions_count++] = this.Read6_OnvifVersion(false, false);
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[7])) {
                        o.Extension = this.Read8_SystemCapabilitiesExtension(false, false);
                        paramsRead[7] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:DiscoveryResolve, http://www.onvif.org/ver10/schema:DiscoveryBye, http://www.onvif.org/ver10/schema:RemoteDiscovery, http://www.onvif.org/ver10/schema:SystemBackup, http://www.onvif.org/ver10/schema:SystemLogging, http://www.onvif.org/ver10/schema:FirmwareUpgrade, http://www.onvif.org/ver10/schema:SupportedVersions, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:DiscoveryResolve, http://www.onvif.org/ver10/schema:DiscoveryBye, http://www.onvif.org/ver10/schema:RemoteDiscovery, http://www.onvif.org/ver10/schema:SystemBackup, http://www.onvif.org/ver10/schema:SystemLogging, http://www.onvif.org/ver10/schema:FirmwareUpgrade, http://www.onvif.org/ver10/schema:SupportedVersions, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations28, ref readerCount28);
            }
            o.SupportedVersions = ((Ion.Services.Web.OnVif.Common.OnvifVersion[])(ShrinkArray(supportedVersions_list, supportedVersions_count, typeof(Ion.Services.Web.OnVif.Common.OnvifVersion), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount19, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension Read8_SystemCapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id99_SystemCapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations29 = 0;
            int readerCount29 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id100_HttpFirmwareUpgrade) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.HttpFirmwareUpgradeSpecified = true;
                        o.HttpFirmwareUpgrade = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id101_HttpSystemBackup) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.HttpSystemBackupSpecified = true;
                        o.HttpSystemBackup = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id102_HttpSystemLogging) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.HttpSystemLoggingSpecified = true;
                        o.HttpSystemLogging = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id103_HttpSupportInformation) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.HttpSupportInformationSpecified = true;
                        o.HttpSupportInformation = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[5])) {
                        o.Extension = this.Read7_SystemCapabilitiesExtension2(false, false);
                        paramsRead[5] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:HttpFirmwareUpgrade, http://www.onvif.org/ver10/schema:HttpSystemBackup, http://www.onvif.org/ver10/schema:HttpSystemLogging, http://www.onvif.org/ver10/schema:HttpSupportInformation, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations29, ref readerCount29);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension2 Read7_SystemCapabilitiesExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id104_SystemCapabilitiesExtension2) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension2 o = new Ion.Services.Web.OnVif.Common.SystemCapabilitiesExtension2();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations30 = 0;
            int readerCount30 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations30, ref readerCount30);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.OnvifVersion Read6_OnvifVersion(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id105_OnvifVersion) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OnvifVersion o = new Ion.Services.Web.OnVif.Common.OnvifVersion();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations31 = 0;
            int readerCount31 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id106_Major) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.Major = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id107_Minor) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.Minor = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Major, http://www.onvif.org/ver10/schema:Minor");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Major, http://www.onvif.org/ver10/schema:Minor");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations31, ref readerCount31);
            }
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkCapabilities Read5_NetworkCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id108_NetworkCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkCapabilities o = new Ion.Services.Web.OnVif.Common.NetworkCapabilities();
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount20 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount20, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount20++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount20, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount20, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations32 = 0;
            int readerCount32 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id109_IPFilter) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.IPFilterSpecified = true;
                        o.IPFilter = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id110_ZeroConfiguration) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.ZeroConfigurationSpecified = true;
                        o.ZeroConfiguration = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id111_IPVersion6) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.IPVersion6Specified = true;
                        o.IPVersion6 = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id112_DynDNS) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[3])) {
                        o.DynDNSSpecified = true;
                        o.DynDNS = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[4])) {
                        o.Extension = this.Read4_NetworkCapabilitiesExtension(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:IPFilter, http://www.onvif.org/ver10/schema:ZeroConfiguration, http://www.onvif.org/ver10/schema:IPVersion6, http://www.onvif.org/ver10/schema:DynDNS, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:IPFilter, http://www.onvif.org/ver10/schema:ZeroConfiguration, http://www.onvif.org/ver10/schema:IPVersion6, http://www.onvif.org/ver10/schema:DynDNS, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations32, ref readerCount32);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount20, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension Read4_NetworkCapabilitiesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id113_NetworkCapabilitiesExtension) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension o = new Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations33 = 0;
            int readerCount33 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id114_Dot11Configuration) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.Dot11ConfigurationSpecified = true;
                        o.Dot11Configuration = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.Extension = this.Read3_NetworkCapabilitiesExtension2(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Dot11Configuration, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations33, ref readerCount33);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension2 Read3_NetworkCapabilitiesExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id115_NetworkCapabilitiesExtension2) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension2 o = new Ion.Services.Web.OnVif.Common.NetworkCapabilitiesExtension2();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations34 = 0;
            int readerCount34 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                    pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations34, ref readerCount34);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        private Ion.Services.Web.OnVif.Common.AnalyticsCapabilities Read2_AnalyticsCapabilities(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id116_AnalyticsCapabilities) 
                        || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsCapabilities o = new Ion.Services.Web.OnVif.Common.AnalyticsCapabilities();
            System.Xml.XmlElement[] pckg = null;
            int pckgCount1 = 0;
            System.Xml.XmlAttribute[] attrList = null;
            int attrCount21 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    attrList = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrList, attrCount21, typeof(System.Xml.XmlAttribute))));
                    attrList[attrCount21++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount21, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount21, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations35 = 0;
            int readerCount35 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)(this.id24_XAddr) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[0])) {
                        o.XAddr = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id25_RuleSupport) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[1])) {
                        o.RuleSupport = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id117_AnalyticsModuleSupport) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) 
                                && !paramsRead[2])) {
                        o.AnalyticsModuleSupport = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        pckg = ((System.Xml.XmlElement[])(EnsureArrayIndex(pckg, pckgCount1, typeof(System.Xml.XmlElement))));
                        pckg[pckgCount1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:XAddr, http://www.onvif.org/ver10/schema:RuleSupport, http://www.onvif.org/ver10/schema:AnalyticsModuleSupport");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations35, ref readerCount35);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrList, attrCount21, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(pckg, pckgCount1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id68_Security = Reader.NameTable.Add(@"Security");
            this.id78_RELToken = Reader.NameTable.Add(@"RELToken");
            this.id82_Dot1X = Reader.NameTable.Add(@"Dot1X");
            this.id29_RTP_TCP = Reader.NameTable.Add(@"RTP_TCP");
            this.id92_DiscoveryResolve = Reader.NameTable.Add(@"DiscoveryResolve");
            this.id98_SupportedVersions = Reader.NameTable.Add(@"SupportedVersions");
            this.id77_KerberosToken = Reader.NameTable.Add(@"KerberosToken");
            this.id89_AuxiliaryCommands = Reader.NameTable.Add(@"AuxiliaryCommands");
            this.id9_Imaging = Reader.NameTable.Add(@"Imaging");
            this.id94_RemoteDiscovery = Reader.NameTable.Add(@"RemoteDiscovery");
            this.id52_StreamingCapabilities = Reader.NameTable.Add(@"StreamingCapabilities");
            this.id70_SecurityCapabilities = Reader.NameTable.Add(@"SecurityCapabilities");
            this.id113_NetworkCapabilitiesExtension = Reader.NameTable.Add(@"NetworkCapabilitiesExtension");
            this.id106_Major = Reader.NameTable.Add(@"Major");
            this.id116_AnalyticsCapabilities = Reader.NameTable.Add(@"AnalyticsCapabilities");
            this.id39_DynamicRecordings = Reader.NameTable.Add(@"DynamicRecordings");
            this.id26_AnalyticsDeviceExtension = Reader.NameTable.Add(@"AnalyticsDeviceExtension");
            this.id11_PTZ = Reader.NameTable.Add(@"PTZ");
            this.id41_MaxStringLength = Reader.NameTable.Add(@"MaxStringLength");
            this.id57_RTPMulticast = Reader.NameTable.Add(@"RTPMulticast");
            this.id93_DiscoveryBye = Reader.NameTable.Add(@"DiscoveryBye");
            this.id33_ReplayCapabilities = Reader.NameTable.Add(@"ReplayCapabilities");
            this.id97_FirmwareUpgrade = Reader.NameTable.Add(@"FirmwareUpgrade");
            this.id56_RealTimeStreamingCapabilities = Reader.NameTable.Add(@"RealTimeStreamingCapabilities");
            this.id44_DeviceIOCapabilities = Reader.NameTable.Add(@"DeviceIOCapabilities");
            this.id42_DisplayCapabilities = Reader.NameTable.Add(@"DisplayCapabilities");
            this.id22_CapabilitiesExtension2 = Reader.NameTable.Add(@"CapabilitiesExtension2");
            this.id99_SystemCapabilitiesExtension = Reader.NameTable.Add(@"SystemCapabilitiesExtension");
            this.id61_WSSubscriptionPolicySupport = Reader.NameTable.Add(@"WSSubscriptionPolicySupport");
            this.id109_IPFilter = Reader.NameTable.Add(@"IPFilter");
            this.id71_TLS11 = Reader.NameTable.Add(@"TLS1.1");
            this.id47_AudioSources = Reader.NameTable.Add(@"AudioSources");
            this.id18_Replay = Reader.NameTable.Add(@"Replay");
            this.id28_RTP_Multicast = Reader.NameTable.Add(@"RTP_Multicast");
            this.id37_ReceiverSource = Reader.NameTable.Add(@"ReceiverSource");
            this.id91_SystemCapabilities = Reader.NameTable.Add(@"SystemCapabilities");
            this.id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id67_IO = Reader.NameTable.Add(@"IO");
            this.id110_ZeroConfiguration = Reader.NameTable.Add(@"ZeroConfiguration");
            this.id7_Device = Reader.NameTable.Add(@"Device");
            this.id65_Network = Reader.NameTable.Add(@"Network");
            this.id30_RTP_RTSP_TCP = Reader.NameTable.Add(@"RTP_RTSP_TCP");
            this.id62_WSPullPointSupport = Reader.NameTable.Add(@"WSPullPointSupport");
            this.id14_DeviceIO = Reader.NameTable.Add(@"DeviceIO");
            this.id74_AccessPolicyConfig = Reader.NameTable.Add(@"AccessPolicyConfig");
            this.id76_SAMLToken = Reader.NameTable.Add(@"SAMLToken");
            this.id10_Media = Reader.NameTable.Add(@"Media");
            this.id111_IPVersion6 = Reader.NameTable.Add(@"IPVersion6");
            this.id75_X509Token = Reader.NameTable.Add(@"X.509Token");
            this.id36_RecordingCapabilities = Reader.NameTable.Add(@"RecordingCapabilities");
            this.id23_AnalyticsDeviceCapabilities = Reader.NameTable.Add(@"AnalyticsDeviceCapabilities");
            this.id21_Extensions = Reader.NameTable.Add(@"Extensions");
            this.id105_OnvifVersion = Reader.NameTable.Add(@"OnvifVersion");
            this.id25_RuleSupport = Reader.NameTable.Add(@"RuleSupport");
            this.id59_ImagingCapabilities = Reader.NameTable.Add(@"ImagingCapabilities");
            this.id79_SecurityCapabilitiesExtension = Reader.NameTable.Add(@"SecurityCapabilitiesExtension");
            this.id117_AnalyticsModuleSupport = Reader.NameTable.Add(@"AnalyticsModuleSupport");
            this.id80_TLS10 = Reader.NameTable.Add(@"TLS1.0");
            this.id100_HttpFirmwareUpgrade = Reader.NameTable.Add(@"HttpFirmwareUpgrade");
            this.id20_AnalyticsDevice = Reader.NameTable.Add(@"AnalyticsDevice");
            this.id96_SystemLogging = Reader.NameTable.Add(@"SystemLogging");
            this.id34_SearchCapabilities = Reader.NameTable.Add(@"SearchCapabilities");
            this.id58_Item = Reader.NameTable.Add(@"RealTimeStreamingCapabilitiesExtension");
            this.id38_MediaProfileSource = Reader.NameTable.Add(@"MediaProfileSource");
            this.id69_DeviceCapabilitiesExtension = Reader.NameTable.Add(@"DeviceCapabilitiesExtension");
            this.id16_Recording = Reader.NameTable.Add(@"Recording");
            this.id1_GetCapabilitiesResponse = Reader.NameTable.Add(@"GetCapabilitiesResponse");
            this.id84_RemoteUserHandling = Reader.NameTable.Add(@"RemoteUserHandling");
            this.id66_System = Reader.NameTable.Add(@"System");
            this.id115_NetworkCapabilitiesExtension2 = Reader.NameTable.Add(@"NetworkCapabilitiesExtension2");
            this.id32_MaximumRTSPURILength = Reader.NameTable.Add(@"MaximumRTSPURILength");
            this.id102_HttpSystemLogging = Reader.NameTable.Add(@"HttpSystemLogging");
            this.id27_ReceiverCapabilities = Reader.NameTable.Add(@"ReceiverCapabilities");
            this.id17_Search = Reader.NameTable.Add(@"Search");
            this.id51_MediaCapabilities = Reader.NameTable.Add(@"MediaCapabilities");
            this.id95_SystemBackup = Reader.NameTable.Add(@"SystemBackup");
            this.id43_FixedLayout = Reader.NameTable.Add(@"FixedLayout");
            this.id46_VideoOutputs = Reader.NameTable.Add(@"VideoOutputs");
            this.id88_Auxiliary = Reader.NameTable.Add(@"Auxiliary");
            this.id63_Item = Reader.NameTable.Add(@"WSPausableSubscriptionManagerInterfaceSupport");
            this.id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            this.id35_MetadataSearch = Reader.NameTable.Add(@"MetadataSearch");
            this.id48_AudioOutputs = Reader.NameTable.Add(@"AudioOutputs");
            this.id6_Analytics = Reader.NameTable.Add(@"Analytics");
            this.id12_Extension = Reader.NameTable.Add(@"Extension");
            this.id83_SupportedEAPMethod = Reader.NameTable.Add(@"SupportedEAPMethod");
            this.id85_IOCapabilities = Reader.NameTable.Add(@"IOCapabilities");
            this.id55_MaximumNumberOfProfiles = Reader.NameTable.Add(@"MaximumNumberOfProfiles");
            this.id13_CapabilitiesExtension = Reader.NameTable.Add(@"CapabilitiesExtension");
            this.id54_ProfileCapabilities = Reader.NameTable.Add(@"ProfileCapabilities");
            this.id87_IOCapabilitiesExtension = Reader.NameTable.Add(@"IOCapabilitiesExtension");
            this.id90_IOCapabilitiesExtension2 = Reader.NameTable.Add(@"IOCapabilitiesExtension2");
            this.id15_Display = Reader.NameTable.Add(@"Display");
            this.id24_XAddr = Reader.NameTable.Add(@"XAddr");
            this.id60_EventCapabilities = Reader.NameTable.Add(@"EventCapabilities");
            this.id64_DeviceCapabilities = Reader.NameTable.Add(@"DeviceCapabilities");
            this.id81_SecurityCapabilitiesExtension2 = Reader.NameTable.Add(@"SecurityCapabilitiesExtension2");
            this.id104_SystemCapabilitiesExtension2 = Reader.NameTable.Add(@"SystemCapabilitiesExtension2");
            this.id49_RelayOutputs = Reader.NameTable.Add(@"RelayOutputs");
            this.id53_MediaCapabilitiesExtension = Reader.NameTable.Add(@"MediaCapabilitiesExtension");
            this.id73_OnboardKeyGeneration = Reader.NameTable.Add(@"OnboardKeyGeneration");
            this.id50_PTZCapabilities = Reader.NameTable.Add(@"PTZCapabilities");
            this.id45_VideoSources = Reader.NameTable.Add(@"VideoSources");
            this.id72_TLS12 = Reader.NameTable.Add(@"TLS1.2");
            this.id86_InputConnectors = Reader.NameTable.Add(@"InputConnectors");
            this.id40_DynamicTracks = Reader.NameTable.Add(@"DynamicTracks");
            this.id112_DynDNS = Reader.NameTable.Add(@"DynDNS");
            this.id114_Dot11Configuration = Reader.NameTable.Add(@"Dot11Configuration");
            this.id108_NetworkCapabilities = Reader.NameTable.Add(@"NetworkCapabilities");
            this.id107_Minor = Reader.NameTable.Add(@"Minor");
            this.id31_SupportedReceivers = Reader.NameTable.Add(@"SupportedReceivers");
            this.id19_Receiver = Reader.NameTable.Add(@"Receiver");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id103_HttpSupportInformation = Reader.NameTable.Add(@"HttpSupportInformation");
            this.id101_HttpSystemBackup = Reader.NameTable.Add(@"HttpSystemBackup");
            this.id8_Events = Reader.NameTable.Add(@"Events");
        }
    }
}

namespace Ion.Services.Web.OnVif.Device.Serializers.GetRelayOutputsResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System;
    using System.Xml.Schema;
    using System.Globalization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "15.7.7.0")]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, XML="<PermissionSet class=\"System.Security.PermissionSet\"\r\n               version=\"1\">\r\n   <IPermission class=\"System.Security.Permissions.FileIOPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\"\r\n               version=\"1\"\r\n               Unrestricted=\"true\" />\r\n</PermissionSet>\r\n")]
    public class XmlSerializationWriterGetRelayOutputsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write83_GetRelayOutputsResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetRelayOutputsResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write82_GetRelayOutputsResponse(@"GetRelayOutputsResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse)(o)), false, false);
        }
        
        void Write82_GetRelayOutputsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.GetRelayOutputsResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false);
            if ((needType == true)) {
                WriteXsiType(@"", @"http://www.onvif.org/ver10/device/wsdl");
            }
            global::Ion.Services.Web.OnVif.Common.RelayOutput[] a_0 = ((global::Ion.Services.Web.OnVif.Common.RelayOutput[])(o.RelayOutputs));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    Write81_RelayOutput(@"RelayOutputs", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.RelayOutput)(a_0[ia_0])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        void Write81_RelayOutput(string n, string ns, global::Ion.Services.Web.OnVif.Common.RelayOutput o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RelayOutput))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false);
            if ((needType == true)) {
                WriteXsiType(@"RelayOutput", @"http://www.onvif.org/ver10/schema");
            }
            WriteAttribute(@"token", @"", ((string)(o.token)));
            System.Xml.XmlAttribute[] a_1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    System.Xml.XmlAttribute attr = a_1[ia_1];
                    WriteXmlAttribute(attr, o);
                }
            }
            Write80_RelayOutputSettings(@"Properties", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RelayOutputSettings)(o.Properties)), false, false);
            System.Xml.XmlElement[] a_3 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_3 != null)) {
                for (int ia_3 = 0; (ia_3 < a_3.Length); ia_3++) {
                    if (((a_3[ia_3] != null) 
                                || (a_3[ia_3] == null))) {
                        WriteElementLiteral(a_3[ia_3], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_3[ia_3]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        void Write80_RelayOutputSettings(string n, string ns, global::Ion.Services.Web.OnVif.Common.RelayOutputSettings o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RelayOutputSettings))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false);
            if ((needType == true)) {
                WriteXsiType(@"RelayOutputSettings", @"http://www.onvif.org/ver10/schema");
            }
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", this.Write78_RelayMode(((global::Ion.Services.Web.OnVif.Common.RelayMode)(o.Mode))));
            WriteElementString(@"DelayTime", @"http://www.onvif.org/ver10/schema", ((string)(o.DelayTime)));
            WriteElementString(@"IdleState", @"http://www.onvif.org/ver10/schema", this.Write79_RelayIdleState(((global::Ion.Services.Web.OnVif.Common.RelayIdleState)(o.IdleState))));
            WriteEndElement(o);
        }
        
        string Write79_RelayIdleState(global::Ion.Services.Web.OnVif.Common.RelayIdleState v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.RelayIdleState.closed:
                    s = @"closed";
                    break;
                case global::Ion.Services.Web.OnVif.Common.RelayIdleState.open:
                    s = @"open";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayIdleState");
            }
            return s;
        }
        
        string Write78_RelayMode(global::Ion.Services.Web.OnVif.Common.RelayMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.RelayMode.Monostable:
                    s = @"Monostable";
                    break;
                case global::Ion.Services.Web.OnVif.Common.RelayMode.Bistable:
                    s = @"Bistable";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayMode");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}

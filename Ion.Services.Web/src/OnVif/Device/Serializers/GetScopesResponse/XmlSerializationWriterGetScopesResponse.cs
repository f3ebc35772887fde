namespace Ion.Services.Web.OnVif.Device.Serializers.GetScopesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System;
    using System.Xml.Schema;
    using System.Globalization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "15.7.7.0")]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, XML="<PermissionSet class=\"System.Security.PermissionSet\"\r\n               version=\"1\">\r\n   <IPermission class=\"System.Security.Permissions.FileIOPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\"\r\n               version=\"1\"\r\n               Unrestricted=\"true\" />\r\n</PermissionSet>\r\n")]
    public class XmlSerializationWriterGetScopesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write5_GetScopesResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetScopesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write4_GetScopesResponse(@"GetScopesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.GetScopesResponse)(o)), false, false);
        }
        
        void Write4_GetScopesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Device.GetScopesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.GetScopesResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false);
            if ((needType == true)) {
                WriteXsiType(@"", @"http://www.onvif.org/ver10/device/wsdl");
            }
            global::Ion.Services.Web.OnVif.Common.Scope[] a_0 = ((global::Ion.Services.Web.OnVif.Common.Scope[])(o.Scopes));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    Write3_Scope(@"Scopes", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.Scope)(a_0[ia_0])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        void Write3_Scope(string n, string ns, global::Ion.Services.Web.OnVif.Common.Scope o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Scope))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false);
            if ((needType == true)) {
                WriteXsiType(@"Scope", @"http://www.onvif.org/ver10/schema");
            }
            WriteElementString(@"ScopeDef", @"http://www.onvif.org/ver10/schema", this.Write1_ScopeDefinition(((global::Ion.Services.Web.OnVif.Common.ScopeDefinition)(o.ScopeDef))));
            WriteElementString(@"ScopeItem", @"http://www.onvif.org/ver10/schema", ((string)(o.ScopeItem)));
            WriteEndElement(o);
        }
        
        string Write1_ScopeDefinition(global::Ion.Services.Web.OnVif.Common.ScopeDefinition v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.ScopeDefinition.Fixed:
                    s = @"Fixed";
                    break;
                case global::Ion.Services.Web.OnVif.Common.ScopeDefinition.Configurable:
                    s = @"Configurable";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ScopeDefinition");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}

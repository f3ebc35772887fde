namespace Ion.Services.Web.OnVif.Device.Serializers.GetScopesResponse {
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    using System;
    using System.Xml.Schema;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "15.7.7.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetScopesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetScopesResponse();
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "15.7.7.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, XML="<PermissionSet class=\"System.Security.PermissionSet\"\r\n               version=\"1\">\r\n   <IPermission class=\"System.Security.Permissions.FileIOPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\"\r\n               version=\"1\"\r\n               Unrestricted=\"true\" />\r\n</PermissionSet>\r\n")]
    public sealed class GetScopesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetScopesResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetScopesResponse)(writer)).Write5_GetScopesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetScopesResponse)(reader)).Read5_GetScopesResponse();
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "15.7.7.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, XML="<PermissionSet class=\"System.Security.PermissionSet\"\r\n               version=\"1\">\r\n   <IPermission class=\"System.Security.Permissions.FileIOPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\"\r\n               version=\"1\"\r\n               Unrestricted=\"true\" />\r\n</PermissionSet>\r\n")]
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetScopesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetScopesResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read5_GetScopesResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write5_GetScopesResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.GetScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetScopesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.GetScopesResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.GetScopesResponse))) {
                return new GetScopesResponseSerializer();
            }
            return null;
        }
    }
}

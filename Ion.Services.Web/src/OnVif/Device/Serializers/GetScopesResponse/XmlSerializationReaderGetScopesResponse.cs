namespace Ion.Services.Web.OnVif.Device.Serializers.GetScopesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System;
    using System.Xml.Schema;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "15.7.7.0")]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, XML="<PermissionSet class=\"System.Security.PermissionSet\"\r\n               version=\"1\">\r\n   <IPermission class=\"System.Security.Permissions.FileIOPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\"\r\n               version=\"1\"\r\n               Unrestricted=\"true\" />\r\n</PermissionSet>\r\n")]
    public class XmlSerializationReaderGetScopesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        string id4_Scopes;
        string id5_Scope;
        string id1_GetScopesResponse;
        string id8_ScopeItem;
        string id3_Item;
        string id7_ScopeDef;
        string id6_Item;
        string id2_Item;
        
        public object Read5_GetScopesResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((Reader.LocalName == id1_GetScopesResponse) 
                            && (Reader.NamespaceURI == id2_Item))) {
                    o = Read4_GetScopesResponse(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetScopesResponse");
            }
            return ((object)(o));
        }
        
        global::Ion.Services.Web.OnVif.Device.GetScopesResponse Read4_GetScopesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != id3_Item) 
                            || (xsiType.Namespace != id2_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Device.GetScopesResponse o = new global::Ion.Services.Web.OnVif.Device.GetScopesResponse();
            global::Ion.Services.Web.OnVif.Common.Scope[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Scopes = ((global::Ion.Services.Web.OnVif.Common.Scope[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.Scope), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((Reader.LocalName == id4_Scopes) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.Scope[])(EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.Scope))));
                        a_0[ca_0++] = Read3_Scope(false, false);
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/device/wsdl:Scopes");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/device/wsdl:Scopes");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Scopes = ((global::Ion.Services.Web.OnVif.Common.Scope[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.Scope), true)));
            ReadEndElement();
            return o;
        }
        
        global::Ion.Services.Web.OnVif.Common.Scope Read3_Scope(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((xsiType.Name != id5_Scope) 
                            || (xsiType.Namespace != id6_Item))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Scope o = new global::Ion.Services.Web.OnVif.Common.Scope();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((Reader.LocalName == id7_ScopeDef) 
                                && (Reader.NamespaceURI == id6_Item)))) {
                        o.ScopeDef = this.Read1_ScopeDefinition(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((Reader.LocalName == id8_ScopeItem) 
                                && (Reader.NamespaceURI == id6_Item)))) {
                        o.ScopeItem = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:ScopeDef, http://www.onvif.org/ver10/schema:ScopeItem");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:ScopeDef, http://www.onvif.org/ver10/schema:ScopeItem");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }
        
        global::Ion.Services.Web.OnVif.Common.ScopeDefinition Read1_ScopeDefinition(string s) {
            switch (s) {
                case @"Fixed":
                    return global::Ion.Services.Web.OnVif.Common.ScopeDefinition.Fixed;
                case @"Configurable":
                    return global::Ion.Services.Web.OnVif.Common.ScopeDefinition.Configurable;
                default:
                    throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.ScopeDefinition));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            id4_Scopes = Reader.NameTable.Add(@"Scopes");
            id5_Scope = Reader.NameTable.Add(@"Scope");
            id1_GetScopesResponse = Reader.NameTable.Add(@"GetScopesResponse");
            id8_ScopeItem = Reader.NameTable.Add(@"ScopeItem");
            id3_Item = Reader.NameTable.Add(@"");
            id7_ScopeDef = Reader.NameTable.Add(@"ScopeDef");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }
    }
}

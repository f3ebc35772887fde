namespace Ion.Framework.UnitDiscovery.Serializers.ResolveMatchType {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Xml.Serialization.GeneratedAssembly", "16.0.0.0")]
    public class XmlSerializationWriterResolveMatchType : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write8_ResolveMatchType(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteNullTagLiteral(@"ResolveMatchType", @"");
                return;
            }
            this.TopLevelElement();
            this.Write7_ResolveMatchType(@"ResolveMatchType", @"", ((global::Ion.Framework.Data.ResolveMatchType)(o)), true, false);
        }
        
        private void Write7_ResolveMatchType(string n, string ns, global::Ion.Framework.Data.ResolveMatchType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Framework.Data.ResolveMatchType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"ResolveMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                int ai = 0;
                int ail = a.Length;
                for (; (ai < ail); ai = (ai + 1)) {
                    System.Xml.XmlAttribute ax = a[ai];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ax)), o);
                }
            }
            this.Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.EndpointReferenceType)(o.EndpointReference)), false, false);
            this.WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)(o.Types)));
            this.Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ScopesType)(o.Scopes)), false, false);
            this.WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)(o.XAddrs)));
            this.WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString(((uint)(o.MetadataVersion))));
            System.Xml.XmlElement[] a0 = o.Any;
            if ((a0 != null)) {
                int ai0 = 0;
                int ail0 = a0.Length;
                for (; (ai0 < ail0); ai0 = (ai0 + 1)) {
                    if (((a0[ai0] != null) 
                                || ((a0[ai0] == null) && (true == true)))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ai0])), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ai0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write6_ScopesType(string n, string ns, global::Ion.Framework.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Framework.Data.ScopesType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            this.WriteAttribute(@"MatchBy", @"", ((string)(o.MatchBy)));
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                int ai = 0;
                int ail = a.Length;
                for (; (ai < ail); ai = (ai + 1)) {
                    System.Xml.XmlAttribute ax = a[ai];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ax)), o);
                }
            }
            string[] a0 = o.Text;
            if ((a0 != null)) {
                int ai0 = 0;
                int ail0 = a0.Length;
                for (; (ai0 < ail0); ai0 = (ai0 + 1)) {
                    if ((a0[ai0] != null)) {
                        this.WriteValue(a0[ai0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Framework.Data.EndpointReferenceType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                int ai = 0;
                int ail = a.Length;
                for (; (ai < ail); ai = (ai + 1)) {
                    System.Xml.XmlAttribute ax = a[ai];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ax)), o);
                }
            }
            if ((((global::Ion.Framework.Data.AttributedURIType)(o.Address)) != null)) {
                this.Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.AttributedURIType)(((global::Ion.Framework.Data.AttributedURIType)(o.Address)))), false, false);
            }
            if ((((global::Ion.Framework.Data.ReferenceParametersType)(o.ReferenceParameters)) != null)) {
                this.Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.ReferenceParametersType)(((global::Ion.Framework.Data.ReferenceParametersType)(o.ReferenceParameters)))), false, false);
            }
            if ((((global::Ion.Framework.Data.MetadataType)(o.Metadata)) != null)) {
                this.Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.MetadataType)(((global::Ion.Framework.Data.MetadataType)(o.Metadata)))), false, false);
            }
            System.Xml.XmlElement[] a0 = o.Any;
            if ((a0 != null)) {
                int ai0 = 0;
                int ail0 = a0.Length;
                for (; (ai0 < ail0); ai0 = (ai0 + 1)) {
                    if (((a0[ai0] != null) 
                                || ((a0[ai0] == null) && (true == true)))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ai0])), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ai0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write4_MetadataType(string n, string ns, global::Ion.Framework.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Framework.Data.MetadataType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                int ai = 0;
                int ail = a.Length;
                for (; (ai < ail); ai = (ai + 1)) {
                    System.Xml.XmlAttribute ax = a[ai];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ax)), o);
                }
            }
            System.Xml.XmlElement[] a0 = o.Any;
            if ((a0 != null)) {
                int ai0 = 0;
                int ail0 = a0.Length;
                for (; (ai0 < ail0); ai0 = (ai0 + 1)) {
                    if (((a0[ai0] != null) 
                                || ((a0[ai0] == null) && (true == true)))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ai0])), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ai0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Framework.Data.ReferenceParametersType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                int ai = 0;
                int ail = a.Length;
                for (; (ai < ail); ai = (ai + 1)) {
                    System.Xml.XmlAttribute ax = a[ai];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ax)), o);
                }
            }
            System.Xml.XmlElement[] a0 = o.Any;
            if ((a0 != null)) {
                int ai0 = 0;
                int ail0 = a0.Length;
                for (; (ai0 < ail0); ai0 = (ai0 + 1)) {
                    if (((a0[ai0] != null) 
                                || ((a0[ai0] == null) && (true == true)))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ai0])), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ai0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write2_AttributedURIType(string n, string ns, global::Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Framework.Data.AttributedURIType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"AttributedUriType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                int ai = 0;
                int ail = a.Length;
                for (; (ai < ail); ai = (ai + 1)) {
                    System.Xml.XmlAttribute ax = a[ai];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ax)), o);
                }
            }
            if ((o.Value != null)) {
                this.WriteValue(o.Value);
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}

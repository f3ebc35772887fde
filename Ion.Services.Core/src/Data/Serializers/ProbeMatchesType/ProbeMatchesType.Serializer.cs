#pragma warning disable 1591

namespace Ion.Services.Core.Data.Serializers.ProbeMatchesType {
    using System;
    using System.Xml.Serialization;
    using System.Xml;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1087.0")]
    public class XmlSerializationWriterProbeMatchesType : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write9_ProbeMatches(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"ProbeMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            TopLevelElement();
            Write8_ProbeMatchesType(@"ProbeMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Services.Core.Data.ProbeMatchesType)(o)), false, false);
        }
        
        private void Write8_ProbeMatchesType(string n, string ns, Ion.Services.Core.Data.ProbeMatchesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.ProbeMatchesType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.ProbeMatchesType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ProbeMatchesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            Ion.Services.Core.Data.ProbeMatchType[] a0 = ((Ion.Services.Core.Data.ProbeMatchType[])(o.ProbeMatch));
            if ((a0 != null)) {
                int i0 = 0;
                for (int ca0 = a0.Length; (i0 < ca0); i0 += 1) {
                    Write7_ProbeMatchType(@"ProbeMatch", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Services.Core.Data.ProbeMatchType)(a0[i0])), false, false);
                }
            }
            object[] a1 = ((object[])(o.Any));
            if ((a1 != null)) {
                int i1 = 0;
                for (int ca1 = a1.Length; (i1 < ca1); i1 += 1) {
                    if (((a1[i1] is System.Xml.XmlElement) 
                                || (a1[i1] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[i1])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a1[i1]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write7_ProbeMatchType(string n, string ns, Ion.Services.Core.Data.ProbeMatchType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.ProbeMatchType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.ProbeMatchType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ProbeMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.EndpointReference, false, false);
            WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)(o.Types)));
            Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((string)(o.XAddrs)));
            WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString(((uint)(o.MetadataVersion))));
            object[] a0 = ((object[])(o.Any));
            if ((a0 != null)) {
                int i0 = 0;
                for (int ca0 = a0.Length; (i0 < ca0); i0 += 1) {
                    if (((a0[i0] is System.Xml.XmlElement) 
                                || (a0[i0] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[i0])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a0[i0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write6_ScopesType(string n, string ns, Ion.Services.Core.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.ScopesType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.ScopesType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            WriteAttribute(@"MatchBy", @"", ((string)(o.MatchBy)));
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            string[] a = ((string[])(o.Text));
            if ((a != null)) {
                int i = 0;
                for (int ca = a.Length; (i < ca); i += 1) {
                    if ((a[i] != null)) {
                        WriteValue(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write5_EndpointReferenceType(string n, string ns, Ion.Services.Core.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.EndpointReferenceType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.EndpointReferenceType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            object[] a0 = ((object[])(o.Any));
            if ((a0 != null)) {
                int i0 = 0;
                for (int ca0 = a0.Length; (i0 < ca0); i0 += 1) {
                    if (((a0[i0] is System.Xml.XmlElement) 
                                || (a0[i0] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[i0])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a0[i0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write4_MetadataType(string n, string ns, Ion.Services.Core.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.MetadataType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.MetadataType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            object[] a = ((object[])(o.Any));
            if ((a != null)) {
                int i = 0;
                for (int ca = a.Length; (i < ca); i += 1) {
                    if (((a[i] is System.Xml.XmlElement) 
                                || (a[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write3_ReferenceParametersType(string n, string ns, Ion.Services.Core.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.ReferenceParametersType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.ReferenceParametersType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            object[] a = ((object[])(o.Any));
            if ((a != null)) {
                int i = 0;
                for (int ca = a.Length; (i < ca); i += 1) {
                    if (((a[i] is System.Xml.XmlElement) 
                                || (a[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write2_AttributedURIType(string n, string ns, Ion.Services.Core.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            System.Type type = (needType ? typeof(Ion.Services.Core.Data.AttributedURIType) : o.GetType());
            if ((object)(type) == (object)typeof(Ion.Services.Core.Data.AttributedURIType)) {
            }
            else {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttributedURIType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] attrs = o.AnyAttr;
            if ((attrs != null)) {
                int ia = 0;
                for (int ca = attrs.Length; (ia < ca); ia += 1) {
                    System.Xml.XmlAttribute attr = attrs[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            if ((o.Value != null)) {
                WriteValue(o.Value);
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591

namespace Ion.Services.Web.OnVif.Serializers.ResumeSubscriptionResponse {
    using System.Xml;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.81.0")]
    public class XmlSerializationWriterResumeSubscriptionResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_ResumeSubscriptionResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("ResumeSubscriptionResponse", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            this.TopLevelElement();
            this.Write2_ResumeSubscriptionResponse("ResumeSubscriptionResponse", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse)(o)), false, false);
        }
        
        private void Write2_ResumeSubscriptionResponse(string n, string ns, Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");
            }
            System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                for (int i = 0; (i < a2.Length); i = (i + 1)) {
                    if (((a2[i] != null) 
                                || (a2[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a2[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a2[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.81.0")]
    public class XmlSerializationReaderResumeSubscriptionResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private System.String id1_ResumeSubscriptionResponse;
        
        private System.String id2_Item;
        
        private System.String id3_Item;
        
        public object Read3_ResumeSubscriptionResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_ResumeSubscriptionResponse)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read2_ResumeSubscriptionResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:ResumeSubscriptionResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse Read2_ResumeSubscriptionResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (xsiType != null) {
            if ((object)(xsiType.Name) != (object)(this.id3_Item) || (object)(xsiType.Namespace) != (object)(this.id2_Item))
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse o = new Ion.Services.Web.OnVif.Event.ResumeSubscriptionResponse();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id1_ResumeSubscriptionResponse = this.Reader.NameTable.Add(@"ResumeSubscriptionResponse");
            this.id2_Item = this.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = this.Reader.NameTable.Add(@"");
        }
    }
}

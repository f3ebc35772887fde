namespace Ion.Services.Web.OnVif.Serializers.RenewResponse {
    using System.Xml;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.81.0")]
    public class XmlSerializationWriterRenewResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_RenewResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("RenewResponse", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            this.TopLevelElement();
            this.Write2_RenewResponse("RenewResponse", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.RenewResponse)(o)), false, false);
        }
        
        private void Write2_RenewResponse(string n, string ns, Ion.Services.Web.OnVif.Event.RenewResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.RenewResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");
            }
            System.Nullable<System.DateTime> a_0 = ((System.Nullable<System.DateTime>)(o.TerminationTime));
            if (a_0.HasValue) {
                this.WriteNullableStringLiteralRaw("TerminationTime", "http://docs.oasis-open.org/wsn/b-2", FromDateTime(((System.DateTime)(a_0.Value))));
            }
            else {
                this.WriteNullTagLiteral("TerminationTime", "http://docs.oasis-open.org/wsn/b-2");
            }
            if ((o.CurrentTimeSpecified == true)) {
                this.WriteElementStringRaw("CurrentTime", "http://docs.oasis-open.org/wsn/b-2", FromDateTime(((System.DateTime)(o.CurrentTime))));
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
    public class XmlSerializationReaderRenewResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private System.String id4_TerminationTime;
        
        private System.String id1_RenewResponse;
        
        private System.String id5_CurrentTime;
        
        private System.String id2_Item;
        
        private System.String id3_Item;
        
        public object Read4_RenewResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_RenewResponse)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read3_RenewResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:RenewResponse");
            }
            return o;
        }
        
        private Ion.Services.Web.OnVif.Event.RenewResponse Read3_RenewResponse(bool isNullable, bool checkType) {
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
            Ion.Services.Web.OnVif.Event.RenewResponse o = new Ion.Services.Web.OnVif.Event.RenewResponse();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(this.Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_TerminationTime)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.TerminationTime = this.Read1_NullableOfDateTime(true);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id5_CurrentTime)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.CurrentTimeSpecified = true;
                        o.CurrentTime = ToDateTime(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                        a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://docs.oasis-open.org/wsn/b-2:TerminationTime, http://docs.oasis-open.org/wsn/b-2:CurrentTime");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        private System.Nullable<System.DateTime> Read1_NullableOfDateTime(bool checkType) {
            System.Nullable<System.DateTime> o;
            o = new System.Nullable<System.DateTime>();
            if (ReadNull()) return o;
            o = new System.Nullable<System.DateTime>(ToDateTime(Reader.ReadElementString()));
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        protected override void InitIDs() {
            this.id4_TerminationTime = this.Reader.NameTable.Add(@"TerminationTime");
            this.id1_RenewResponse = this.Reader.NameTable.Add(@"RenewResponse");
            this.id5_CurrentTime = this.Reader.NameTable.Add(@"CurrentTime");
            this.id2_Item = this.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = this.Reader.NameTable.Add(@"");
        }
    }
}

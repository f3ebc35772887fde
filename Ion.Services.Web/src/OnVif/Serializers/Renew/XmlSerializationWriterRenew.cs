namespace Ion.Services.Web.OnVif.Serializers.Renew {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.81.0")]
    public class XmlSerializationWriterRenew : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write3_Renew(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("Renew", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            this.TopLevelElement();
            this.Write2_Renew("Renew", "http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.Renew)(o)), false, false);
        }
        
        private void Write2_Renew(string n, string ns, Ion.Services.Web.OnVif.Event.Renew o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.Renew)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");
            }
            this.WriteNullableStringLiteral("TerminationTime", "http://docs.oasis-open.org/wsn/b-2", o.TerminationTime);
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
}

/*
 * Writes a GetAudioOutputConfigurationsResponse object as XML in the ONVIF media namespace, in the
 * shape the matching reader accepts. Write75_Item starts the document and handles a null root.
 * Write74_Item writes one Configurations element per array entry, and
 * Write73_AudioOutputConfiguration writes each entry's token, named children and stored extension
 * content.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetAudioOutputConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object yields a single empty GetAudioOutputConfigurationsResponse element, which
        /// the reader turns back into a response whose Configurations is null, not into null.
        /// </summary>
        public void Write75_Item(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"GetAudioOutputConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write74_Item(@"GetAudioOutputConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse)(o)), false, false);
        }
        
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false the runtime type must match exactly, so an instance of a derived
            // type throws instead of being written as the base type.
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // Entries become repeated Configurations siblings with no wrapper: three entries give
            // three elements, a null array gives none, and a null entry writes nothing because
            // isNullable is false.
            global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration[] a95 = ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration[])(o.Configurations));
            if ((a95 != null)) {
                for (int ia = 0; (ia < a95.Length); ia = (ia + 1)) {
                    this.Write73_AudioOutputConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration)(a95[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write73_AudioOutputConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"AudioOutputConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // The token attribute comes first, then the AnyAttr attributes, and the children
            // follow in a fixed order ending with Any; the reader accepts the children in any
            // order.
            this.WriteAttribute(@"token", @"", ((string)(o.token)));
            global::System.Xml.XmlAttribute[] a109 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a109 != null)) {
                for (int ia = 0; (ia < a109.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute ib = ((global::System.Xml.XmlAttribute)(a109[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ib)), ((object)(o)));
                }
            }
            this.WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // XmlConvert.ToString gives culture-independent digits, so a UseCount of 5 is written
            // as "5", text that needs no escaping.
            this.WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            this.WriteElementString(@"OutputToken", @"http://www.onvif.org/ver10/schema", ((string)(o.OutputToken)));
            this.WriteElementString(@"SendPrimacy", @"http://www.onvif.org/ver10/schema", ((string)(o.SendPrimacy)));
            this.WriteElementStringRaw(@"OutputLevel", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.OutputLevel))));
            // Stored extension elements are written back literally, keeping the names and
            // namespaces they were read with.
            global::System.Xml.XmlElement[] a110 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a110 != null)) {
                for (int ia = 0; (ia < a110.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlElement ae = ((global::System.Xml.XmlElement)(a110[ia]));
                    if (((ae != null) 
                                || (ae == null))) {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(ae)), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(ae);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}

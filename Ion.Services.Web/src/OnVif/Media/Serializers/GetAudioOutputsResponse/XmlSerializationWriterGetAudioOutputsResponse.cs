/*
 * Writes a GetAudioOutputsResponse object as XML in the ONVIF media namespace, in the shape the
 * matching reader expects. Write83 starts the document and handles a null root. Write82 writes one
 * AudioOutputs element per array entry, and Write81 writes each entry's token followed by its
 * stored extension attributes and elements.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetAudioOutputsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object becomes an empty GetAudioOutputsResponse element, which reads back as a
        /// response with AudioOutputs null rather than as null.
        /// </summary>
        public void Write83_GetAudioOutputsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"GetAudioOutputsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write82_GetAudioOutputsResponse(@"GetAudioOutputsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse)(o)), false, false);
        }
        
        private void Write82_GetAudioOutputsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The exact-type check means an instance of a derived class throws here instead of
            // being written as the base type.
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // Each entry becomes its own AudioOutputs element with no wrapper; a null array writes
            // nothing, and so does a null entry, because isNullable is false.
            global::Ion.Services.Web.OnVif.Common.AudioOutput[] a14 = ((global::Ion.Services.Web.OnVif.Common.AudioOutput[])(o.AudioOutputs));
            if ((a14 != null)) {
                for (int ia = 0; (ia < a14.Length); ia = (ia + 1)) {
                    this.Write81_AudioOutput(@"AudioOutputs", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioOutput)(a14[ia])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write81_AudioOutput(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioOutput o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioOutput))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"AudioOutput", @"http://www.onvif.org/ver10/schema");
            }
            // Apart from token, everything written for an AudioOutput comes from AnyAttr and Any,
            // which is how content the reader could not map gets written back.
            this.WriteAttribute(@"token", @"", ((string)(o.token)));
            global::System.Xml.XmlAttribute[] a24 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a24 != null)) {
                for (int ia = 0; (ia < a24.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute ab = ((global::System.Xml.XmlAttribute)(a24[ia]));
                    this.WriteXmlAttribute(((global::System.Xml.XmlNode)(ab)), ((object)(o)));
                }
            }
            global::System.Xml.XmlElement[] a25 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a25 != null)) {
                // Elements are written literally with their own names and namespaces, in array
                // order.
                for (int ia = 0; (ia < a25.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlElement ae = ((global::System.Xml.XmlElement)(a25[ia]));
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

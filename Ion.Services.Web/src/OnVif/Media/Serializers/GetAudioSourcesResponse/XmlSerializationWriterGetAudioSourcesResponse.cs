/*
 * Turns a GetAudioSourcesResponse object into XML in the ONVIF media WSDL namespace, with one
 * AudioSources child per audio source. Write83_GetAudioSourcesResponse is the entry point and
 * hands the root to Write82_GetAudioSourcesResponse. That method calls Write81_AudioSource for
 * each array entry. The helpers write in the order the output needs: start tag, attributes, child
 * elements, end tag. All output goes through the base writer's shared XML writer, so a call has to
 * finish its end tag before the next sibling starts.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourcesResponse {
    
    public class XmlSerializationWriterGetAudioSourcesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write83_GetAudioSourcesResponse(object o) {
            this.WriteStartDocument();
            // A null root still gives a well-formed document: one empty GetAudioSourcesResponse
            // element and no content.
            if ((o == null)) {
                this.WriteEmptyTag(@"GetAudioSourcesResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            this.TopLevelElement();
            // Both flags are false, so the root is not written as xsi:nil and carries no xsi:type
            // attribute.
            this.Write82_GetAudioSourcesResponse(@"GetAudioSourcesResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse)(o)), false, false);
        }
        
        private void Write82_GetAudioSourcesResponse(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without xsi:type, only the exact declared class can be written. An instance of a
            // derived class throws here instead of being written as its base type.
            if ((!needType
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // A null AudioSources array writes no children, so null and empty arrays give the same
            // XML. Null entries are skipped because isNullable is false.
            Ion.Services.Web.OnVif.Common.AudioSource[] a = ((Ion.Services.Web.OnVif.Common.AudioSource[])(o.AudioSources));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    this.Write81_AudioSource(@"AudioSources", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioSource)(a[ia])), false, false);
                }
            }
            this.WriteEndElement(((object)(o)));
        }
        
        private void Write81_AudioSource(string n, string ns, Ion.Services.Web.OnVif.Common.AudioSource o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioSource)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"AudioSource", @"http://www.onvif.org/ver10/schema");
            }
            // The token and the extra AnyAttr attributes must come before Channels, because the
            // underlying XmlWriter cannot add attributes once child content has started.
            this.WriteAttribute(@"token", @"", ((string)(o.token)));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr75 = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr75)), ((object)(o)));
                }
            }
            // Channels is always written, as an xsd:int string. For example, 2 becomes "2" and a
            // default of 0 becomes "0".
            this.WriteElementStringRaw(@"Channels", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Channels))));
            // Extra XML elements kept in Any are copied after Channels, with no namespace
            // remapping, so they appear as the last children of the element.
            System.Xml.XmlElement[] a_1_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_1_0 != null)) {
                for (int ia = 0; (ia < a_1_0.Length); ia = (ia + 1)) {
                    System.Xml.XmlElement elem79 = ((System.Xml.XmlElement)(a_1_0[ia]));
                    if (((elem79 != null) 
                                || (a_1_0[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(elem79)), @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(((object)(elem79)));
                    }
                }
            }
            this.WriteEndElement(((object)(o)));
        }
        
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Turns a GetCompatibleAudioSourceConfigurationsResponse object into XML. The entry method writes
 * the root element in the media namespace, and the root writes one Configurations element per
 * array item. Each item writes its token and extra attributes, then Name, UseCount and SourceToken
 * in the schema namespace, then any extension elements from Any. Nested calls pass false for
 * isNullable and needType, so null objects write nothing and subclass instances throw.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioSourceConfigurationsResponse {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Security.Permissions;
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;
    
    /// <summary>
    /// Write methods for serialized classes.
    /// </summary>
    public class XmlSerializationWriterGetCompatibleAudioSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// For a null response an empty root element is still written, so the output is never an
        /// empty document.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetCompatibleAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write74_Item(@"GetCompatibleAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse)o), false, false);
        }
        
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Only the exact response type passes here; a subclass instance throws, because the
            // only caller does not ask for an xsi:type.
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioSourceConfigurationsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // Each array item becomes a sibling Configurations element in array order; a null
            // array, or a null item in it, writes nothing.
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[] a = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])o.@Configurations);
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    Write73_AudioSourceConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)a[ia]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write73_AudioSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(@"AudioSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // The token and AnyAttr attributes go right after the start tag, because the XML
            // writer accepts attributes only before child content.
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)a[ia]);
                    WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o));
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // UseCount is formatted with XmlConvert so it does not depend on culture; for example
            // 1200 is written as 1200 with no group separator.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@UseCount)));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SourceToken));
            // Extension elements from Any are copied last, each as a literal node, after the three
            // known children.
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])o.@Any);
            if ((e != null)) {
                for (int ia = 0; (ia < e.Length); ia++) {
                    if (((object)(System.Xml.XmlElement)e[ia] != null) 
                                || ((object)(System.Xml.XmlElement)e[ia] == null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(System.Xml.XmlElement)e[ia]), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)e[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Nothing is registered, because every type here is written inline.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
#pragma warning restore 1591

/*
 * Writes a GetAudioSourceConfigurationOptionsResponse object as XML through the
 * XmlSerializationWriter base. Write5_Item is the entry point: it starts the document and passes
 * the root object to Write4_Item. Write4_Item writes the response element and hands its Options
 * value to Write3_Item, which hands the Extension value on to Write2_AudioSourceOptionsExtension.
 * Each nested writer follows the same steps: null check, exact-type check, start element,
 * attributes, child elements, end element. Every call inside this class passes false for
 * isNullable and needType, so null members are left out instead of being written as nil tags, and
 * only exact types are accepted.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationOptionsResponse {
    public class XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse: System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Entry point for one response. A null object still produces a document holding a single
        /// empty GetAudioSourceConfigurationOptionsResponse element in the media namespace. Any
        /// other object is cast, so a different type throws InvalidCastException.
        /// </summary>
        public void Write5_Item(System.Object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetAudioSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            Write4_Item(@"GetAudioSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse)o), false, false);
        }

        void Write4_Item(System.String n, System.String ns, global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse o, System.Boolean isNullable, System.Boolean needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, the runtime type must equal the declared type exactly; an
            // instance of a subclass reaches CreateUnknownTypeException instead of being written.
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            // Because isNullable is false, a null Options value writes nothing and the response
            // element is left empty.
            Write3_Item(@"Options", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationOptionsResponse)o).@Options, false, false);
            WriteEndElement(o);
        }

        void Write3_Item(System.String n, System.String ns, global::Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions o, System.Boolean isNullable, System.Boolean needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            // Extra attributes held in AnyAttr are written straight after the start tag. They must
            // come before the InputTokensAvailable children, because an XML writer cannot add
            // attributes to an element once content has been written.
            System.Xml.XmlAttribute[] a_1 = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions)o).@AnyAttr;
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < ((System.Array)a_1).Length; ia_1++) {
                    System.Xml.XmlAttribute a = a_1[ia_1];
                    WriteXmlAttribute(a, o);
                }
            }
            // Each token string becomes its own InputTokensAvailable element in the schema
            // namespace, in array order; a null array writes none.
            string[] a_2 = (string[])((global::Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions)o).@InputTokensAvailable;
            if (a_2 != null) {
                for (int ia_2 = 0; ia_2 < ((System.Array)a_2).Length; ia_2++) {
                    WriteElementString(@"InputTokensAvailable", @"http://www.onvif.org/ver10/schema", ((string)a_2[ia_2]));
                }
            }
            Write2_AudioSourceOptionsExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions)o).@Extension, false, false);
            WriteEndElement(o);
        }

        void Write2_AudioSourceOptionsExtension(System.String n, System.String ns, global::Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension o, System.Boolean isNullable, System.Boolean needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceOptionsExtension", @"http://www.onvif.org/ver10/schema");
            // Only non-null entries of Any are copied out verbatim with WriteElementLiteral; null
            // slots are skipped without error.
            System.Xml.XmlElement[] a_0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension)o).@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Array)a_0).Length; ia_0++) {
                    if (a_0[ia_0] != null) {
                        if (a_0[ia_0] is System.Xml.XmlElement) {
                            WriteElementLiteral(a_0[ia_0], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_0[ia_0]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }
}

/*
 * Writes a GetAudioSourceConfigurationsResponse object as XML through the XmlSerializationWriter
 * base, producing the shape that the matching reader parses. Write84_Item starts the document and
 * calls Write83_Item for the response element. Write83_Item calls Write82_AudioSourceConfiguration
 * once per entry in Configurations, each written as a Configurations element in the media
 * namespace. Every internal call passes false for isNullable and needType, so null objects are
 * omitted and only exact runtime types are accepted.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioSourceConfigurationsResponse {
    public class XmlSerializationWriterGetAudioSourceConfigurationsResponse: System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// A null argument still yields a document containing one empty
        /// GetAudioSourceConfigurationsResponse element. A non-null object of any other type fails
        /// the cast.
        /// </summary>
        public void Write84_Item(System.Object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            Write83_Item(@"GetAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse)o), false, false);
        }

        void Write83_Item(System.String n, System.String ns, global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse o, System.Boolean isNullable, System.Boolean needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            // A null Configurations array writes no children, and Write82_AudioSourceConfiguration
            // skips a null entry. So two configurations with a null between them produce two
            // Configurations elements.
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[] a_0 = (global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])((global::Ion.Services.Web.OnVif.Media2.GetAudioSourceConfigurationsResponse)o).@Configurations;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < ((System.Array)a_0).Length; ia_0++) {
                    Write82_AudioSourceConfiguration(@"Configurations", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)a_0[ia_0]), false, false);
                }
            }
            WriteEndElement(o);
        }

        void Write82_AudioSourceConfiguration(System.String n, System.String ns, global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, System.Boolean isNullable, System.Boolean needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            // The token attribute and the AnyAttr attributes must be written before Name and the
            // other child elements, since attributes cannot be added to an element once its
            // content has begun.
            WriteAttribute(@"token", @"", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o).@token);
            System.Xml.XmlAttribute[] a_1 = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o).@AnyAttr;
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < ((System.Array)a_1).Length; ia_1++) {
                    System.Xml.XmlAttribute a = a_1[ia_1];
                    WriteXmlAttribute(a, o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o).@Name);
            // UseCount is a value type and is always written. XmlConvert.ToString gives its
            // invariant XML form, which contains nothing that needs escaping, so it can go out
            // raw.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o).@UseCount));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o).@SourceToken);
            // Extension elements from Any follow the named children in array order, with null
            // entries skipped.
            System.Xml.XmlElement[] a_8 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o).@Any;
            if (a_8 != null) {
                for (int ia_8 = 0; ia_8 < ((System.Array)a_8).Length; ia_8++) {
                    if (a_8[ia_8] != null) {
                        if (a_8[ia_8] is System.Xml.XmlElement) {
                            WriteElementLiteral(a_8[ia_8], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a_8[ia_8]);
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

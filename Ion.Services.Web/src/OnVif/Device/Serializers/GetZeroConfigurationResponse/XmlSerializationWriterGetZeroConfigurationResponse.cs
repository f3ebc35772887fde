/*
 * Turns a GetZeroConfigurationResponse object graph into XML through calls on
 * XmlSerializationWriter. Write6 starts the document and passes the root to Write5. Write5 writes
 * the response element and hands its ZeroConfiguration to Write4. Write4 writes one configuration
 * and passes its Extension to Write3_Item, which sends each Additional configuration back through
 * Write4 and the nested extension to Write2_Item. Element order in the output follows this call
 * sequence.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Device;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetZeroConfigurationResponse {
    public class XmlSerializationWriterGetZeroConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Public entry point. A null argument still produces a well-formed document holding one
        /// empty root element, not an empty output.
        /// </summary>
        public void Write6_GetZeroConfigurationResponse(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetZeroConfigurationResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write5_GetZeroConfigurationResponse(@"GetZeroConfigurationResponse", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse)o), false, false);
        }

        /// <summary>
        /// Writes one response element named n in namespace ns. Its only caller passes isNullable
        /// and needType as false. So a null response writes nothing, and an instance of any
        /// subclass throws through CreateUnknownTypeException.
        /// </summary>
        void Write5_GetZeroConfigurationResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetZeroConfigurationResponse)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // A null ZeroConfiguration is dropped silently because isNullable is false, which
            // leaves the response element with no children.
            Write4_NetworkZeroConfiguration(@"ZeroConfiguration", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration)o.ZeroConfiguration), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Reached from Write5 and from Write3_Item for each Additional entry, so nested
        /// configurations recurse through this method. Children come in a fixed order:
        /// InterfaceToken, Enabled, each address, then Extension.
        /// </summary>
        void Write4_NetworkZeroConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"NetworkZeroConfiguration", @"http://www.onvif.org/ver10/schema");
            {
                // AnyAttr attributes must be written while the start tag is still open, so this
                // block has to run before any child element is written. A null array adds no
                // attributes.
                System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])((System.Object)o.AnyAttr));
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            WriteElementString(@"InterfaceToken", @"http://www.onvif.org/ver10/schema", ((System.String)o.InterfaceToken));
            // Enabled is a non-nullable bool, so the element is always emitted. Its text is
            // XmlConvert.ToString output, either true or false, written raw.
            WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.Enabled)));
            {
                // Each address becomes its own repeated Addresses element with no wrapper. A null
                // array and an empty array both write nothing, so the output cannot tell them
                // apart.
                string[] a_2 = (System.String[])((System.Object)o.Addresses);
                if (a_2 != null) {
                    for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                        WriteElementString(@"Addresses", @"http://www.onvif.org/ver10/schema", ((System.String)a_2[ia_2]));
                    }
                }
            }
            Write3_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkZeroConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes raw XmlElement content first, then each Additional configuration, then the nested
        /// extension. The Additional loop makes this method and Write4 mutually recursive, so the
        /// depth of the XML follows the depth of the object graph.
        /// </summary>
        void Write3_Item(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkZeroConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkZeroConfigurationExtension)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"NetworkZeroConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])((System.Object)o.Any));
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // The empty name and null namespace let each stored element keep its own
                        // qualified name.
                        WriteElementLiteral(((System.Xml.XmlElement)a[ia]), "", null, false, true);
                    }
                }
            }
            {
                Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration[] a_3 = ((Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration[])((System.Object)o.Additional));
                if (a_3 != null) {
                    for (int ia_3 = 0; ia_3 < a_3.Length; ia_3++) {
                        Write4_NetworkZeroConfiguration(@"Additional", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration)((Ion.Services.Web.OnVif.Common.NetworkZeroConfiguration)a_3[ia_3])), false, false);
                    }
                }
            }
            // The nested extension is also written under the name Extension, so one Extension
            // element can sit directly inside another.
            Write2_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkZeroConfigurationExtension2)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Innermost level: it holds only raw XmlElement content, so the recursion stops here.
        /// </summary>
        void Write2_Item(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkZeroConfigurationExtension2 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkZeroConfigurationExtension2)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"NetworkZeroConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])((System.Object)o.Any));
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        WriteElementLiteral(((System.Xml.XmlElement)a[ia]), "", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }
}

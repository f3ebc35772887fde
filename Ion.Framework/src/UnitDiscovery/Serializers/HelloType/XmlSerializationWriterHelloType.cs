/*
 * Serializes a HelloType object graph into XML by building on XmlSerializationWriter. Write8_Hello
 * is the public entry point: it starts the document and writes the root Hello element through
 * Write7_HelloType. That method writes its children in a fixed order, EndpointReference, Types,
 * Scopes, XAddrs, MetadataVersion, then any extension elements; EndpointReference in turn writes
 * Address, ReferenceParameters and Metadata. Every private writer follows the same pattern: handle
 * null, check the exact runtime type, open the element, write xsi:type if asked, copy wildcard
 * attributes, write the content, then close the element. No state is shared apart from the base
 * writer's output stream.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.HelloType {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Writer whose methods each emit one data type as an element; the nested calls mirror how the
    /// types contain each other.
    /// </summary>
    public class XmlSerializationWriterHelloType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null argument still produces an empty Hello element, so the document always has a
        /// root. Any non-null object that is not a HelloType fails at the cast below with an
        /// InvalidCastException.
        /// </summary>
        public void Write8_Hello(object o) {
            base.WriteStartDocument();
            if ((o == null)) {
                base.WriteEmptyTag("Hello", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            base.TopLevelElement();
            // Passing false for both flags means the root never gets xsi:type, and a subclass of
            // HelloType is rejected by the type check.
            this.Write7_HelloType("Hello", "http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Framework.Data.HelloType)(o)), false, false);
        }
        
        /// <summary>
        /// n and ns name the element. isNullable chooses between writing a nil tag and writing
        /// nothing when o is null. needType chooses between rejecting subclasses and tagging the
        /// element with xsi:type.
        /// </summary>
        private void Write7_HelloType(string n, string ns, Ion.Framework.Data.HelloType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // An exact type match is required so that a derived object is not written as its base
            // shape, which would silently drop its extra members.
            if ((needType == false)) {
                System.Type type = o.GetType();
                if ((type != typeof(Ion.Framework.Data.HelloType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // The element must be open before any attributes are written. Attributes must also
            // come before child content, which is why the attribute loop follows straight after.
            base.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                base.WriteXsiType("HelloType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // Extension attributes are copied as they are. A null array writes none.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    base.WriteXmlAttribute(attr, o);
                }
            }
            // Children are written in schema sequence order, and reordering these calls changes
            // the output. Nested writers get isNullable false, so a null EndpointReference or
            // Scopes is left out entirely rather than written as nil.
            this.Write5_EndpointReferenceType("EndpointReference", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.EndpointReference, false, false);
            // The base WriteElementString writes nothing when the value is null, so Types and
            // XAddrs are optional in the output.
            base.WriteElementString("Types", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Types);
            this.Write6_ScopesType("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            base.WriteElementString("XAddrs", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.XAddrs);
            // MetadataVersion has no null check and is always written. XmlConvert gives
            // culture-invariant text, for example 3 becomes <MetadataVersion>3</MetadataVersion>,
            // and the raw write adds no escaping to that digit string.
            base.WriteElementStringRaw("MetadataVersion", "http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString(o.MetadataVersion));
            // Extension elements go after all fixed children, in array order.
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null)) {
                for (int i = 0; (i < b.Length); i = (i + 1)) {
                    System.Xml.XmlElement elem = b[i];
                    if (((elem != null) 
                                || (elem == null))) {
                        base.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            // Closes the element opened above. Every writer pairs its start and end calls this way
            // so that nesting stays balanced.
            base.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a Scopes element that has an optional MatchBy attribute and text content.
        /// </summary>
        private void Write6_ScopesType(string n, string ns, Ion.Framework.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type type = o.GetType();
                if ((type != typeof(Ion.Framework.Data.ScopesType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                base.WriteXsiType("ScopesType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // The base writer leaves out an attribute whose value is null, so a null MatchBy
            // produces no MatchBy attribute.
            base.WriteAttribute("MatchBy", "", ((string)(o.MatchBy)));
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    base.WriteXmlAttribute(attr, o);
                }
            }
            // Text entries are written back to back with no separator, so {"a", "b"} becomes "ab".
            // Null entries are skipped. Any separator must already be inside the strings.
            string[] b = o.Text;
            if ((b != null)) {
                for (int i = 0; (i < b.Length); i = (i + 1)) {
                    if ((b[i] != null)) {
                        this.WriteValue(b[i]);
                    }
                }
            }
            base.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an endpoint reference made of its wildcard attributes, the three fixed children
        /// and then any extension elements.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type type = o.GetType();
                if ((type != typeof(Ion.Framework.Data.EndpointReferenceType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                base.WriteXsiType("EndpointReferenceType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    base.WriteXmlAttribute(attr, o);
                }
            }
            // Address comes first, then ReferenceParameters, then Metadata. A null child is left
            // out because isNullable is false.
            this.Write2_AttributedURIType("Address", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            this.Write3_ReferenceParametersType("ReferenceParameters", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            this.Write4_MetadataType("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null)) {
                for (int i = 0; (i < b.Length); i = (i + 1)) {
                    System.Xml.XmlElement elem = b[i];
                    if (((elem != null) 
                                || (elem == null))) {
                        base.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            base.WriteEndElement(o);
        }
        
        /// <summary>
        /// MetadataType holds only wildcard content, so an object with both arrays null gives an
        /// empty Metadata element.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, Ion.Framework.Data.MetadataType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type type = o.GetType();
                if ((type != typeof(Ion.Framework.Data.MetadataType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                base.WriteXsiType("MetadataType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    base.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null)) {
                for (int i = 0; (i < b.Length); i = (i + 1)) {
                    System.Xml.XmlElement elem = b[i];
                    if (((elem != null) 
                                || (elem == null))) {
                        base.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            base.WriteEndElement(o);
        }
        
        /// <summary>
        /// Same pattern as Write4_MetadataType: wildcard attributes, then wildcard elements, and
        /// nothing else.
        /// </summary>
        private void Write3_ReferenceParametersType(string n, string ns, Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type type = o.GetType();
                if ((type != typeof(Ion.Framework.Data.ReferenceParametersType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                base.WriteXsiType("ReferenceParametersType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    base.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] b = o.Any;
            if ((b != null)) {
                for (int i = 0; (i < b.Length); i = (i + 1)) {
                    System.Xml.XmlElement elem = b[i];
                    if (((elem != null) 
                                || (elem == null))) {
                        base.WriteElementLiteral(elem, "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            base.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an element whose content is a single text value, used here for the Address child.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type type = o.GetType();
                if ((type != typeof(Ion.Framework.Data.AttributedURIType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                base.WriteXsiType("AttributedUriType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    base.WriteXmlAttribute(attr, o);
                }
            }
            // With a null Value the element is still written, but it is empty.
            if ((o.Value != null)) {
                base.WriteValue(o.Value);
            }
            base.WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class declares this method abstract. It is left empty because none of these
        /// writers registers a callback.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Turns an Ion.Framework.Data.ResolveMatchesType object graph into WS-Discovery ResolveMatches
 * XML, building on the framework's XmlSerializationWriter helpers. Write9_ResolveMatches is the
 * entry point and hands off to a chain of private writers: ResolveMatches, then ResolveMatch, then
 * EndpointReference (Address, ReferenceParameters, Metadata) and Scopes. Each writer repeats one
 * pattern: a null check, an exact-type check, the start tag, an optional xsi:type, wildcard
 * attributes, child elements in a fixed order, wildcard elements, and the end tag. Every call in
 * the chain passes isNullable and needType as false, so null children are left out and subclass
 * instances are rejected.
 */
using System;
using System.Xml.Serialization;
using Ion.Framework.Data;

namespace Ion.Framework.UnitDiscovery.Serializers.ResolveMatchesType {
    public class XmlSerializationWriterResolveMatchesType : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point. It starts the document and writes exactly one root element, whether
        /// or not o is null; o must otherwise be a ResolveMatchesType, or the cast on the next call
        /// throws.
        /// </summary>
        public void Write9_ResolveMatches(System.Object o) {
            WriteStartDocument();
            if (o == null) {
                // A null root still produces an empty ResolveMatches element in the discovery
                // namespace, so the output always has a root.
                WriteEmptyTag(@"ResolveMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            // Runs before the first element so the base writer's top-level bookkeeping starts
            // fresh; WriteStartElement and WriteEndElement below receive o so the base class can
            // pair them.
            TopLevelElement();
            Write8_ResolveMatchesType(@"ResolveMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", (Ion.Framework.Data.ResolveMatchesType)o, false, false);
        }

        /// <summary>
        /// Writes one ResolveMatches element. n and ns give the element name, so one writer could
        /// serve other names; here it is only called with ResolveMatches.
        /// </summary>
        void Write8_ResolveMatchesType(string n, string ns, Ion.Framework.Data.ResolveMatchesType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                // With isNullable false, as every caller passes, a null object writes nothing at
                // all rather than an xsi:nil element.
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                // The comparison is by exact type, not assignability, so an instance of a class
                // derived from ResolveMatchesType throws here instead of being written with
                // reduced content.
                if (!(t == typeof(Ion.Framework.Data.ResolveMatchesType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            // Only reached when needType is true; no caller here sets it, so no xsi:type attribute
            // is currently emitted.
            if (needType) WriteXsiType(@"ResolveMatchesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            {
                // Wildcard attributes from AnyAttr go onto the start tag and must be written
                // before any child content; a null array simply adds none.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Exactly one ResolveMatch child is written; if ResolveMatch is null, the element is
            // left out and ResolveMatches holds only wildcard elements.
            Write7_ResolveMatchType(@"ResolveMatch", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Framework.Data.ResolveMatchesType)o).ResolveMatch, false, false);
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Framework.Data.ResolveMatchesType)o).Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // Each extra element is copied in as-is under its own name and namespace;
                        // the empty name and null namespace are placeholders because the final
                        // flag marks it as a wildcard.
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one ResolveMatch. Child order follows the schema sequence: EndpointReference,
        /// Types, Scopes, XAddrs, MetadataVersion, then any extra elements.
        /// </summary>
        void Write7_ResolveMatchType(string n, string ns, Ion.Framework.Data.ResolveMatchType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Framework.Data.ResolveMatchType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ResolveMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((Ion.Framework.Data.ResolveMatchType)o).AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // EndpointReference lives in the 2004/08 addressing namespace, while its siblings use
            // the discovery namespace, so the element carries a different namespace from its
            // parent.
            Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Framework.Data.ResolveMatchType)o).EndpointReference, false, false);
            WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Framework.Data.ResolveMatchType)o).Types);
            Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Framework.Data.ResolveMatchType)o).Scopes, false, false);
            WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Framework.Data.ResolveMatchType)o).XAddrs);
            // MetadataVersion is always written, because it is a number rather than a reference; a
            // value of 3 becomes the text "3", and 0 still yields an element. The raw writer skips
            // escaping, which a plain decimal string doesn't need.
            WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString((uint)((Ion.Framework.Data.ResolveMatchType)o).MetadataVersion));
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Framework.Data.ResolveMatchType)o).Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Scopes with its MatchBy attribute, any wildcard attributes and the scope text.
        /// This is the only writer here that emits a named attribute.
        /// </summary>
        void Write6_ScopesType(string n, string ns, Ion.Framework.Data.ScopesType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Framework.Data.ScopesType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // MatchBy has no namespace, so it is an unqualified attribute on the Scopes element.
            WriteAttribute(@"MatchBy", @"", ((Ion.Framework.Data.ScopesType)o).MatchBy);
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((Ion.Framework.Data.ScopesType)o).AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                // All Text entries become one text node with no separator: ["a", "b"] is written
                // as "ab". Any spacing between scope URIs has to be inside the strings themselves.
                string[] a = (string[])((Ion.Framework.Data.ScopesType)o).Text;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        // Null entries are skipped, so ["a", null, "b"] also gives "ab".
                        if (((object)(a[ia])) != null) {
                            WriteValue(a[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an endpoint reference in the addressing namespace: Address, then
        /// ReferenceParameters, then Metadata, then extra elements. Each part is left out if its
        /// property is null.
        /// </summary>
        void Write5_EndpointReferenceType(string n, string ns, Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Framework.Data.EndpointReferenceType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((Ion.Framework.Data.EndpointReferenceType)o).AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Address is written first because the addressing schema puts it ahead of the optional
            // parts.
            Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Framework.Data.EndpointReferenceType)o).Address, false, false);
            Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Framework.Data.EndpointReferenceType)o).ReferenceParameters, false, false);
            Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Framework.Data.EndpointReferenceType)o).Metadata, false, false);
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Framework.Data.EndpointReferenceType)o).Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Metadata has no typed children; its content is only its wildcard attributes and
        /// elements, so an object whose arrays are both null yields an empty Metadata element.
        /// </summary>
        void Write4_MetadataType(string n, string ns, Ion.Framework.Data.MetadataType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Framework.Data.MetadataType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((Ion.Framework.Data.MetadataType)o).AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Framework.Data.MetadataType)o).Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Shaped like Write4_MetadataType: ReferenceParameters content comes only from its AnyAttr
        /// and Any arrays, and its start and end tags are written even when both are null.
        /// </summary>
        void Write3_ReferenceParametersType(string n, string ns, Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Framework.Data.ReferenceParametersType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((Ion.Framework.Data.ReferenceParametersType)o).AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((Ion.Framework.Data.ReferenceParametersType)o).Any;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        WriteElementLiteral((System.Xml.XmlNode)a[ia], @"", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Address as a simple-content element: attributes first, then the URI string as
        /// text.
        /// </summary>
        void Write2_AttributedURIType(string n, string ns, Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (!(t == typeof(Ion.Framework.Data.AttributedURIType))) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AttributedUriType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((Ion.Framework.Data.AttributedURIType)o).AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // A null Value still produces an Address element, empty apart from any wildcard
            // attributes, because the start and end tags are written in any case.
            if (((object)(((Ion.Framework.Data.AttributedURIType)o).Value)) != null) {
                WriteValue(((Ion.Framework.Data.AttributedURIType)o).Value);
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Overrides the base class's abstract hook; this writer registers no callbacks, so every
        /// type it handles has a writer in this class.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

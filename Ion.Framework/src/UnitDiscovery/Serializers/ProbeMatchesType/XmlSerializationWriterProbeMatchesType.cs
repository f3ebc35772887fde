/*
 * Serializes a ProbeMatchesType object graph into WS-Discovery ProbeMatches XML through the helper
 * methods of the XmlSerializationWriter base class. The public entry point starts the document and
 * passes the root to a chain of private writers, one for each data type. Each writer opens its
 * element, writes wildcard attributes, writes its children in a fixed order by calling the next
 * writer down, appends wildcard elements and closes the element. All of them share the base
 * class's output writer, so each must reach its WriteEndElement before its caller writes the next
 * sibling. Every nested call passes isNullable and needType as false, so a null child produces no
 * element and an object of a derived type raises an unknown-type exception.
 */
using System.Xml.Serialization;

namespace Ion.Framework.UnitDiscovery.Serializers.ProbeMatchesType
{
    /// <summary>
    /// Derives from XmlSerializationWriter so that the element, attribute and namespace helpers
    /// used below all write to the one writer held by the base class.
    /// </summary>
    public class XmlSerializationWriterProbeMatchesType : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point for a whole document. o must be a ProbeMatchesType or null, because the cast
        /// below throws InvalidCastException for any other type.
        /// </summary>
        public void Write9_ProbeMatches(object o)
        {
            WriteStartDocument(); if (o == null)
            {
                // A null root still yields a well-formed document: an empty ProbeMatches element
                // in the WS-Discovery namespace, rather than no output.
                WriteEmptyTag(@"ProbeMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            // Marks the next element as the document root before it is started, so the base class
            // treats it as top level when it writes it.
            TopLevelElement();
            Write8_ProbeMatchesType(@"ProbeMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ProbeMatchesType)o), false, false);
        }

        /// <summary>
        /// Writes one ProbeMatches element: attributes first, then each ProbeMatch child, then
        /// wildcard elements. n and ns supply the element name and namespace.
        /// </summary>
        private void Write8_ProbeMatchesType(string n, string ns, global::Ion.Framework.Data.ProbeMatchesType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                // With isNullable false, which every call here passes, a null object writes
                // nothing at all rather than an xsi:nil element.
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Unless an xsi:type is written, only an object whose runtime type is exactly
            // ProbeMatchesType is accepted, and an instance of a derived class throws.
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.ProbeMatchesType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ProbeMatchesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            {
                // Wildcard attributes must be written before any child element, because an
                // XmlWriter cannot add attributes to an element once content has been written.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                // Each match becomes a ProbeMatch element in array order. A null array writes
                // none, and a null entry writes nothing because of the null check at the top of
                // Write7_ProbeMatchType.
                global::Ion.Framework.Data.ProbeMatchType[] a = (global::Ion.Framework.Data.ProbeMatchType[])o.ProbeMatch;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        Write7_ProbeMatchType(@"ProbeMatch", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ProbeMatchType)a[i]), false, false);
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null || a[i] == null)
                        {
                            // Extension elements are copied after the typed children, so they
                            // always end the element. The any flag is set, so each node is written
                            // under its own name.
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            // Closes the element opened above. It has to run after all children so that they nest
            // inside it.
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one ProbeMatch: wildcard attributes, then EndpointReference, Types, Scopes,
        /// XAddrs and MetadataVersion, then wildcard elements. The order of these calls fixes the
        /// element order in the output.
        /// </summary>
        private void Write7_ProbeMatchType(string n, string ns, global::Ion.Framework.Data.ProbeMatchType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.ProbeMatchType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ProbeMatchType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // EndpointReference is written in the WS-Addressing namespace, while its siblings stay
            // in the WS-Discovery namespace.
            Write5_EndpointReferenceType(@"EndpointReference", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.EndpointReference, false, false);
            // Types and XAddrs are written as string content of their own elements, escaped by the
            // writer.
            WriteElementString(@"Types", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ProbeMatchType)o).Types);
            Write6_ScopesType(@"Scopes", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            WriteElementString(@"XAddrs", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ProbeMatchType)o).XAddrs);
            // MetadataVersion is numeric, so XmlConvert formats it in invariant form, for example
            // 12 becomes "12", and it is written raw because digits need no escaping. This element
            // has no null case, so it appears in every ProbeMatch.
            WriteElementStringRaw(@"MetadataVersion", @"http://schemas.xmlsoap.org/ws/2005/04/discovery", System.Xml.XmlConvert.ToString((global::System.UInt32)((global::Ion.Framework.Data.ProbeMatchType)o).MetadataVersion));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null || a[i] == null)
                        {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Scopes element whose content is text, not child elements. The MatchBy attribute
        /// and wildcard attributes come first, then the scope strings.
        /// </summary>
        private void Write6_ScopesType(string n, string ns, global::Ion.Framework.Data.ScopesType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.ScopesType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ScopesType", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // MatchBy is given an empty namespace, so it is an unqualified attribute on Scopes.
            WriteAttribute(@"MatchBy", @"", ((global::Ion.Framework.Data.ScopesType)o).MatchBy);
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                // Each non-null string is appended as escaped text with no separator, so Text of
                // {"a","b"} produces ab. Any spacing between scopes has to be part of the strings
                // themselves.
                string[] a = (string[])o.Text;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (((string)a[i]) != null)
                        {
                            WriteValue(((string)a[i]));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an EndpointReference whose children are Address, ReferenceParameters and
        /// Metadata, in that order and all in the WS-Addressing namespace, followed by wildcard
        /// elements.
        /// </summary>
        private void Write5_EndpointReferenceType(string n, string ns, global::Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.EndpointReferenceType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EndpointReferenceType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // A null Address, like a null ReferenceParameters or Metadata, is left out entirely
            // because isNullable is false.
            Write2_AttributedURIType(@"Address", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            Write3_ReferenceParametersType(@"ReferenceParameters", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            Write4_MetadataType(@"Metadata", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null || a[i] == null)
                        {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Metadata and ReferenceParameters carry only wildcard attributes and elements, so their
        /// writers copy the stored XML nodes and have no typed members to write.
        /// </summary>
        private void Write4_MetadataType(string n, string ns, global::Ion.Framework.Data.MetadataType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.MetadataType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null || a[i] == null)
                        {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write3_ReferenceParametersType(string n, string ns, global::Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.ReferenceParametersType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReferenceParametersType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null || a[i] == null)
                        {
                            WriteElementLiteral(a[i], "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(a[i]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Address as a text-only element: attributes first, then Value as escaped text if
        /// it is not null. A null Value leaves the element empty.
        /// </summary>
        private void Write2_AttributedURIType(string n, string ns, global::Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && !(o.GetType() == typeof(global::Ion.Framework.Data.AttributedURIType))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // Reached only when needType is true, which no call in this class passes.
            if (needType) WriteXsiType(@"AttributedUriType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        global::System.Xml.XmlAttribute attr = a[i];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            if (((global::Ion.Framework.Data.AttributedURIType)o).Value != null)
            {
                WriteValue(((global::Ion.Framework.Data.AttributedURIType)o).Value);
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// The base class declares this method abstract. It is left empty here because these
        /// writers register no callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

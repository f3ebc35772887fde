/*
 * Serializes a ByeType object into XML as a Bye element in the WS-Discovery namespace, using the
 * helper methods inherited from XmlSerializationWriter. Write8_Bye is the public entry point. It
 * starts the document and passes the object to Write7_ByeType, which writes attributes and then
 * child elements in a fixed order, handing the EndpointReference and Scopes parts to their own
 * writers. Write5_EndpointReferenceType in turn calls the Address, ReferenceParameters and
 * Metadata writers, which use the WS-Addressing namespace. Each type writer follows the same
 * steps: handle null, check the exact runtime type, open the element, write extension attributes
 * and content, then close the element.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ByeType
{
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Holds no fields of its own, so all output and per-document state live in the base class and
    /// its XmlWriter.
    /// </summary>
    public class XmlSerializationWriterByeType : global::System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Takes object rather than ByeType, so a non-null argument of another type fails at the
        /// cast below. A null argument still produces an empty Bye element, so the document is
        /// never left without a root.
        /// </summary>
        public void Write8_Bye(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("Bye", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            else
            {
                // Marks the start of a new top-level element in the base class before the root is
                // written. Each later WriteStartElement call is given the object being written,
                // and the matching WriteEndElement(o) is given the same object.
                TopLevelElement();
                // Passes isNullable false, which does no harm because o is known to be non-null
                // here. It also passes needType false, so only an exact ByeType is accepted.
                Write7_ByeType("Bye", "http://schemas.xmlsoap.org/ws/2005/04/discovery", ((global::Ion.Framework.Data.ByeType)o), false, false);
            }
        }

        /// <summary>
        /// The order of the calls below sets the order of child elements in the output:
        /// EndpointReference, Types, Scopes, XAddrs, MetadataVersion, then extension elements.
        /// Moving a call changes the XML produced.
        /// </summary>
        void Write7_ByeType(string n, string ns, global::Ion.Framework.Data.ByeType o, bool isNullable, bool needType)
        {
            // Every caller in this file passes isNullable false, so a null child writes nothing at
            // all and simply drops out of its parent.
            if ((object)o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            // A subclass instance is rejected unless needType asks for an xsi:type. This stops a
            // derived object from being written as if it were the base type.
            if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.ByeType))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType)
                WriteXsiType("ByeType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            // Extension attributes must be written right after the start tag, before any child
            // element or text is written.
            global::System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    global::System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            Write5_EndpointReferenceType("EndpointReference", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.EndpointReference, false, false);
            // Types and XAddrs are written as plain text elements, and a null string leaves that
            // element out.
            WriteElementString("Types", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Types);
            Write6_ScopesType("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.Scopes, false, false);
            WriteElementString("XAddrs", "http://schemas.xmlsoap.org/ws/2005/04/discovery", o.XAddrs);
            // Only the Specified flag decides whether this element appears. For example, if the
            // flag is false and MetadataVersion is 3, no MetadataVersion element is written.
            if (((bool)o.MetadataVersionSpecified))
            {
                // XmlConvert gives the culture-independent XML form of the value, so the output
                // does not change with the thread's culture.
                WriteElementStringRaw("MetadataVersion", "http://schemas.xmlsoap.org/ws/2005/04/discovery", global::System.Xml.XmlConvert.ToString(o.MetadataVersion));
            }
            // Extension elements are copied literally, in array order, after all named children.
            global::System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int i = 0; i < a0.Length; i++)
                {
                    if (a0[i] != null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else if (a0[i] == null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Scopes as an element with a MatchBy attribute, followed by a text-only body.
        /// </summary>
        void Write6_ScopesType(string n, string ns, global::Ion.Framework.Data.ScopesType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.ScopesType))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType)
                WriteXsiType("ScopesType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");

            // MatchBy has no namespace. A null value leaves the attribute out.
            WriteAttribute("MatchBy", "", ((string)o.MatchBy));
            global::System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    global::System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Text entries are written one after another with no separator, so {"a", null, "b"}
            // becomes the content "ab". A null entry is skipped, not written as empty text.
            string[] a0 = o.Text;
            if (a0 != null)
            {
                for (int i = 0; i < a0.Length; i++)
                {
                    if ((object)(a0[i]) != null)
                    {
                        WriteValue(a0[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Address, then ReferenceParameters, then Metadata, then any extension elements,
        /// all under the namespace given by the caller. The Bye writer passes the WS-Addressing
        /// namespace here.
        /// </summary>
        void Write5_EndpointReferenceType(string n, string ns, global::Ion.Framework.Data.EndpointReferenceType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.EndpointReferenceType))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType)
                WriteXsiType("EndpointReferenceType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    global::System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // Each nested part may be null, and a null part is left out because isNullable is
            // false.
            Write2_AttributedURIType("Address", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Address, false, false);
            Write3_ReferenceParametersType("ReferenceParameters", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.ReferenceParameters, false, false);
            Write4_MetadataType("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing", o.Metadata, false, false);
            global::System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int i = 0; i < a0.Length; i++)
                {
                    if (a0[i] != null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else if (a0[i] == null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Metadata has no named children, so its content is only extension attributes and copied
        /// extension elements.
        /// </summary>
        void Write4_MetadataType(string n, string ns, global::Ion.Framework.Data.MetadataType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.MetadataType))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType)
                WriteXsiType("MetadataType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    global::System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            global::System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int i = 0; i < a0.Length; i++)
                {
                    if (a0[i] != null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else if (a0[i] == null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Like Metadata, reference parameters have no named children and pass their extension
        /// attributes and elements through unchanged.
        /// </summary>
        void Write3_ReferenceParametersType(string n, string ns, global::Ion.Framework.Data.ReferenceParametersType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.ReferenceParametersType))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType)
                WriteXsiType("ReferenceParametersType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    global::System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            global::System.Xml.XmlElement[] a0 = o.Any;
            if (a0 != null)
            {
                for (int i = 0; i < a0.Length; i++)
                {
                    if (a0[i] != null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else if (a0[i] == null)
                    {
                        WriteElementLiteral(a0[i], "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a0[i]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an element whose text is the Value string, after any extension attributes.
        /// </summary>
        void Write2_AttributedURIType(string n, string ns, global::Ion.Framework.Data.AttributedURIType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Framework.Data.AttributedURIType))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);

            if (needType)
                WriteXsiType("AttributedUriType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            global::System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    global::System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // A null Value still writes the element with its attributes, but with no text, for
            // example an empty Address element.
            if ((object)(o.Value) != null)
            {
                WriteValue(o.Value);
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// This is a required override. It stays empty because every type here is written through a
        /// direct method call, not a registered callback.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

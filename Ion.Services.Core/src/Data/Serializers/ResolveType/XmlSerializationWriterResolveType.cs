/*
 * Writes a ResolveType object graph as a Resolve element, mirroring the reader's structure.
 * Write7_Resolve starts the document and calls Write6_ResolveType, which emits EndpointReference
 * through Write5_EndpointReferenceType; that method writes Address, ReferenceParameters and
 * Metadata through Write2, Write3 and Write4. Each writer puts the AnyAttr attributes on the start
 * tag, then its known children in a fixed order, then the Any elements. Content the reader kept
 * therefore round-trips, though not always in its original position.
 */
namespace Ion.Services.Core.Data.Serializers.ResolveType
{
    using System.Xml.Serialization;
    using Ion.Services.Core.Data;

    public class XmlSerializationWriterResolveType : XmlSerializationWriter
    {
        /// <summary>
        /// Writes one whole document. A null object still produces an empty Resolve element, so the
        /// output always has a root.
        /// </summary>
        public void Write7_Resolve(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("Resolve", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }

            TopLevelElement();
            // The cast throws InvalidCastException if o is not a ResolveType.
            Write6_ResolveType("Resolve", "http://schemas.xmlsoap.org/ws/2005/04/discovery", ((ResolveType)o), false, false);
        }

        /// <summary>
        /// Writes one ResolveType as element n in namespace ns. A null object writes nothing unless
        /// isNullable asks for an xsi:nil tag; with both flags false, as each call here passes
        /// them, a null leaves the element out.
        /// </summary>
        void Write6_ResolveType(string n, string ns, ResolveType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            System.Type t;
            // Without needType the object must be exactly ResolveType, because no xsi:type is
            // written to mark a different type; a subclass instance throws.
            if (!needType)
            {
                t = o.GetType();
                if (t != typeof(global::Ion.Services.Core.Data.ResolveType))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            // Attributes have to be written after the start tag and before any child, which is why
            // AnyAttr is handled before the children.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ResolveType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }

            // EndpointReference is written before every Any element, so an unknown element that
            // came before it in the input is written after it. A null EndpointReference is left
            // out.
            Write5_EndpointReferenceType("EndpointReference", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((EndpointReferenceType)(o.@EndpointReference)), false, false);
            {
                // Each stored element is written as it stands through WriteElementLiteral, keeping
                // its own name and namespace; the empty name and the true any flag ask for exactly
                // that.
                System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.@Any));
                if (a1 != null)
                {
                    for (int j = 0; j < a1.Length; j++)
                    {
                        if ((object)(((System.Xml.XmlElement[])(a1))[j]) != null || ((System.Xml.XmlElement[])(a1))[j] == null)
                        {
                            WriteElementLiteral((((System.Xml.XmlElement[])(a1))[j]), "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])(a1))[j]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an EndpointReference with its known children in the fixed order Address,
        /// ReferenceParameters, Metadata, leaving out any that are null, followed by the Any
        /// elements.
        /// </summary>
        void Write5_EndpointReferenceType(string n, string ns, EndpointReferenceType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            System.Type t;
            if (!needType)
            {
                // The same exact-type check as in Write6_ResolveType applies here.
                t = o.GetType();
                if (t != typeof(global::Ion.Services.Core.Data.EndpointReferenceType))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("EndpointReferenceType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }

            // This order is the one a reader of the output sees, whatever order the children had
            // in the input.
            Write2_AttributedURIType("Address", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((AttributedURIType)(o.@Address)), false, false);
            Write3_ReferenceParametersType("ReferenceParameters", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((ReferenceParametersType)(o.@ReferenceParameters)), false, false);
            Write4_MetadataType("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((MetadataType)(o.@Metadata)), false, false);
            {
                System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.@Any));
                if (a2 != null)
                {
                    for (int j = 0; j < a2.Length; j++)
                    {
                        if ((object)(((System.Xml.XmlElement[])(a2))[j]) != null || ((System.Xml.XmlElement[])(a2))[j] == null)
                        {
                            WriteElementLiteral((((System.Xml.XmlElement[])(a2))[j]), "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])(a2))[j]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Metadata as its AnyAttr attributes and Any elements only, reversing
        /// Read4_MetadataType.
        /// </summary>
        void Write4_MetadataType(string n, string ns, MetadataType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            System.Type t;
            if (!needType)
            {
                t = o.GetType();
                if (t != typeof(global::Ion.Services.Core.Data.MetadataType))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MetadataType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }

            {
                System.Xml.XmlElement[] a3 = ((System.Xml.XmlElement[])(o.@Any));
                if (a3 != null)
                {
                    for (int j = 0; j < a3.Length; j++)
                    {
                        if ((object)(((System.Xml.XmlElement[])(a3))[j]) != null || ((System.Xml.XmlElement[])(a3))[j] == null)
                        {
                            WriteElementLiteral((((System.Xml.XmlElement[])(a3))[j]), "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])(a3))[j]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes ReferenceParameters as its stored attributes and elements only, matching
        /// Read3_ReferenceParametersType.
        /// </summary>
        void Write3_ReferenceParametersType(string n, string ns, ReferenceParametersType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            System.Type t;
            if (!needType)
            {
                t = o.GetType();
                if (t != typeof(global::Ion.Services.Core.Data.ReferenceParametersType))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ReferenceParametersType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }

            {
                System.Xml.XmlElement[] a4 = ((System.Xml.XmlElement[])(o.@Any));
                if (a4 != null)
                {
                    for (int j = 0; j < a4.Length; j++)
                    {
                        if ((object)(((System.Xml.XmlElement[])(a4))[j]) != null || ((System.Xml.XmlElement[])(a4))[j] == null)
                        {
                            WriteElementLiteral((((System.Xml.XmlElement[])(a4))[j]), "", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])(a4))[j]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Address as its attributes plus the Value text. There is no Any list, so nothing
        /// but text is emitted inside the element.
        /// </summary>
        void Write2_AttributedURIType(string n, string ns, AttributedURIType o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            System.Type t;
            if (!needType)
            {
                t = o.GetType();
                if (t != typeof(global::Ion.Services.Core.Data.AttributedURIType))
                {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AttributedURIType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if (a != null)
            {
                for (int i = 0; i < a.Length; i++)
                {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }

            // A null Value gives an empty <Address/>, which Read2_AttributedURIType reads back as
            // a null Value, so null survives a round trip.
            if ((object)(o.@Value) != null)
            {
                WriteValue((o.@Value));
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Nothing is registered here; every type is written by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

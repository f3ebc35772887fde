/*
 * Writes a MessageDescription object graph as XML, depth first. The public entry point emits the
 * document start and the root element, then hands off to private per-type writers. Each writer
 * emits one element, then its attributes and children, then closes it. MessageDescription calls
 * the ItemListDescription writer for its Source, Key and Data lists and an extension writer for
 * wildcard elements. Item lists call the two item writers and their own extension writer. In every
 * private writer a null object emits nothing unless nullable, and a runtime type other than the
 * declared one is rejected unless xsi:type output is requested.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Serializers.MessageDescription
{
    /// <summary>
    ///   <para>Provides a concrete implementation of the <see cref="T:System.Xml.Serialization.XmlSerializationWriter" /> class.</para>
    /// </summary>
    public class XmlSerializationWriterMessageDescription : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <summary>Serializes the specified object and writes the XML document to a file using the specified <see cref="T:System.Xml.Serialization.XmlSerializationWriter" />. </summary>
        /// <param name="o">The object that you want to serialize.</param>
        public void Write8_MessageDescription(object o)
        {
            // The document start is written before the null check, so even a null input yields a
            // document holding a nil root element.
            this.WriteStartDocument();
            if ((o == null))
            {
                // A null root becomes an empty MessageDescription element marked xsi:nil in the
                // empty namespace, not an absent element.
                this.WriteNullTagLiteral("MessageDescription", "");
                return;
            }
            // Flags the next element as the root, which the base writer treats specially when
            // writing namespace declarations.
            this.TopLevelElement();
            // The cast throws InvalidCastException if the object is not a MessageDescription. The
            // root is in the empty namespace, while its children use the ONVIF schema namespace.
            this.Write7_MessageDescription("MessageDescription", "", ((OnVif.Common.MessageDescription)(o)), false, false);
        }

        /// <summary>
        /// n and ns name the element. isNullable decides whether null is written as xsi:nil or
        /// skipped, and needType allows derived types by adding an xsi:type attribute.
        /// </summary>
        private void Write7_MessageDescription(string n, string ns, OnVif.Common.MessageDescription o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                // With isNullable false, as passed by the entry point, a null object produces no
                // output at all.
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without xsi:type, a subclass instance could not be told apart on reading, so any
            // runtime type other than exactly MessageDescription throws.
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.MessageDescription))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("MessageDescription", "http://www.onvif.org/ver10/schema");
            }
            // The IsProperty attribute is written only when IsPropertySpecified is true; setting
            // IsProperty alone leaves it out of the XML.
            if ((o.IsPropertySpecified == true))
            {
                // XmlConvert yields the XML Schema boolean forms "true" or "false".
                this.WriteAttribute("IsProperty", "", System.Xml.XmlConvert.ToString(((bool)(o.IsProperty))));
            }
            // Wildcard attributes from AnyAttr come after the known attribute and before any child
            // element, since attributes must precede element content. A null array writes none.
            System.Xml.XmlAttribute[] a_3 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_3 != null))
            {
                int ia_3 = 0;
                for (ia_3 = 0; (ia_3 < a_3.Length); ia_3 = (ia_3 + 1))
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a_3[ia_3]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Children are written in the fixed order Source, Key, Data, Extension. Each null
            // child is omitted because isNullable is false.
            this.Write5_ItemListDescription("Source", "http://www.onvif.org/ver10/schema", ((OnVif.Common.ItemListDescription)(o.Source)), false, false);
            this.Write5_ItemListDescription("Key", "http://www.onvif.org/ver10/schema", ((OnVif.Common.ItemListDescription)(o.Key)), false, false);
            this.Write5_ItemListDescription("Data", "http://www.onvif.org/ver10/schema", ((OnVif.Common.ItemListDescription)(o.Data)), false, false);
            this.Write6_MessageDescriptionExtension("Extension", "http://www.onvif.org/ver10/schema", ((OnVif.Common.MessageDescriptionExtension)(o.Extension)), false, false);
            // Closes the element, so every attribute and child must be written before this call.
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes the extension element, whose content is only the arbitrary XML elements held in
        /// Any, with no attributes of its own.
        /// </summary>
        private void Write6_MessageDescriptionExtension(string n, string ns, OnVif.Common.MessageDescriptionExtension o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.MessageDescriptionExtension))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("MessageDescriptionExtension", "http://www.onvif.org/ver10/schema");
            }
            // Each element in Any is copied as a literal node, in array order.
            System.Xml.XmlElement[] a_1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_1 != null))
            {
                int ia_1 = 0;
                for (ia_1 = 0; (ia_1 < a_1.Length); ia_1 = (ia_1 + 1))
                {
                    System.Xml.XmlElement elem = ((System.Xml.XmlElement)(a_1[ia_1]));
                    if (((elem != null)
                                || (a_1[ia_1] == null)))
                    {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(elem)), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an item list in this order: wildcard attributes, every SimpleItemDescription,
        /// every ElementItemDescription, then the optional Extension. For example, two simple items
        /// and one element item yield two SimpleItemDescription children followed by one
        /// ElementItemDescription child.
        /// </summary>
        private void Write5_ItemListDescription(string n, string ns, OnVif.Common.ItemListDescription o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.ItemListDescription))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("ItemListDescription", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a_2 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_2 != null))
            {
                int ia_2 = 0;
                for (ia_2 = 0; (ia_2 < a_2.Length); ia_2 = (ia_2 + 1))
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a_2[ia_2]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            OnVif.Common.ItemListDescriptionSimpleItemDescription[] a_0 = ((OnVif.Common.ItemListDescriptionSimpleItemDescription[])(o.SimpleItemDescription));
            if ((a_0 != null))
            {
                int ia_0 = 0;
                // A null entry in the array is skipped, since Write2_Item returns without output
                // for null when isNullable is false.
                for (ia_0 = 0; (ia_0 < a_0.Length); ia_0 = (ia_0 + 1))
                {
                    this.Write2_Item("SimpleItemDescription", "http://www.onvif.org/ver10/schema", ((OnVif.Common.ItemListDescriptionSimpleItemDescription)(a_0[ia_0])), false, false);
                }
            }
            OnVif.Common.ItemListDescriptionElementItemDescription[] a_1 = ((OnVif.Common.ItemListDescriptionElementItemDescription[])(o.ElementItemDescription));
            if ((a_1 != null))
            {
                for (int i = 0; (i < a_1.Length); i = (i + 1))
                {
                    this.Write3_Item("ElementItemDescription", "http://www.onvif.org/ver10/schema", ((OnVif.Common.ItemListDescriptionElementItemDescription)(a_1[i])), false, false);
                }
            }
            this.Write4_ItemListDescriptionExtension("Extension", "http://www.onvif.org/ver10/schema", ((OnVif.Common.ItemListDescriptionExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Same shape as the MessageDescription extension writer, but for the item list's own
        /// extension type.
        /// </summary>
        private void Write4_ItemListDescriptionExtension(string n, string ns, OnVif.Common.ItemListDescriptionExtension o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.ItemListDescriptionExtension))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType("ItemListDescriptionExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a_1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_1 != null))
            {
                int ia_1 = 0;
                for (ia_1 = 0; (ia_1 < a_1.Length); ia_1 = (ia_1 + 1))
                {
                    System.Xml.XmlElement elem = ((System.Xml.XmlElement)(a_1[ia_1]));
                    if (((elem != null)
                                || (a_1[ia_1] == null)))
                    {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(elem)), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_1[ia_1]);
                    }
                }
            }
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an ElementItemDescription as an empty element carrying only Name and Type
        /// attributes.
        /// </summary>
        private void Write3_Item(string n, string ns, OnVif.Common.ItemListDescriptionElementItemDescription o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.ItemListDescriptionElementItemDescription))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // WriteAttribute writes nothing for a null value, so a null Name leaves the attribute
            // out.
            this.WriteAttribute("Name", "", o.Name);
            // FromXmlQualifiedName renders the qualified name as prefix:local text. A null or
            // empty name gives null, so the Type attribute is then omitted.
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.Type));
            this.WriteEndElement(o);
        }

        /// <summary>
        /// Same output shape as Write3_Item, but for SimpleItemDescription; the two differ only in
        /// the declared type they check.
        /// </summary>
        private void Write2_Item(string n, string ns, OnVif.Common.ItemListDescriptionSimpleItemDescription o, bool isNullable, bool needType)
        {
            if ((o == null))
            {
                if (isNullable)
                {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false)
                        && (o.GetType() != typeof(OnVif.Common.ItemListDescriptionSimpleItemDescription))))
            {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true))
            {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("Name", "", o.Name);
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.Type));
            this.WriteEndElement(o);
        }
        /// <summary>
        /// No callbacks are registered; every type is handled by the explicit write methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

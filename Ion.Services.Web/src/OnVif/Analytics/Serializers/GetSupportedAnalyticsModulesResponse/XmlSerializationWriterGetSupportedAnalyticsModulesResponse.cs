/*
 * Serializes an ONVIF GetSupportedAnalyticsModulesResponse object graph to XML through the
 * XmlSerializationWriter base class. The public entry point, Write14_Item, opens the document and
 * hands the response to a chain of private writers, each writing one type and calling the writer
 * for each child: response, then SupportedAnalyticsModules, then ConfigDescription entries, their
 * Messages, and the ItemListDescription blocks with their simple and element item entries. Every
 * private writer follows the same pattern: skip or null-tag a null object, reject an object whose
 * runtime type is not exactly the expected one, open the element, write attributes, write child
 * elements in schema order, then close the element.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedAnalyticsModulesResponse {
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Analytics;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <summary>
    /// Each nested writer receives its element name and namespace from the caller, so the same
    /// method can write differently named elements, for example Source, Key and Data.
    /// </summary>
    public class XmlSerializationWriterGetSupportedAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Expects a GetSupportedAnalyticsModulesResponse; any other non-null type fails at the
        /// cast with an InvalidCastException before any element is written.
        /// </summary>
        public void Write14_Item(object o) {
            WriteStartDocument();
            // A null root still produces a well-formed document: an empty
            // GetSupportedAnalyticsModulesResponse element in the analytics namespace, with
            // nothing inside it.
            if ((o == null)) {
                WriteEmptyTag("GetSupportedAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            // Marks the next element as the document root before the response writer opens it.
            TopLevelElement();
            this.Write13_Item("GetSupportedAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModulesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response wrapper element. The response and its direct
        /// SupportedAnalyticsModules child use the ver20 analytics wsdl namespace, while everything
        /// deeper uses the ver10 schema namespace.
        /// </summary>
        private void Write13_Item(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModulesResponse o, bool isNullable, bool needType) {
            // With isNullable false, which every call here passes, a null object writes nothing at
            // all, so a missing child element is simply left out of the output.
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, a derived class instance is refused rather than written as its
            // base type, so adding subclasses of these types makes serialization throw.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedAnalyticsModulesResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            // This opens the element whose attributes and children the rest of the method fills
            // in. WriteEndElement(o) at the end closes it, so each writer leaves the output
            // balanced.
            this.WriteStartElement(n, ns, o, false, null);
            // The xsi:type attribute is only emitted when a caller asks for it by passing needType
            // true.
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // The single child is written with isNullable false, so a null
            // SupportedAnalyticsModules yields an empty response element.
            this.Write12_SupportedAnalyticsModules("SupportedAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl", o.@SupportedAnalyticsModules, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the module list. The order of output is fixed: wildcard attributes first, then
        /// every schema location string, then every module description, then the optional Extension
        /// element.
        /// </summary>
        private void Write12_SupportedAnalyticsModules(string n, string ns, Ion.Services.Web.OnVif.Common.SupportedAnalyticsModules o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SupportedAnalyticsModules)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SupportedAnalyticsModules", "http://www.onvif.org/ver10/schema");
            }
            // Attributes must be written right after the start tag and before any child element,
            // because the underlying XmlWriter cannot add attributes once element content has
            // begun. This is why every writer handles AnyAttr before its children.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), o);
                }
            }
            // Each string in the array becomes its own sibling element. For example, two locations
            // produce two AnalyticsModuleContentSchemaLocation elements in array order. A null
            // array writes none.
            string[] a1 = ((string[])(o.@AnalyticsModuleContentSchemaLocation));
            if ((a1 != null)) {
                int ia1 = 0;
                for (; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    this.WriteElementString("AnalyticsModuleContentSchemaLocation", "http://www.onvif.org/ver10/schema", a1[ia1]);
                }
            }
            // Each module description becomes a separate AnalyticsModuleDescription element. A
            // null entry inside the array is skipped silently, because Write10 returns without
            // output when isNullable is false.
            Ion.Services.Web.OnVif.Common.ConfigDescription[] a2 = ((Ion.Services.Web.OnVif.Common.ConfigDescription[])(o.@AnalyticsModuleDescription));
            if ((a2 != null)) {
                int ia2 = 0;
                for (; (ia2 < a2.Length); ia2 = (ia2 + 1)) {
                    this.Write10_ConfigDescription("AnalyticsModuleDescription", "http://www.onvif.org/ver10/schema", a2[ia2], false, false);
                }
            }
            // Extension is optional: when the property is null, no Extension element is written.
            this.Write11_Item("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SupportedAnalyticsModulesExtension)(o.@Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the extension element of the module list by copying each stored XmlElement into
        /// the output as literal XML, with no per-type handling.
        /// </summary>
        private void Write11_Item(string n, string ns, Ion.Services.Web.OnVif.Common.SupportedAnalyticsModulesExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SupportedAnalyticsModulesExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("SupportedAnalyticsModulesExtension", "http://www.onvif.org/ver10/schema");
            }
            // Wildcard elements are written in array order. WriteElementLiteral receives an empty
            // name and a null namespace, so the written element keeps the name of the stored node.
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one module description. The Name attribute comes first, then wildcard attributes,
        /// then the Parameters, Messages and Extension children in that order.
        /// </summary>
        private void Write10_ConfigDescription(string n, string ns, Ion.Services.Web.OnVif.Common.ConfigDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ConfigDescription)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ConfigDescription", "http://www.onvif.org/ver10/schema");
            }
            // Name is an XmlQualifiedName, and FromXmlQualifiedName converts it to its prefixed
            // text form for the attribute value. The attribute has an empty namespace, so it is
            // unqualified.
            this.WriteAttribute("Name", "", this.FromXmlQualifiedName(((System.Xml.XmlQualifiedName)(o.@Name))));
            System.Xml.XmlAttribute[] a1 = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a1 != null)) {
                int ia1 = 0;
                for (; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    System.Xml.XmlAttribute ai1 = ((System.Xml.XmlAttribute)(a1[ia1]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai1)), o);
                }
            }
            // Parameters reuses the shared ItemListDescription writer, the same one the message
            // writer uses for Source, Key and Data.
            this.Write5_ItemListDescription("Parameters", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListDescription)(o.@Parameters)), false, false);
            // A description can carry any number of Messages elements, one per array entry. When
            // the array is null, no Messages element appears.
            Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[] a3 = ((Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])(o.@Messages));
            if ((a3 != null)) {
                int ia3 = 0;
                for (; (ia3 < a3.Length); ia3 = (ia3 + 1)) {
                    this.Write8_ConfigDescriptionMessages("Messages", "http://www.onvif.org/ver10/schema", a3[ia3], false, false);
                }
            }
            // The description's extension goes through its own writer, which copies wildcard
            // elements the same way the module list extension writer does.
            this.Write9_ConfigDescriptionExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension)(o.@Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the extension element of a config description. The code matches Write11_Item and
        /// Write6 apart from the parameter type and the xsi:type name.
        /// </summary>
        private void Write9_ConfigDescriptionExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ConfigDescriptionExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one message description. The order is: optional IsProperty attribute, wildcard
        /// attributes, then the Source, Key, Data, Extension and ParentTopic children.
        /// </summary>
        private void Write8_ConfigDescriptionMessages(string n, string ns, Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // The Specified flag controls whether the attribute appears at all. When
            // IsPropertySpecified is false, IsProperty is omitted even if its value is true. When
            // it is set, XmlConvert renders the value as "true" or "false".
            if (o.@IsPropertySpecified) {
                this.WriteAttribute("IsProperty", "", System.Xml.XmlConvert.ToString(((bool)(o.@IsProperty))));
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), o);
                }
            }
            // The three item lists are written under different element names by the same writer,
            // and each one is left out when its property is null.
            this.Write5_ItemListDescription("Source", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListDescription)(o.@Source)), false, false);
            this.Write5_ItemListDescription("Key", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListDescription)(o.@Key)), false, false);
            this.Write5_ItemListDescription("Data", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListDescription)(o.@Data)), false, false);
            // Message extensions use a separate writer type from the ItemListDescription
            // extension, even though both copy wildcard elements.
            this.Write6_MessageDescriptionExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MessageDescriptionExtension)(o.@Extension)), false, false);
            // ParentTopic is written as a simple text element after Extension. When the string is
            // null, the base writer writes no element.
            this.WriteElementString("ParentTopic", "http://www.onvif.org/ver10/schema", ((string)(o.@ParentTopic)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a message description extension. Each XmlElement stored in Any is copied through
        /// verbatim in array order.
        /// </summary>
        private void Write6_MessageDescriptionExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MessageDescriptionExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MessageDescriptionExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MessageDescriptionExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an item list. Wildcard attributes come first, then every SimpleItemDescription,
        /// then every ElementItemDescription, then the optional Extension. Simple and element items
        /// are therefore grouped, not interleaved, whatever their order in the source object.
        /// </summary>
        private void Write5_ItemListDescription(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListDescription)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ItemListDescription", "http://www.onvif.org/ver10/schema");
            }
            // This step runs before the item elements because attributes cannot follow content on
            // the same element.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(ai)), o);
                }
            }
            // For example, an item list with two simple items and one element item writes two
            // SimpleItemDescription elements, followed by one ElementItemDescription element.
            Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[] a4 = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(o.@SimpleItemDescription));
            if ((a4 != null)) {
                int ia4 = 0;
                for (; (ia4 < a4.Length); ia4 = (ia4 + 1)) {
                    this.Write2_Item("SimpleItemDescription", "http://www.onvif.org/ver10/schema", a4[ia4], false, false);
                }
            }
            // Element item descriptions go through Write3_Item. Their Type attribute holds a
            // qualified name, not a plain string.
            Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[] a6 = ((Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(o.@ElementItemDescription));
            if ((a6 != null)) {
                int ia6 = 0;
                for (; (ia6 < a6.Length); ia6 = (ia6 + 1)) {
                    this.Write3_Item("ElementItemDescription", "http://www.onvif.org/ver10/schema", a6[ia6], false, false);
                }
            }
            // The list's own extension writer is called last, so any extension content follows all
            // item descriptions.
            this.Write4_ItemListDescriptionExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension)(o.@Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the extension of an item list by copying its Any elements literally, like the
        /// other extension writers in this class.
        /// </summary>
        private void Write4_ItemListDescriptionExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ItemListDescriptionExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one element item description as an empty element with only two attributes: Name
        /// as plain text and Type as a qualified name converted to prefixed form.
        /// </summary>
        private void Write3_Item(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // Both attributes are unqualified, because the empty namespace argument means they are
            // not placed in the schema namespace.
            this.WriteAttribute("Name", "", o.@Name);
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.@Type));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one simple item description. The output has the same shape as Write3_Item, an
        /// empty element with Name and Type attributes, but it takes a different source type.
        /// </summary>
        private void Write2_Item(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // Name is written as given, while Type goes through FromXmlQualifiedName so its
            // namespace is expressed as a prefix in the output.
            this.WriteAttribute("Name", "", o.@Name);
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.@Type));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// The base class requires this override. It registers no callbacks, so no extra type
        /// writers are added beyond the methods in this class.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

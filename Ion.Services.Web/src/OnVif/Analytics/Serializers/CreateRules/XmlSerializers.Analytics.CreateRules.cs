/*
 * Serializes a CreateRules request object into ONVIF analytics XML by walking its object graph
 * depth-first. The public entry Write8_CreateRules starts the document and hands the root to
 * Write7_CreateRules, which writes ConfigurationToken and one Rule element per Config. Each Config
 * goes through Write6_Config, which writes its Parameters item list through Write5_ItemList, and
 * that method fans out to the simple-item, element-item and extension writers. Every private
 * writer follows the same pattern: skip or null-tag a null value, reject subclasses unless a type
 * is requested, open the element, write attributes before child content, then close it.
 */
using System;
using System.Xml.Serialization;
using System.Xml;

namespace Ion.Services.Web.OnVif.Analytics.Serializers.CreateRules {
    public class XmlSerializationWriterCreateRules : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write8_CreateRules(object o) {
            WriteStartDocument();
            if (o == null) {
                // A null request still produces a document holding one empty CreateRules element,
                // rather than no output.
                WriteEmptyTag(@"CreateRules", @"http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            TopLevelElement();
            Write7_CreateRules(@"CreateRules", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::Ion.Services.Web.OnVif.Analytics.CreateRules)o), false, false);
        }
        
        /// <summary>
        /// Every caller in this class passes isNullable and needType as false, so a null child is
        /// silently omitted and a subclass instance throws.
        /// </summary>
        private void Write7_CreateRules(string n, string ns, global::Ion.Services.Web.OnVif.Analytics.CreateRules o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The exact type match means a derived CreateRules is rejected, because writing it
            // without an xsi:type would lose its extra members.
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Analytics.CreateRules)) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"", @"http://www.onvif.org/ver20/analytics/wsdl");
            // ConfigurationToken is written as a child element in the analytics wsdl namespace.
            // Rule and Parameters follow it, so a consumer that relies on element order sees the
            // token first.
            WriteElementString(@"ConfigurationToken", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::System.String)o.ConfigurationToken));
            global::Ion.Services.Web.OnVif.Common.Config[] a6 = ((global::Ion.Services.Web.OnVif.Common.Config[])o.Rule);
            if ((object)(a6) != null) {
                // A null or empty Rule array writes no Rule elements. For three configs, three
                // sibling Rule elements are written in array order.
                for (int ia6 = 0; ia6 < ((global::Ion.Services.Web.OnVif.Common.Config[])a6).Length; ia6++) {
                    Write6_Config(@"Rule", @"http://www.onvif.org/ver20/analytics/wsdl", ((global::Ion.Services.Web.OnVif.Common.Config)a6[ia6]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Rule elements are named in the ver20 analytics namespace, but the Config type and its
        /// Parameters child belong to the ver10 schema namespace.
        /// </summary>
        private void Write6_Config(string n, string ns, global::Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.Config)) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Config", @"http://www.onvif.org/ver10/schema");
            // Name and Type are unqualified attributes (empty namespace), so they must be written
            // after WriteStartElement and before any child element.
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            // Type is an XmlQualifiedName. It is turned into its prefixed string form so the
            // attribute value can reference a namespace in scope.
            WriteAttribute(@"Type", @"", FromXmlQualifiedName(((global::System.Xml.XmlQualifiedName)o.@Type)));
            Write5_ItemList(@"Parameters", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)o.Parameters), false, false);
            WriteEndElement(o);
        }
        
        private void Write5_ItemList(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ItemList)) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            // Arbitrary extra attributes go onto the ItemList element first, since XML attributes
            // cannot follow the SimpleItem and ElementItem children written below.
            System.Xml.XmlAttribute[] a2 = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if ((object)(a2) != null) {
                for (int ia2 = 0; ia2 < ((global::System.Xml.XmlAttribute[])a2).Length; ia2++) {
                    global::System.Xml.XmlAttribute ca2 = ((global::System.Xml.XmlAttribute)a2[ia2]);
                    WriteXmlAttribute(ca2, o);
                }
            }
            // SimpleItem elements are all written before any ElementItem, whatever order the
            // caller built them in, and Extension comes last.
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a37 = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])o.SimpleItem);
            if ((object)(a37) != null) {
                for (int ia37 = 0; ia37 < ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])a37).Length; ia37++) {
                    Write2_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)a37[ia37]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a74 = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])o.ElementItem);
            if ((object)(a74) != null) {
                for (int ia74 = 0; ia74 < ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])a74).Length; ia74++) {
                    Write3_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem)a74[ia74]), false, false);
                }
            }
            Write4_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Extension content is opaque: each stored XmlElement is copied into the output under its
        /// own name and namespace.
        /// </summary>
        private void Write4_ItemListExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ItemListExtension)) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a10 = ((global::System.Xml.XmlElement[])o.Any);
            if ((object)(a10) != null) {
                for (int ia10 = 0; ia10 < ((global::System.Xml.XmlElement[])a10).Length; ia10++) {
                    if ((object)(((global::System.Xml.XmlElement[])a10)[ia10]) != null && !((object)(((global::System.Xml.XmlElement[])a10)[ia10]) is global::System.Xml.XmlElement)) throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement[])a10)[ia10]);
                    // The empty name and null namespace tell the writer to use the XmlElement's
                    // own name and namespace rather than a fixed one.
                    WriteElementLiteral(((global::System.Xml.XmlElement[])a10)[ia10], @"", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write3_ItemListElementItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem)) throw CreateUnknownTypeException(o);
            }
            // An ElementItem carries a Name attribute and a single embedded XML element as its
            // value, unlike SimpleItem's string Value attribute.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            if (!(((global::System.Object)(((global::System.Xml.XmlElement)o.Any)) == null) || (((global::System.Xml.XmlElement)o.Any) is global::System.Xml.XmlElement))) throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)o.Any));
            // The embedded element is written literally as the only child of ElementItem.
            WriteElementLiteral(((global::System.Xml.XmlElement)o.Any), @"", null, false, true);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Both Name and Value are written as unqualified attributes, so a simple item becomes an
        /// empty element such as SimpleItem Name="Threshold" Value="5".
        /// </summary>
        private void Write2_ItemListSimpleItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)) throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            WriteAttribute(@"Value", @"", ((global::System.String)o.@Value));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered because every type in this graph has a fixed writer method
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

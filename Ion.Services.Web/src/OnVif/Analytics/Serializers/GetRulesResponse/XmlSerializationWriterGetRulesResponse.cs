/*
 * Turns a GetRulesResponse object into XML in the ONVIF analytics namespace by walking its object
 * graph. The public entry opens the document, then each private WriteN method writes one element
 * and calls the next one for its children: the response, each Rule's Config, its Parameters
 * ItemList, and that list's simple items, element items and Extension. Every writer follows the
 * same pattern. A null object is skipped, or written as a nil tag when nullable. A subclass is
 * rejected unless an xsi:type is being written. Attributes go out before child elements, because
 * an XML writer can only add attributes to the element it has just opened. The response and its
 * Rule elements use the ver20 analytics namespace, while everything inside a Config uses the ver10
 * schema namespace.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRulesResponse
{
    using System.Xml;
    
    
    public class XmlSerializationWriterGetRulesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Public entry. A null argument still yields a document holding an empty GetRulesResponse
        /// element rather than nothing. A non-null object must be a GetRulesResponse, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public void Write8_GetRulesResponse(object o)
        {
        	WriteStartDocument();
			if (o == null)
			{
				WriteEmptyTag(@"GetRulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
				return;
			}
			TopLevelElement();
            // With isNullable and needType both false, the root is never written as nil and must
            // be exactly GetRulesResponse, not a subclass.
            Write7_GetRulesResponse(@"GetRulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetRulesResponse)o), false, false);
        }
        
        /// <summary>
        /// Writes the response element and one Rule element per array entry, in array order. A null
        /// Rule array gives an element with no children, and a null entry inside the array writes
        /// nothing because Write6 gets isNullable false.
        /// </summary>
        private void Write7_GetRulesResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetRulesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false there is no xsi:type to describe a derived type, so a subclass
            // instance throws instead of being written as the base type.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetRulesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/analytics/wsdl");
            {
                Ion.Services.Web.OnVif.Common.Config[] a = (Ion.Services.Web.OnVif.Common.Config[])((Ion.Services.Web.OnVif.Common.Config[])o.Rule);
                if (a != null)
                {
                    for (int ia = 0; ia < ((Ion.Services.Web.OnVif.Common.Config[])a).Length; ia++)
                    {
                        Write6_Config(@"Rule", @"http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Common.Config)a[ia]), false, false);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one Config as an element with Name and Type attributes and a single Parameters
        /// child. A null Parameters writes no child.
        /// </summary>
        private void Write6_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Config)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Config", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((Ion.Services.Web.OnVif.Common.Config)o).@Name);
            // Type is a qualified name turned into prefixed text; this may need to declare a
            // namespace prefix on this element, which is only possible before the Parameters child
            // is started.
            WriteAttribute(@"Type", @"", FromXmlQualifiedName(((Ion.Services.Web.OnVif.Common.Config)o).@Type));
            Write5_ItemList(@"Parameters", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemList)((Ion.Services.Web.OnVif.Common.Config)o).@Parameters), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemList in a fixed order: extra attributes from AnyAttr first, then all
        /// SimpleItem elements, then all ElementItem elements, then the optional Extension. The
        /// output therefore groups items by kind. For example, the items simple A, element B,
        /// simple C come out as A, C, B.
        /// </summary>
        private void Write5_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemList)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((System.Xml.XmlAttribute[])o.@AnyAttr);
                if (a != null)
                {
                    for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
                    {
                        System.Xml.XmlAttribute ai = (System.Xml.XmlAttribute)((System.Xml.XmlAttribute[])a)[ia];
                        // Each stored XmlAttribute is copied onto the open ItemList element, so
                        // this loop has to finish before any child element is written.
                        WriteXmlAttribute(ai, o);
                    }
                }
            }
            {
                Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a = (Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])o.@SimpleItem);
                if (a != null)
                {
                    for (int ia = 0; ia < ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])a).Length; ia++)
                    {
                        Write2_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)a[ia]), false, false);
                    }
                }
            }
            {
                Ion.Services.Web.OnVif.Common.ItemListElementItem[] a = (Ion.Services.Web.OnVif.Common.ItemListElementItem[])((Ion.Services.Web.OnVif.Common.ItemListElementItem[])o.@ElementItem);
                if (a != null)
                {
                    for (int ia = 0; ia < ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])a).Length; ia++)
                    {
                        Write3_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)a[ia]), false, false);
                    }
                }
            }
            // Extension is optional: a null value writes no Extension element, since isNullable is
            // false.
            Write4_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Extension element and copies each raw XmlElement from Any into it, in array
        /// order.
        /// </summary>
        private void Write4_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.@Any);
                if (a != null)
                {
                    for (int ia = 0; ia < ((System.Xml.XmlElement[])a).Length; ia++)
                    {
                        if ((System.Xml.XmlElement)((System.Xml.XmlElement[])a)[ia] != null || true)
                        {
                            WriteElementLiteral(((System.Xml.XmlElement[])a)[ia], @"", null, false, true);
                        }
                        else
                        {
                            throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a)[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ElementItem as a Name attribute plus a single arbitrary XML element taken from
        /// Any and copied as its content.
        /// </summary>
        private void Write3_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)o).@Name);
            if ((System.Xml.XmlElement)((Ion.Services.Web.OnVif.Common.ItemListElementItem)o).@Any != null || true)
            {
                WriteElementLiteral(((System.Xml.XmlElement)((Ion.Services.Web.OnVif.Common.ItemListElementItem)o).@Any), @"", null, false, true);
            }
            else
            {
                throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)((Ion.Services.Web.OnVif.Common.ItemListElementItem)o).@Any));
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// A SimpleItem carries only its Name and Value attributes, so the element has no child
        /// content.
        /// </summary>
        private void Write2_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)o).@Name);
            WriteAttribute(@"Value", @"", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)o).@Value);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered; every type in this graph is handled by the explicit WriteN
        /// methods.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

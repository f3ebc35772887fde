/*
 * Turns a GetMetadataConfigurationsResponse object graph into XML for the ONVIF media service,
 * with one private method per type in the graph. Write84_Item is the entry point: it starts the
 * document and hands the root to Write83_Item, which walks the Configurations array. Each method
 * writes its own start tag, then attributes, then child elements in a fixed order, then the end
 * tag, and calls the matching method for each nested object. Every method follows one pattern: a
 * null object writes nothing unless isNullable is set, and with needType false only the exact
 * declared type is accepted. FilterType is the one exception, since it also passes an EventFilter
 * on to its own method.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Permissions;

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetMetadataConfigurationsResponse {
    /// <summary>
    /// The class keeps no state of its own; all output goes through the XmlWriter and namespace
    /// handling held by its XmlSerializationWriter base.
    /// </summary>
    public class XmlSerializationWriterGetMetadataConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Public entry point; o must be castable to GetMetadataConfigurationsResponse or the cast
        /// throws. A null o produces a document holding only an empty
        /// GetMetadataConfigurationsResponse element in the ver20 media namespace.
        /// </summary>
        public void Write84_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetMetadataConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Prepares the base writer for a new top-level element. Passing o to WriteStartElement
            // and WriteEndElement lets the base writer track which objects are currently open.
            TopLevelElement();
            Write83_Item(@"GetMetadataConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse)o), false, false);
        }

        /// <summary>
        /// With needType false, a subclass of the response type is rejected through
        /// CreateUnknownTypeException instead of being written with an xsi:type.
        /// </summary>
        private void Write83_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetMetadataConfigurationsResponse)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            // Only reached when needType is true, and no call in this class passes true for this
            // type.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            global::Ion.Services.Web.OnVif.Common.MetadataConfiguration[] a_0 = (global::Ion.Services.Web.OnVif.Common.MetadataConfiguration[])o.Configurations;
            // A null array writes no children. Items become repeated Configurations elements with
            // no wrapper element, and null items are dropped because Write82 returns early when
            // isNullable is false: {c1, null, c2} yields two Configurations elements.
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    Write82_MetadataConfiguration(@"Configurations", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.MetadataConfiguration)a_0[ia_0]), false, false);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one metadata configuration: the token and CompressionType attributes plus any
        /// extra attributes, then the child elements in the order of the calls below.
        /// </summary>
        private void Write82_MetadataConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MetadataConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfiguration)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataConfiguration", @"http://www.onvif.org/ver10/schema");
            // All attributes, including the AnyAttr extras, must be written before the first child
            // element, because the underlying writer cannot add attributes once element content
            // has begun.
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            WriteAttribute(@"CompressionType", @"", ((global::System.String)o.@CompressionType));
            global::System.Xml.XmlAttribute[] a_2 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_2 != null) {
                for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                    global::System.Xml.XmlAttribute a_2_0 = a_2[ia_2];
                    WriteXmlAttribute(a_2_0, o);
                }
            }
            // A null Name is left out by the base writer rather than written as an empty element.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // UseCount is always written, with no flag to suppress it, so a value of 3 gives
            // <UseCount>3</UseCount>. Raw output works here because XmlConvert text for an int
            // needs no escaping.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@UseCount)));
            // Children come out in call order, so moving any of these calls changes the element
            // order in the output. A null PTZStatus, Events, Multicast or
            // AnalyticsEngineConfiguration is omitted because isNullable is false.
            Write76_PTZFilter(@"PTZStatus", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZFilter)o.@PTZStatus), false, false);
            Write80_EventSubscription(@"Events", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EventSubscription)o.@Events), false, false);
            // Analytics appears only when AnalyticsSpecified is set. When it is set, a false value
            // is still written as <Analytics>false</Analytics>.
            if (o.@AnalyticsSpecified) {
                WriteElementStringRaw(@"Analytics", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Analytics)));
            }
            Write4_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o.@Multicast), false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SessionTimeout));
            // Extra elements are written as they stand, under their own names and namespaces,
            // between SessionTimeout and AnalyticsEngineConfiguration. Null entries are handed to
            // WriteElementLiteral as well.
            global::System.Xml.XmlElement[] a_9 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_9 != null) {
                for (int ia_9 = 0; ia_9 < a_9.Length; ia_9++) {
                    if (a_9[ia_9] != null || a_9[ia_9] == null) {
                        WriteElementLiteral(a_9[ia_9], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_9[ia_9]);
                }
            }
            Write26_AnalyticsEngineConfiguration(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)o.@AnalyticsEngineConfiguration), false, false);
            Write81_MetadataConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The extension holds only open-content elements, which are copied in array order.
        /// </summary>
        private void Write81_MetadataConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a_0 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    if (a_0[ia_0] != null || a_0[ia_0] == null) {
                        WriteElementLiteral(a_0[ia_0], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_0[ia_0]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes extra attributes first, then one AnalyticsModule element per Config in array
        /// order, then the Extension. A null AnalyticsModule array writes no modules.
        /// </summary>
        private void Write26_AnalyticsEngineConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a_0 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    global::System.Xml.XmlAttribute a_0_0 = a_0[ia_0];
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Config[] a_1 = (global::Ion.Services.Web.OnVif.Common.Config[])o.@AnalyticsModule;
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
                    Write9_Config(@"AnalyticsModule", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Config)a_1[ia_1]), false, false);
                }
            }
            Write25_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Same open-content copy as the other extension writers, for the analytics engine
        /// extension.
        /// </summary>
        private void Write25_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AnalyticsEngineConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a_0 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    if (a_0[ia_0] != null || a_0[ia_0] == null) {
                        WriteElementLiteral(a_0[ia_0], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_0[ia_0]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a module with Name and Type attributes and a Parameters child.
        /// FromXmlQualifiedName turns the Type qualified name into prefixed attribute text, using
        /// the namespace prefixes the writer has in scope.
        /// </summary>
        private void Write9_Config(string n, string ns, global::Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Config)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Config", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            WriteAttribute(@"Type", @"", FromXmlQualifiedName(o.@Type));
            Write8_ItemList(@"Parameters", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)o.@Parameters), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Order matters here: extra attributes, then every SimpleItem, then every ElementItem,
        /// then the Extension. All simple items therefore come before all element items, whatever
        /// their order in the source object.
        /// </summary>
        private void Write8_ItemList(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemList)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a_0 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    global::System.Xml.XmlAttribute a_0_0 = a_0[ia_0];
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_1 = (global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])o.@SimpleItem;
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
                    Write5_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)a_1[ia_1]), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_2 = (global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])o.@ElementItem;
            if (a_2 != null) {
                for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                    Write6_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem)a_2[ia_2]), false, false);
                }
            }
            Write7_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Copies the ItemList extension's open-content elements in array order.
        /// </summary>
        private void Write7_ItemListExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListExtension)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a_0 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    if (a_0[ia_0] != null || a_0[ia_0] == null) {
                        WriteElementLiteral(a_0[ia_0], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_0[ia_0]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Name attribute, then a single arbitrary XmlElement taken from Any as the only
        /// child.
        /// </summary>
        private void Write6_ItemListElementItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            if (o.@Any != null || o.@Any == null) {
                WriteElementLiteral(o.@Any, @"", null, false, true);
            }
            else
                throw CreateInvalidAnyTypeException(o.@Any);
            WriteEndElement(o);
        }

        /// <summary>
        /// A simple item is an element with no content, carrying only Name and Value attributes; a
        /// null Value leaves that attribute out.
        /// </summary>
        private void Write5_ItemListSimpleItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((global::System.String)o.@Name));
            WriteAttribute(@"Value", @"", ((global::System.String)o.@Value));
            WriteEndElement(o);
        }

        /// <summary>
        /// After the extra attributes and the Address, Port, TTL and AutoStart are always written.
        /// For example, port 5000, TTL 1 and AutoStart false give
        /// &lt;Port&gt;5000&lt;/Port&gt;&lt;TTL&gt;1&lt;/TTL&gt;&lt;AutoStart&gt;false&lt;/AutoStart&gt;.
        /// </summary>
        private void Write4_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a_0 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    global::System.Xml.XmlAttribute a_0_0 = a_0[ia_0];
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            Write3_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o.@Address), false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@Port)));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@TTL)));
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@AutoStart)));
            global::System.Xml.XmlElement[] a_4 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_4 != null) {
                for (int ia_4 = 0; ia_4 < a_4.Length; ia_4++) {
                    if (a_4[ia_4] != null || a_4[ia_4] == null) {
                        WriteElementLiteral(a_4[ia_4], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_4[ia_4]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Type is always written and is converted by Write2_IPType. An undefined IPType value
        /// therefore throws partway through the element and stops the whole serialization.
        /// </summary>
        private void Write3_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write2_IPType(((global::Ion.Services.Web.OnVif.Common.IPType)o.@Type)));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@IPv4Address));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@IPv6Address));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps the two known IPType members to their schema text, IPv4 or IPv6.
        /// </summary>
        private string Write2_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                // Any other numeric value is reported by number; for example, (IPType)5 gives an
                // invalid-enum exception quoting "5" and the enum's full name.
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }

        /// <summary>
        /// Writes extra attributes, the Filter, the SubscriptionPolicy and then open-content
        /// elements, in that order.
        /// </summary>
        private void Write80_EventSubscription(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventSubscription o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EventSubscription)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EventSubscription", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a_0 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    global::System.Xml.XmlAttribute a_0_0 = a_0[ia_0];
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            // The declared type is FilterType, but Write78 also accepts an EventFilter stored
            // here.
            Write78_FilterType(@"Filter", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FilterType)o.@Filter), false, false);
            Write79_Item(@"SubscriptionPolicy", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)o.@SubscriptionPolicy), false, false);
            global::System.Xml.XmlElement[] a_3 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_3 != null) {
                for (int ia_3 = 0; ia_3 < a_3.Length; ia_3++) {
                    if (a_3[ia_3] != null || a_3[ia_3] == null) {
                        WriteElementLiteral(a_3[ia_3], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_3[ia_3]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// The subscription policy has no fields of its own beyond open-content elements.
        /// </summary>
        private void Write79_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a_0 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    if (a_0[ia_0] != null || a_0[ia_0] == null) {
                        WriteElementLiteral(a_0[ia_0], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_0[ia_0]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// This is the only writer that takes a subtype. It reads the runtime type once and
        /// dispatches on it before writing anything.
        /// </summary>
        private void Write78_FilterType(string n, string ns, global::Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            System.Type t = o.GetType();
            // When the object is an EventFilter, Write77 is called with needType true. The element
            // keeps the caller's name, such as Filter, but gains an xsi:type so a reader can tell
            // the subtype. Any other subclass throws.
            if (!needType) { if (t != typeof(global::Ion.Services.Web.OnVif.Common.FilterType)) { if (t == typeof(global::Ion.Services.Web.OnVif.Common.EventFilter)) { Write77_EventFilter(n, ns, (global::Ion.Services.Web.OnVif.Common.EventFilter)o, isNullable, true); return; }  throw CreateUnknownTypeException(o); } }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FilterType", @"http://docs.oasis-open.org/wsn/b-2");
            global::System.Xml.XmlElement[] a_0 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    if (a_0[ia_0] != null || a_0[ia_0] == null) {
                        WriteElementLiteral(a_0[ia_0], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_0[ia_0]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Reached from Write78 with needType true, so the xsi:type EventFilter in the ver10 schema
        /// namespace is written. Attributes are written first, then the open-content elements.
        /// </summary>
        private void Write77_EventFilter(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EventFilter)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EventFilter", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a_0 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    global::System.Xml.XmlAttribute a_0_0 = a_0[ia_0];
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            global::System.Xml.XmlElement[] a_1 = (global::System.Xml.XmlElement[])o.@Any;
            if (a_1 != null) {
                for (int ia_1 = 0; ia_1 < a_1.Length; ia_1++) {
                    if (a_1[ia_1] != null || a_1[ia_1] == null) {
                        WriteElementLiteral(a_1[ia_1], @"", null, false, true);
                    }
                    else
                        throw CreateInvalidAnyTypeException(a_1[ia_1]);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Status and Position are both always written as XmlConvert booleans, for example
        /// &lt;Status&gt;true&lt;/Status&gt;&lt;Position&gt;false&lt;/Position&gt;.
        /// </summary>
        private void Write76_PTZFilter(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZFilter o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) { if (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZFilter)) throw CreateUnknownTypeException(o); }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZFilter", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a_0 = (global::System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a_0 != null) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    global::System.Xml.XmlAttribute a_0_0 = a_0[ia_0];
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            WriteElementStringRaw(@"Status", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Status)));
            WriteElementStringRaw(@"Position", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@Position)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Nothing is registered here; every nested type is written by a direct call to its own
        /// method.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Turns a GetMetadataConfigurationResponse object graph into XML, depth first. Write75_Item starts
 * the document and passes the root to Write74_Item, which writes the wrapper element and hands its
 * Configuration to Write73_MetadataConfiguration; from there each nested type has its own private
 * writer. Every writer follows one pattern: skip a null object unless isNullable, reject a subtype
 * unless needType, open the element, write attributes before any child, write children in a fixed
 * order, then close with the same object. Only Write69_FilterType accepts a subtype, sending an
 * EventFilter on to Write68_EventFilter.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using Ion.Services.Web.OnVif.Media;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationResponse
{
    public class XmlSerializationWriterGetMetadataConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point for the whole response. The root is cast to
        /// GetMetadataConfigurationResponse, so passing an object of an unrelated type throws
        /// InvalidCastException before anything beyond the document start is written.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            // A null root still yields output: a document holding only an empty
            // GetMetadataConfigurationResponse element in the media wsdl namespace.
            if ((o == null)) {
                WriteEmptyTag(@"GetMetadataConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // TopLevelElement starts the base writer's tracking of objects in use, which each
            // WriteStartElement(…, o, …) adds to and each WriteEndElement(o) removes from, so it
            // has to run before the first element is opened.
            TopLevelElement();
            Write74_Item(@"GetMetadataConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse)(o)), false, false);
        }

        /// <summary>
        /// Writes the response wrapper element, whose single child is Configuration. Its only
        /// caller passes false for both flags, so a null response writes nothing here and no
        /// xsi:type is added.
        /// </summary>
        private void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false only the exact declared type is accepted; an instance of a
            // subclass throws from CreateUnknownTypeException instead of being written with
            // partial content.
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationResponse)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Configuration itself sits in the media wsdl namespace like its parent, while its own
            // children switch to the schema namespace. A null Configuration is simply omitted
            // because isNullable is false.
            Write73_MetadataConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.MetadataConfiguration)(o.Configuration)), false, false);
            // Passing o again closes the element and releases the object from the in-use tracking
            // begun when it was opened.
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one MetadataConfiguration. Children follow the fixed sequence Name, UseCount,
        /// PTZStatus, Events, Analytics, Multicast, SessionTimeout, extra elements,
        /// AnalyticsEngineConfiguration, Extension; moving a call moves that child in the XML.
        /// </summary>
        private void Write73_MetadataConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataConfiguration", @"http://www.onvif.org/ver10/schema");
            // token and the AnyAttr attributes have to be emitted before the first child element,
            // because an XmlWriter cannot add attributes to an element once content has been
            // written. A null token writes no attribute.
            WriteAttribute(@"token", @"", ((string)(o.token)));
            {
                // AnyAttr holds extra attributes as XmlAttribute nodes; a null array adds none,
                // and each entry is copied onto the current element in array order.
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = ((global::System.Xml.XmlAttribute)(a[ia]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute)), ((object)(o)));
                    }
                }
            }
            // Name is a string, so a null value produces no Name element at all rather than an
            // empty one.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is an int and is written every time; XmlConvert formats it with invariant
            // digits, so 3 becomes <UseCount>3</UseCount>.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            // PTZStatus, Events, Multicast, AnalyticsEngineConfiguration and Extension are nested
            // objects, each left out entirely when null since isNullable is false.
            Write67_PTZFilter(@"PTZStatus", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZFilter)(o.PTZStatus)), false, false);
            Write71_EventSubscription(@"Events", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EventSubscription)(o.Events)), false, false);
            // Analytics is a bool and cannot be null, so AnalyticsSpecified alone decides whether
            // the element appears; when it does, the value prints as true or false.
            if (((bool)(o.AnalyticsSpecified))) {
                WriteElementStringRaw(@"Analytics", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Analytics))));
            }
            Write5_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MulticastConfiguration)(o.Multicast)), false, false);
            // SessionTimeout is held as a string and written as given, with no duration parsing;
            // null omits the element.
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", ((string)(o.SessionTimeout)));
            {
                // Any holds extra elements written verbatim between SessionTimeout and
                // AnalyticsEngineConfiguration. Non-null elements and null entries both pass the
                // check; a null entry reaches WriteElementLiteral with isNullable false and writes
                // nothing.
                global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlElement xmlElement = ((global::System.Xml.XmlElement)(a[ia]));
                        if (((xmlElement != null) 
                                    || (a[ia] == null))) {
                            // The empty name means the node is not matched against an expected
                            // element name, and the final true writes it as it stands, keeping its
                            // own name and namespace.
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a[ia])));
                        }
                    }
                }
            }
            Write28_AnalyticsEngineConfiguration(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)(o.AnalyticsEngineConfiguration)), false, false);
            Write72_MetadataConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the Extension of a MetadataConfiguration. It has no attributes or fields of its
        /// own, only extra elements, so a null or empty Any still gives an empty Extension element
        /// as long as the object itself is non-null.
        /// </summary>
        private void Write72_MetadataConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MetadataConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a1 != null)) {
                    for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                        global::System.Xml.XmlElement xmlElement1 = ((global::System.Xml.XmlElement)(a1[ia1]));
                        if (((xmlElement1 != null) 
                                    || (a1[ia1] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a1[ia1])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a1[ia1])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the analytics engine block: extra attributes, then one AnalyticsModule element
        /// per Config in array order, then Extension.
        /// </summary>
        private void Write28_AnalyticsEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = ((global::System.Xml.XmlAttribute)(a[ia]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute)), ((object)(o)));
                    }
                }
            }
            {
                // A null AnalyticsModule array writes no modules; a null entry inside it is
                // skipped by Write11_Config because isNullable is false, so two modules with a
                // null between them give two AnalyticsModule elements.
                Ion.Services.Web.OnVif.Common.Config[] a = ((Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        Write11_Config(@"AnalyticsModule", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Config)(a[ia])), false, false);
                    }
                }
            }
            // The extension type is handled by Write27_Item, which writes only extra elements.
            Write27_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an AnalyticsEngineConfigurationExtension, whose content is only the extra
        /// elements in Any, copied verbatim in array order.
        /// </summary>
        private void Write27_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AnalyticsEngineConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlElement xmlElement = ((global::System.Xml.XmlElement)(a[ia]));
                        if (((xmlElement != null) 
                                    || (a[ia] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one Config: Name and Type as attributes, then Parameters as the only child
        /// element.
        /// </summary>
        private void Write11_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Config)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Config", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((string)(o.Name)));
            // FromXmlQualifiedName turns the qualified name into attribute text; a name with an
            // empty namespace is written bare, e.g. Motion stays Motion, while a namespace not yet
            // in scope gets a prefix declared on this element. That declaration is itself an
            // attribute, which is another reason this call comes before Parameters.
            WriteAttribute(@"Type", @"", FromXmlQualifiedName(((System.Xml.XmlQualifiedName)(o.Type))));
            Write10_ItemList(@"Parameters", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemList)(o.Parameters)), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a parameter list: extra attributes, then every SimpleItem, then every
        /// ElementItem, then Extension.
        /// </summary>
        private void Write10_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemList)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = ((global::System.Xml.XmlAttribute)(a[ia]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute)), ((object)(o)));
                    }
                }
            }
            {
                // The two item kinds are written as separate groups, never interleaved; simple
                // items A and B plus element item C always come out as A, B, C.
                Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        Write7_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(a[ia])), false, false);
                    }
                }
            }
            {
                Ion.Services.Web.OnVif.Common.ItemListElementItem[] a = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        Write8_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)(a[ia])), false, false);
                    }
                }
            }
            // Extension is optional and omitted when null, leaving the items as the last children.
            Write9_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an ItemListExtension, made up only of the extra elements in Any, copied verbatim.
        /// </summary>
        private void Write9_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListExtension)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlElement xmlElement = ((global::System.Xml.XmlElement)(a[ia]));
                        if (((xmlElement != null) 
                                    || (a[ia] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one ElementItem: a Name attribute and at most one child, the XmlElement held in
        /// Any, written as it stands.
        /// </summary>
        private void Write8_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((string)(o.Name)));
            // Both sides of the condition cover every value of Any, so this branch runs each time;
            // a null Any goes through with isNullable false and leaves the item with only its Name
            // attribute.
            if (((o.Any != null) 
                        || (o.Any == null))) {
                WriteElementLiteral(((global::System.Xml.XmlNode)(o.Any)), @"", null, false, true);
            }
            else {
                throw CreateInvalidAnyTypeException(((object)(o.Any)));
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one SimpleItem as an element with no content, carrying Name and Value as
        /// attributes; a null Name or Value drops only that attribute.
        /// </summary>
        private void Write7_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"Name", @"", ((string)(o.Name)));
            WriteAttribute(@"Value", @"", ((string)(o.Value)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes multicast settings: extra attributes, Address, then Port, TTL and AutoStart, then
        /// extra elements.
        /// </summary>
        private void Write5_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = ((global::System.Xml.XmlAttribute)(a[ia]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute)), ((object)(o)));
                    }
                }
            }
            // Address is a nested object and is left out when null, making Port the first child.
            Write4_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPAddress)(o.Address)), false, false);
            // Port, TTL and AutoStart are value types and are written every time, whatever their
            // values.
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            // TTL is formatted as a 64-bit integer, so a value of 255 prints as 255 with invariant
            // digits.
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int64)(o.TTL))));
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            {
                global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlElement xmlElement = ((global::System.Xml.XmlElement)(a[ia]));
                        if (((xmlElement != null) 
                                    || (a[ia] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an IP address as up to three children in the order Type, IPv4Address,
        /// IPv6Address. Type is always present, while either address string is omitted when null;
        /// an IPv4 setting with only IPv4Address filled gives two children.
        /// </summary>
        private void Write4_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IPAddress)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            // Write3_IPType runs before this element is written and throws for an enum value
            // outside IPv4 and IPv6, which leaves the already opened Address element unfinished.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write3_IPType(((Ion.Services.Web.OnVif.Common.IPType)(o.Type))));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps IPType to its schema text, IPv4 or IPv6.
        /// </summary>
        private string Write3_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                // A value reached by casting an out-of-range number, such as (IPType)7, throws an
                // exception whose message carries 7 and the enum's type name.
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }

        /// <summary>
        /// Writes an event subscription: extra attributes, Filter, SubscriptionPolicy, then extra
        /// elements.
        /// </summary>
        private void Write71_EventSubscription(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventSubscription)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EventSubscription", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a1 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a1 != null)) {
                    for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                        global::System.Xml.XmlAttribute xmlAttribute1 = ((global::System.Xml.XmlAttribute)(a1[ia1]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute1)), ((object)(o)));
                    }
                }
            }
            // Filter goes through Write69_FilterType, which can route an EventFilter instance to
            // its own writer.
            Write69_FilterType(@"Filter", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FilterType)(o.Filter)), false, false);
            // SubscriptionPolicy is handled by Write70_Item and is left out when null.
            Write70_Item(@"SubscriptionPolicy", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)(o.SubscriptionPolicy)), false, false);
            {
                global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a1 != null)) {
                    for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                        global::System.Xml.XmlElement xmlElement1 = ((global::System.Xml.XmlElement)(a1[ia1]));
                        if (((xmlElement1 != null) 
                                    || (a1[ia1] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a1[ia1])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a1[ia1])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a SubscriptionPolicy whose content is only extra elements, copied verbatim in
        /// array order.
        /// </summary>
        private void Write70_Item(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlElement xmlElement = ((global::System.Xml.XmlElement)(a[ia]));
                        if (((xmlElement != null) 
                                    || (a[ia] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Filter, and is the one writer in this class that accepts a subtype. With needType
        /// false, an exact FilterType is written here, an EventFilter is handed to
        /// Write68_EventFilter with needType true, and any other subtype throws.
        /// </summary>
        private void Write69_FilterType(string n, string ns, Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                // An exact FilterType needs no redirection and falls through to the generic
                // writing below.
                if ((t == typeof(Ion.Services.Web.OnVif.Common.FilterType))) {
                }
                else {
                    if ((t == typeof(Ion.Services.Web.OnVif.Common.EventFilter))) {
                        // needType true makes the EventFilter writer add an xsi:type naming
                        // EventFilter, so the element keeps the name Filter but records its real
                        // type. Returning here is needed; otherwise the FilterType content would
                        // be written again after the EventFilter element.
                        Write68_EventFilter(n, ns, ((Ion.Services.Web.OnVif.Common.EventFilter)(o)), isNullable, true);
                        return;
                    }
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            // The xsi:type for a plain FilterType uses a different namespace from the schema
            // namespace used by the other types in this class.
            if (needType) WriteXsiType(@"FilterType", @"http://docs.oasis-open.org/wsn/b-2");
            {
                // A FilterType carries only extra elements, written verbatim.
                global::System.Xml.XmlElement[] a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlElement xmlElement = ((global::System.Xml.XmlElement)(a[ia]));
                        if (((xmlElement != null) 
                                    || (a[ia] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a[ia])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a[ia])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes an EventFilter: extra attributes, then extra elements. When reached from
        /// Write69_FilterType, needType is true, so the exact-type check is skipped and the
        /// xsi:type attribute is written first, still ahead of AnyAttr and any content.
        /// </summary>
        private void Write68_EventFilter(string n, string ns, Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventFilter)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EventFilter", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a1 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a1 != null)) {
                    for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                        global::System.Xml.XmlAttribute xmlAttribute1 = ((global::System.Xml.XmlAttribute)(a1[ia1]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute1)), ((object)(o)));
                    }
                }
            }
            {
                global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a1 != null)) {
                    for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                        global::System.Xml.XmlElement xmlElement1 = ((global::System.Xml.XmlElement)(a1[ia1]));
                        if (((xmlElement1 != null) 
                                    || (a1[ia1] == null))) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a1[ia1])), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a1[ia1])));
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes PTZStatus with two bool children that are written every time; Status true and
        /// Position false give
        /// &lt;Status&gt;true&lt;/Status&gt;&lt;Position&gt;false&lt;/Position&gt;.
        /// </summary>
        private void Write67_PTZFilter(string n, string ns, Ion.Services.Web.OnVif.Common.PTZFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZFilter)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZFilter", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int ia = 0; (ia < a.Length); ia++) {
                        global::System.Xml.XmlAttribute xmlAttribute = ((global::System.Xml.XmlAttribute)(a[ia]));
                        WriteXmlAttribute(((global::System.Xml.XmlNode)(xmlAttribute)), ((object)(o)));
                    }
                }
            }
            // Status comes before Position, and the order of these two calls sets their order in
            // the XML.
            WriteElementStringRaw(@"Status", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Status))));
            WriteElementStringRaw(@"Position", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Position))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Overrides a required member of the base writer; this writer registers no callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

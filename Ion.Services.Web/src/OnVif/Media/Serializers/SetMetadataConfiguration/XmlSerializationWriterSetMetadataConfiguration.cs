/*
 * Writes a SetMetadataConfiguration request object as XML by walking its object graph. The public
 * entry method starts the document and passes the root to a chain of private writers, one per
 * nested type. Each writer opens its element, writes its attributes, writes its child elements in
 * a fixed order and closes the element. Every private writer follows one pattern: a null object
 * writes nothing unless isNullable asks for a nil tag. When needType is false, the runtime type
 * must match exactly or an exception is thrown. Extension points are carried through as
 * XmlAttribute and XmlElement arrays and copied into the output, and all output goes through the
 * writer state held by the XmlSerializationWriter base class.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetMetadataConfiguration {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    
    
    public class XmlSerializationWriterSetMetadataConfiguration : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Takes object and casts it to the request type, so an argument of any other type fails
        /// with InvalidCastException after the document start has been written.
        /// </summary>
        public void Write75_SetMetadataConfiguration(object o) {
            WriteStartDocument();
            // A null root still produces a document: an empty SetMetadataConfiguration element is
            // written, rather than nothing or a nil marker.
            if ((o == null)) {
                WriteEmptyTag("SetMetadataConfiguration", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Flags the next element as the top-level one, which the base writer uses when it
            // opens that element.
            TopLevelElement();
            // isNullable and needType are both false here, so the root gets neither xsi:nil nor
            // xsi:type, and its runtime type must be exactly SetMetadataConfiguration.
            this.Write74_SetMetadataConfiguration("SetMetadataConfiguration", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.SetMetadataConfiguration)(o)), false, false);
        }
        
        private void Write74_SetMetadataConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Media.SetMetadataConfiguration o, bool isNullable, bool needType) {
            // Null handling shared by every private writer here: with isNullable true a nil
            // element is written, otherwise nothing. Every call in this class passes false,
            // directly or passed through, so null members simply disappear from the output.
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // needType false means the declared type is expected, so an instance of a derived
            // class is rejected through CreateUnknownTypeException rather than written as its base
            // type; Write69 is the one writer that admits a subtype.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Media.SetMetadataConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            // Configuration is written with exact-type checking, so a null Configuration leaves no
            // Configuration element and ForcePersistence becomes the only child.
            this.Write73_MetadataConfiguration("Configuration", "http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.MetadataConfiguration)(o.Configuration)), false, false);
            // XmlConvert renders the bool as lowercase true or false whatever the current culture,
            // and ForcePersistence is always written, even when false.
            WriteElementStringRaw("ForcePersistence", "http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((bool)(o.ForcePersistence))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Attributes come first and child elements follow in sequence order. Moving any attribute
        /// write after the first child element would fail, because the underlying XmlWriter accepts
        /// attributes only while the start tag is still open.
        /// </summary>
        private void Write73_MetadataConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MetadataConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MetadataConfiguration", "http://www.onvif.org/ver10/schema");
            // token is written in the empty namespace, so it appears unqualified on the element.
            WriteAttribute("token", "", ((string)(o.token)));
            // Extra attributes held in AnyAttr are copied as they are, each keeping its own name
            // and namespace; a null array adds none.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is a non-nullable int and is always written, 0 included; XmlConvert formats
            // it without culture, so 1200 becomes 1200 with no group separator.
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            this.Write67_PTZFilter("PTZStatus", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZFilter)(o.PTZStatus)), false, false);
            this.Write71_EventSubscription("Events", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EventSubscription)(o.Events)), false, false);
            // Analytics is optional: it is written only when AnalyticsSpecified is true, so a
            // caller that sets Analytics to true but leaves the flag false gets no Analytics
            // element.
            if (o.AnalyticsSpecified) {
                WriteElementStringRaw("Analytics", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Analytics))));
            }
            this.Write5_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)(o.Multicast)), false, false);
            WriteElementString("SessionTimeout", "http://www.onvif.org/ver10/schema", ((string)(o.SessionTimeout)));
            // Wildcard elements sit between SessionTimeout and AnalyticsEngineConfiguration. Each
            // keeps its own name and namespace, which is why the name and namespace arguments
            // passed here are empty.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                int ia1 = 0;
                for (ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    WriteElementLiteral(a1[ia1], "", null, false, true);
                }
            }
            // AnalyticsEngineConfiguration and Extension are written last; reordering these calls
            // changes the element order that a reader following the schema expects.
            this.Write28_AnalyticsEngineConfiguration("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)(o.AnalyticsEngineConfiguration)), false, false);
            this.Write72_MetadataConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The configuration extension holds only wildcard child elements, so a non-null object
        /// with a null or empty Any array still yields an empty Extension element.
        /// </summary>
        private void Write72_MetadataConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MetadataConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] any = ((System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                int j = 0;
                for (j = 0; (j < any.Length); j = (j + 1)) {
                    WriteElementLiteral(any[j], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// An analytics engine configuration is written as its wildcard attributes, then one
        /// AnalyticsModule element per module, then its Extension.
        /// </summary>
        private void Write28_AnalyticsEngineConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // The array becomes repeated siblings with no wrapper: two Config entries give two
            // consecutive AnalyticsModule elements. A null entry is skipped by Write11, and a null
            // array writes none.
            global::Ion.Services.Web.OnVif.Common.Config[] a1 = ((global::Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((a1 != null)) {
                int ia1 = 0;
                for (ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    this.Write11_Config("AnalyticsModule", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Config)(a1[ia1])), false, false);
                }
            }
            this.Write27_Item("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Like the other extension writers, this one copies only the wildcard elements held in
        /// Any.
        /// </summary>
        private void Write27_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AnalyticsEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] any = ((System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                int j = 0;
                for (j = 0; (j < any.Length); j = (j + 1)) {
                    WriteElementLiteral(any[j], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// One module configuration is written as Name and Type attributes plus a Parameters child.
        /// </summary>
        private void Write11_Config(string n, string ns, global::Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.Config))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("Config", "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((string)(o.Name)));
            // Type is a qualified name, and FromXmlQualifiedName turns it into a prefixed string.
            // It may first add a namespace declaration to the open start tag, which is one more
            // reason it has to run before the Parameters child is written.
            WriteAttribute("Type", "", FromXmlQualifiedName(((System.Xml.XmlQualifiedName)(o.Type))));
            this.Write10_ItemList("Parameters", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)(o.Parameters)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The two item arrays are written as two separate runs, so every SimpleItem element
        /// precedes every ElementItem element, followed by the Extension.
        /// </summary>
        private void Write10_ItemList(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.ItemList))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ItemList", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a1 = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((a1 != null)) {
                int ia1 = 0;
                for (ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    this.Write7_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(a1[ia1])), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a2 = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((a2 != null)) {
                int ia2 = 0;
                for (ia2 = 0; (ia2 < a2.Length); ia2 = (ia2 + 1)) {
                    this.Write8_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem)(a2[ia2])), false, false);
                }
            }
            this.Write9_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        private void Write9_ItemListExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.ItemListExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("ItemListExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] any = ((System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                int j = 0;
                for (j = 0; (j < any.Length); j = (j + 1)) {
                    WriteElementLiteral(any[j], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// A named item whose value is a single XML element: the Name attribute is written first,
        /// then o.Any is copied as the one child under ElementItem.
        /// </summary>
        private void Write8_ItemListElementItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((string)(o.Name)));
            WriteElementLiteral(o.Any, "", null, false, true);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// A name/value pair is written as two plain string attributes on an otherwise empty
        /// SimpleItem element.
        /// </summary>
        private void Write7_ItemListSimpleItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((string)(o.Name)));
            WriteAttribute("Value", "", ((string)(o.Value)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Port, TTL and AutoStart are value types and are always written, so a default instance
        /// yields 0, 0 and false.
        /// </summary>
        private void Write5_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Address is the only nested object here; a null Address omits that element, while the
            // scalar children below are still written.
            this.Write4_IPAddress("Address", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)(o.Address)), false, false);
            WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                int ia1 = 0;
                for (ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    WriteElementLiteral(a1[ia1], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// An IP address is written as its kind followed by both address strings; nothing here
        /// checks that the text matches the kind.
        /// </summary>
        private void Write4_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            // Write3 turns the enum into text before the element is opened, so an out-of-range
            // value throws before any Type element appears.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write3_IPType(((global::Ion.Services.Web.OnVif.Common.IPType)(o.Type))));
            WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Only the two declared members are accepted; a cast value such as (IPType)7 throws an
        /// invalid-enum exception that carries the text 7 and the enum type name.
        /// </summary>
        private string Write3_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = @"IPv4";
                    break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = @"IPv6";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// An event subscription is written as wildcard attributes, then Filter, then
        /// SubscriptionPolicy, then wildcard elements.
        /// </summary>
        private void Write71_EventSubscription(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventSubscription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.EventSubscription))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("EventSubscription", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            this.Write69_FilterType("Filter", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FilterType)(o.Filter)), false, false);
            this.Write70_Item("SubscriptionPolicy", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)(o.SubscriptionPolicy)), false, false);
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                int ia1 = 0;
                for (ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    WriteElementLiteral(a1[ia1], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The subscription policy consists only of wildcard child elements, copied in array order.
        /// </summary>
        private void Write70_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] any = ((System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                int j = 0;
                for (j = 0; (j < any.Length); j = (j + 1)) {
                    WriteElementLiteral(any[j], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// This is the one writer here that handles a subtype: an exact FilterType is written in
        /// place, an EventFilter is passed to Write68 under the same element name, and any other
        /// derived type throws.
        /// </summary>
        private void Write69_FilterType(string n, string ns, global::Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.FilterType))) {
                }
                else {
                    if ((t == typeof(global::Ion.Services.Web.OnVif.Common.EventFilter))) {
                        // needType true makes Write68 emit xsi:type EventFilter, so the subtype
                        // stays identifiable under the base element name; the return stops the
                        // base-type body below from also being written.
                        this.Write68_EventFilter(n, ns, ((global::Ion.Services.Web.OnVif.Common.EventFilter)(o)), isNullable, true);
                        return;
                    }
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            // The xsi:type name for FilterType lives in a different namespace from the other
            // schema types in this writer.
            if (needType) WriteXsiType("FilterType", "http://docs.oasis-open.org/wsn/b-2");
            System.Xml.XmlElement[] any = ((System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                int j = 0;
                for (j = 0; (j < any.Length); j = (j + 1)) {
                    WriteElementLiteral(any[j], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// An event filter is written as wildcard attributes and elements. In this class it is
        /// reached only through Write69, which always passes needType true.
        /// </summary>
        private void Write68_EventFilter(string n, string ns, global::Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.EventFilter))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("EventFilter", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            System.Xml.XmlElement[] any = ((System.Xml.XmlElement[])(o.Any));
            if ((any != null)) {
                int j = 0;
                for (j = 0; (j < any.Length); j = (j + 1)) {
                    WriteElementLiteral(any[j], "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Status and Position are plain bools and are always written as true or false, attributes
        /// first.
        /// </summary>
        private void Write67_PTZFilter(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.PTZFilter))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("PTZFilter", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            WriteElementStringRaw("Status", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Status))));
            WriteElementStringRaw("Position", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Position))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Left empty, so this writer registers no callbacks; every type it handles is written by
        /// the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

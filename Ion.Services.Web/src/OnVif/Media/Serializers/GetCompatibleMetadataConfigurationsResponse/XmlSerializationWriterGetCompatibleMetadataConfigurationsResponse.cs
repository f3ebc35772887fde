/*
 * Turns a GetCompatibleMetadataConfigurationsResponse object graph into XML in the ONVIF media
 * WSDL namespace, using the XmlSerializationWriter base class for all element and attribute
 * output. Write75_Item is the entry point: it opens the document and passes the root to
 * Write74_Item, which writes one Configurations element per metadata configuration. From there
 * each nested type has its own private writer, and the parent calls it at that element's place in
 * schema order. Every per-type writer follows the same pattern: return on null (writing a nil tag
 * only when isNullable is set), check the runtime type unless needType is set, open the element,
 * optionally add xsi:type, write attributes before child elements, then close the element. All
 * parent-to-child calls pass isNullable and needType as false, except the FilterType writer, which
 * hands an EventFilter on with needType true.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleMetadataConfigurationsResponse {
    
    /// <summary>
    /// Holds no state of its own; every method writes through the base class's current writer, so
    /// start and end calls must nest exactly as the element tree does or the tags will not match.
    /// </summary>
    public class XmlSerializationWriterGetCompatibleMetadataConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point taking the response as object. A null argument still produces a valid
        /// document holding one empty root element in the media WSDL namespace, rather than
        /// throwing or writing nothing.
        /// </summary>
        public void Write75_Item(object o) {
            // Runs before the null check so both the empty-tag branch and the normal branch begin
            // the same document.
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetCompatibleMetadataConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Marks the next element as the document root for the base class, so it must come
            // right before the root element is written and not earlier.
            TopLevelElement();
            // The cast throws if o is some other type; needType false also means a subclass of the
            // response is rejected inside Write74_Item.
            Write74_Item("GetCompatibleMetadataConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the root response element, whose only content is the Configurations sequence; it
        /// has no attributes of its own.
        /// </summary>
        private void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            // With needType false the runtime type must match exactly. This writer has no branch
            // for derived types, so any subclass of the response ends in
            // CreateUnknownTypeException.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.GetCompatibleMetadataConfigurationsResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            // Write75_Item passes needType false, so on that path this branch does not run and no
            // xsi:type is written.
            if ((needType == true)) WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            Ion.Services.Web.OnVif.Common.MetadataConfiguration[] configurations = ((Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(o.Configurations));
            // A null array and an empty array both give a root element with no children; a null
            // entry inside the array is skipped because Write73 is called with isNullable false.
            if ((configurations != null)) {
                for (int i = 0; (i < configurations.Length); i = (i + 1)) {
                    Write73_MetadataConfiguration("Configurations", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.MetadataConfiguration)(configurations[i])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one metadata configuration. Attributes (token, then any extra ones) come first
        /// because the writer cannot add attributes once a child element has started. Children
        /// follow in a fixed order: Name, UseCount, PTZStatus, Events, Analytics, Multicast,
        /// SessionTimeout, extra elements, AnalyticsEngineConfiguration, Extension. Moving a call
        /// changes the element sequence a schema-based reader expects.
        /// </summary>
        private void Write73_MetadataConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("MetadataConfiguration", "http://www.onvif.org/ver10/schema");
            // token is written with an empty namespace string, so it is an unqualified attribute,
            // unlike the child elements, which use the ONVIF schema namespace.
            WriteAttribute("token", "", ((string)(o.token)));
            // Extra attributes are copied onto the element in array order; a null array adds none.
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr, o);
                }
            }
            // Text values go through WriteElementString, which escapes them; numbers and booleans
            // below use the Raw form because XmlConvert already produces plain XML text.
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // XmlConvert formats culture-invariantly, e.g. UseCount 3 becomes "3" whatever the
            // thread culture.
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            // PTZStatus and Events are written by their own methods; a null value omits the
            // element entirely because isNullable is false.
            Write67_PTZFilter("PTZStatus", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZFilter)(o.PTZStatus)), false, false);
            Write71_EventSubscription("Events", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EventSubscription)(o.Events)), false, false);
            // Analytics is optional and gated only by AnalyticsSpecified: with Analytics false and
            // AnalyticsSpecified false no element is written, while with AnalyticsSpecified true
            // the output is <Analytics>false</Analytics>. XmlConvert gives lowercase
            // "true"/"false", not "True"/"False".
            if ((o.AnalyticsSpecified)) {
                WriteElementStringRaw("Analytics", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Analytics))));
            }
            Write5_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MulticastConfiguration)(o.Multicast)), false, false);
            WriteElementString("SessionTimeout", "http://www.onvif.org/ver10/schema", o.SessionTimeout);
            // Extra elements sit between SessionTimeout and AnalyticsEngineConfiguration and are
            // copied in array order as literal XML; a null array adds nothing.
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            // The last two children, each omitted when null.
            Write28_AnalyticsEngineConfiguration("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)(o.AnalyticsEngineConfiguration)), false, false);
            Write72_MetadataConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the configuration's Extension element, which carries no attributes and no fixed
        /// children, only the literal elements in Any, in array order.
        /// </summary>
        private void Write72_MetadataConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("MetadataConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the analytics engine section: extra attributes first, then one AnalyticsModule
        /// element per Config, then its Extension.
        /// </summary>
        private void Write28_AnalyticsEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr0 = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr0, o);
                }
            }
            // A null module array writes no AnalyticsModule elements; null entries are skipped by
            // Write11_Config.
            Ion.Services.Web.OnVif.Common.Config[] modules = ((Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((modules != null)) {
                for (int i = 0; (i < modules.Length); i = (i + 1)) {
                    Write11_Config("AnalyticsModule", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Config)(modules[i])), false, false);
                }
            }
            // Extension comes after all modules; null omits it.
            Write27_Item("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the analytics engine extension as a bare container for the literal elements in
        /// Any.
        /// </summary>
        private void Write27_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("AnalyticsEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one analytics module: Name and Type attributes, then the Parameters list as the
        /// only child.
        /// </summary>
        private void Write11_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Config))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("Config", "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((string)(o.Name)));
            // Type is a qualified name and is turned into prefixed text by the base class, so this
            // must happen while the start tag is still open, before Parameters.
            WriteAttribute("Type", "", FromXmlQualifiedName(o.Type));
            Write10_ItemList("Parameters", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemList)(o.Parameters)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a parameter list. Extra attributes come first, then every SimpleItem, then every
        /// ElementItem, then Extension, so simple and element items are grouped and never
        /// interleaved in the output even if the object held them mixed.
        /// </summary>
        private void Write10_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemList))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("ItemList", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr1, o);
                }
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] simpleItems = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((simpleItems != null)) {
                for (int i = 0; (i < simpleItems.Length); i = (i + 1)) {
                    Write7_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(simpleItems[i])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] elementItems = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((elementItems != null)) {
                for (int i = 0; (i < elementItems.Length); i = (i + 1)) {
                    Write8_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)(elementItems[i])), false, false);
                }
            }
            // Extension always follows both item sequences; null omits it.
            Write9_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the item list extension as a container for the literal elements in Any.
        /// </summary>
        private void Write9_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemListExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("ItemListExtension", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one element item: a Name attribute followed by the single Any node copied as
        /// literal XML content.
        /// </summary>
        private void Write8_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            // Callers here pass needType false, so this branch, which passes no type name, is not
            // reached from the methods shown.
            if ((needType == true)) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((string)(o.Name)));
            if (((o.Any != null) 
                        || (o.Any == null))) {
                WriteElementLiteral(((System.Xml.XmlNode)(o.Any)), "", null, false, true);
            }
            else {
                throw CreateInvalidAnyTypeException(o.Any);
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one simple item as an element with Name and Value attributes and no child
        /// content.
        /// </summary>
        private void Write7_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            WriteAttribute("Name", "", ((string)(o.Name)));
            WriteAttribute("Value", "", ((string)(o.Value)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the multicast settings: extra attributes, then Address, Port, TTL and AutoStart
        /// in that order, then extra elements.
        /// </summary>
        private void Write5_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr2 = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr2, o);
                }
            }
            Write4_IPAddress("Address", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPAddress)(o.Address)), false, false);
            // Port, TTL and AutoStart are value types and so always written; e.g. Port 5004, TTL 1
            // and AutoStart true give "5004", "1" and "true".
            WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an address as three children: Type (text mapped from the enum), then the IPv4 and
        /// IPv6 address strings.
        /// </summary>
        private void Write4_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPAddress))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            // Write3_IPType runs after the IPAddress start tag is open, so an invalid enum throws
            // with that element partly written.
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", Write3_IPType(o.Type));
            WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the enum to its schema text: IPv4 becomes "IPv4" and IPv6 becomes "IPv6". Any other
        /// numeric value throws; e.g. a value cast from 7 is reported as "7", formatted with the
        /// invariant culture, along with the enum's type name.
        /// </summary>
        private string Write3_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4: s = "IPv4"; break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6: s = "IPv6"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the event subscription: extra attributes, then Filter, then SubscriptionPolicy,
        /// then extra elements.
        /// </summary>
        private void Write71_EventSubscription(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.EventSubscription))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("EventSubscription", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr3 = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr3, o);
                }
            }
            // Filter is declared as FilterType, but the value may be an EventFilter;
            // Write69_FilterType sends that case to the EventFilter writer.
            Write69_FilterType("Filter", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FilterType)(o.Filter)), false, false);
            Write70_Item("SubscriptionPolicy", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)(o.SubscriptionPolicy)), false, false);
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the subscription policy as a container for the literal elements in Any.
        /// </summary>
        private void Write70_Item(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a filter and is the only writer in this class that accepts a subtype.
        /// </summary>
        private void Write69_FilterType(string n, string ns, Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FilterType))) {
                    // An EventFilter is passed on with needType true so it gets an xsi:type naming
                    // EventFilter, letting a reader tell it from a plain FilterType; the same
                    // element name and namespace are kept. Any other subclass throws.
                    if ((t == typeof(Ion.Services.Web.OnVif.Common.EventFilter))) {
                        Write68_EventFilter(n, ns, ((Ion.Services.Web.OnVif.Common.EventFilter)(o)), isNullable, true);
                        return;
                    }
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            // FilterType's xsi:type uses the OASIS WS-Notification namespace, while every other
            // type here uses the ONVIF schema namespace.
            if ((needType == true)) WriteXsiType("FilterType", "http://docs.oasis-open.org/wsn/b-2");
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an EventFilter: extra attributes, then literal elements, with no fixed children.
        /// </summary>
        private void Write68_EventFilter(string n, string ns, Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            // When reached from Write69_FilterType, needType is true, so this exact-type check is
            // skipped and the xsi:type below is written.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.EventFilter))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("EventFilter", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr4 = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr4, o);
                }
            }
            System.Xml.XmlElement[] elements = ((System.Xml.XmlElement[])(o.Any));
            if ((elements != null)) {
                for (int i = 0; (i < elements.Length); i = (i + 1)) {
                    if (((elements[i] != null) 
                                || (elements[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(elements[i])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elements[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the PTZ filter as extra attributes followed by two required booleans, Status then
        /// Position, e.g. true and false become "true" and "false".
        /// </summary>
        private void Write67_PTZFilter(string n, string ns, Ion.Services.Web.OnVif.Common.PTZFilter o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) { WriteNullTagLiteral(n, ns); }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZFilter))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType("PTZFilter", "http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] attributes = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((attributes != null)) {
                for (int i = 0; (i < attributes.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr5 = ((System.Xml.XmlAttribute)(attributes[i]));
                    WriteXmlAttribute(attr5, o);
                }
            }
            WriteElementStringRaw("Status", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Status))));
            WriteElementStringRaw("Position", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Position))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Required by the base class; nothing is registered here, so all output goes through the
        /// explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

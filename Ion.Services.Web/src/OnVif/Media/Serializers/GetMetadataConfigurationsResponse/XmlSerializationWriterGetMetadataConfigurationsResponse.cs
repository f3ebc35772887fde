/*
 * Writes a GetMetadataConfigurationsResponse object graph as XML in the ONVIF media and schema
 * namespaces by walking down a chain of private writer methods, one per data type. The public
 * Write75_Item starts the document and hands the root to Write74_Item, which writes each metadata
 * configuration through Write73_MetadataConfiguration. That method calls the writers for its PTZ
 * filter, event subscription, multicast, analytics engine and extension children, and these
 * descend further to item lists, configs and IP addresses. Each type writer follows one pattern:
 * handle null through isNullable, check the exact runtime type unless needType is set, open the
 * element, add an optional xsi:type, write attributes, write child elements in a fixed order, and
 * close the element. The output writer and namespace state live in the inherited
 * XmlSerializationWriter, so each method writes into whatever element its caller has left open.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationsResponse {
    /// <summary>
    /// Clase XmlSerializationWriterGetMetadataConfigurationsResponse
    /// </summary>
    public class XmlSerializationWriterGetMetadataConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Metodo Write75_Item
        /// </summary>
        public void Write75_Item(object o) {
            // The document start is written before the null test, so even a null root yields a
            // well-formed document that holds only the empty root element.
            this.WriteStartDocument();
            // A null root produces an empty GetMetadataConfigurationsResponse element rather than
            // an xsi:nil one, because this branch uses WriteEmptyTag and not WriteNullTagLiteral.
            if ((o == null)) {
                this.WriteEmptyTag("GetMetadataConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Prepares the base class for a new top-level element before the root is opened; the
            // object passed to each WriteStartElement and WriteEndElement pair below is the one
            // that this per-document tracking pairs up.
            this.TopLevelElement();
            // The cast throws InvalidCastException for an object of an unrelated type. Passing
            // needType false means that a subclass of the response type is rejected inside
            // Write74_Item instead of being written with an xsi:type.
            this.Write74_Item("GetMetadataConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Metodo Write74_Item
        /// </summary>
        private void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse o, bool isNullable, bool needType) {
            // The null rule shared by every writer below is that a null object writes an xsi:nil
            // element only when isNullable is true. Every call in this class passes false, so a
            // null child simply leaves its element out.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without needType, no xsi:type attribute is written, so a reader could only rebuild
            // the declared type. For that reason, any derived runtime type is refused here instead
            // of being written silently as its base.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetMetadataConfigurationsResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            // A null type name is passed because the response element has no named schema type;
            // only the namespace is given.
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // Configurations are written as repeated sibling elements with no wrapper element. For
            // example, an array of three produces three consecutive Configurations elements, while
            // a null array or an empty array produces none.
            Ion.Services.Web.OnVif.Common.MetadataConfiguration[] a1 = ((Ion.Services.Web.OnVif.Common.MetadataConfiguration[])(o.Configurations));
            if ((a1 != null)) {
                // Each entry is written with isNullable false, so a null slot in the array is
                // dropped instead of appearing as a nil element. This means the element count can
                // be lower than the array length.
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    this.Write73_MetadataConfiguration("Configurations", "http://www.onvif.org/ver10/media/wsdl", a1[i], false, false);
                }
            }
            // Closing with the same object that was opened keeps the base class's start and end
            // tracking balanced.
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write73_MetadataConfiguration
        /// </summary>
        private void Write73_MetadataConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfiguration o, bool isNullable, bool needType) {
            // A null configuration writes nothing, because callers pass isNullable as false.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MetadataConfiguration)))) {
                throw this.CreateUnknownTypeException(o);
            }
            // The element is opened before any attribute calls, because attributes can be added
            // only while the start tag is still open.
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MetadataConfiguration", "http://www.onvif.org/ver10/schema");
            }
            // The token attribute has no namespace. A null token is omitted by WriteAttribute, so
            // the attribute is not written as an empty string.
            this.WriteAttribute("token", "", o.token);
            // Extra wildcard attributes are copied after token and before the first child element.
            // Moving this block below a child element write would fail, because the start tag
            // would already be closed.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            // WriteElementString skips a null value, so a configuration with no Name has no Name
            // element at all.
            this.WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is a value type and is always written, formatted by XmlConvert so that the
            // text is culture-invariant; for example, 2 becomes "2" and -1 becomes "-1".
            this.WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            // PTZStatus and Events are optional complex children. A null value is skipped silently
            // because isNullable is false.
            this.Write67_PTZFilter("PTZStatus", "http://www.onvif.org/ver10/schema", o.PTZStatus, false, false);
            this.Write71_EventSubscription("Events", "http://www.onvif.org/ver10/schema", o.Events, false, false);
            // Analytics appears only when its Specified flag is set. With the flag clear, even a
            // true value is left out; with the flag set, false is written as "false".
            if ((o.AnalyticsSpecified == true)) {
                this.WriteElementStringRaw("Analytics", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Analytics))));
            }
            this.Write5_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            // SessionTimeout is written as the stored string without parsing or reformatting, and
            // it is omitted when null.
            this.WriteElementString("SessionTimeout", "http://www.onvif.org/ver10/schema", ((string)(o.SessionTimeout)));
            // The wildcard elements are placed between SessionTimeout and
            // AnalyticsEngineConfiguration. This position in the sequence is part of the output
            // layout, so moving the block changes the element order that readers see.
            System.Xml.XmlElement[] a11 = ((System.Xml.XmlElement[])(o.Any));
            if ((a11 != null)) {
                for (int i = 0; (i < a11.Length); i = (i + 1)) {
                    // Entries that are XmlNode instances, along with null entries, go to
                    // WriteElementLiteral; any other value raises an invalid-any-type exception.
                    // The empty name and the final true argument write each node under its own
                    // element name and namespace.
                    if (((a11[i] is System.Xml.XmlNode) 
                                || (a11[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a11[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a11[i]);
                    }
                }
            }
            // AnalyticsEngineConfiguration and Extension come last and in this order. Either one
            // is skipped when null.
            this.Write28_AnalyticsEngineConfiguration("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", o.AnalyticsEngineConfiguration, false, false);
            this.Write72_MetadataConfigurationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write72_MetadataConfigurationExtension
        /// </summary>
        private void Write72_MetadataConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension o, bool isNullable, bool needType) {
            // The extension element carries only wildcard content, and it is skipped entirely when
            // null.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MetadataConfigurationExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            // The Extension element is opened under the name passed in by the caller, which here
            // is always "Extension" in the schema namespace.
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MetadataConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            // Every child of the extension is an arbitrary XmlElement, written literally in array
            // order.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    if (((a1[i] is System.Xml.XmlNode) 
                                || (a1[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write28_AnalyticsEngineConfiguration
        /// </summary>
        private void Write28_AnalyticsEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            // A null analytics engine configuration is skipped, because it is always requested
            // with isNullable false.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema");
            }
            // Wildcard attributes are written before the AnalyticsModule children, while the start
            // tag is still open.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            // Each module becomes its own AnalyticsModule element, written through Write11_Config.
            // A null array, and any null entries in it, write nothing.
            Ion.Services.Web.OnVif.Common.Config[] a11 = ((Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((a11 != null)) {
                for (int i = 0; (i < a11.Length); i = (i + 1)) {
                    this.Write11_Config("AnalyticsModule", "http://www.onvif.org/ver10/schema", a11[i], false, false);
                }
            }
            // The engine's extension is written after all modules; Write27_Item handles its
            // wildcard-only content.
            this.Write27_Item("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write27_Item
        /// </summary>
        private void Write27_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            // The analytics engine extension holds only wildcard elements, and a null value writes
            // nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("AnalyticsEngineConfigurationExtension", "http://www.onvif.org/ver10/schema");
            }
            // These wildcard elements are copied through one by one, using the same literal-node
            // rule as the other extension writers.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    if (((a1[i] is System.Xml.XmlNode) 
                                || (a1[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write11_Config
        /// </summary>
        private void Write11_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            // A null Config entry in the AnalyticsModule array writes nothing, because isNullable
            // is false.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Config)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("Config", "http://www.onvif.org/ver10/schema");
            }
            // Name and Type are attributes of the module element, and each is omitted by
            // WriteAttribute when its value is null.
            this.WriteAttribute("Name", "", o.Name);
            // The qualified name is turned into its prefixed text form, using the namespace
            // prefixes in scope on the writer, before it is written as the Type attribute.
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.Type));
            // The module's parameters are written as one Parameters child holding an item list.
            this.Write10_ItemList("Parameters", "http://www.onvif.org/ver10/schema", o.Parameters, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write10_ItemList
        /// </summary>
        private void Write10_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            // A null parameter list writes nothing, so a module without parameters has no
            // Parameters element.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemList)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ItemList", "http://www.onvif.org/ver10/schema");
            }
            // Wildcard attributes on the item list are written first, before any of its child
            // elements.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            // All SimpleItem children are written before any ElementItem children, so the output
            // is grouped by kind and does not keep any interleaving the two arrays might have
            // represented.
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a11 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((a11 != null)) {
                for (int i = 0; (i < a11.Length); i = (i + 1)) {
                    this.Write7_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", a11[i], false, false);
                }
            }
            // ElementItem children follow the simple items, each carrying a literal XML payload.
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a12 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((a12 != null)) {
                for (int i = 0; (i < a12.Length); i = (i + 1)) {
                    this.Write8_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", a12[i], false, false);
                }
            }
            // The list's Extension element, if present, closes the child sequence.
            this.Write9_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write9_ItemListExtension
        /// </summary>
        private void Write9_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            // A null item-list extension writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ItemListExtension", "http://www.onvif.org/ver10/schema");
            }
            // These extension elements are written literally in array order.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    if (((a1[i] is System.Xml.XmlNode) 
                                || (a1[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write8_ItemListElementItem
        /// </summary>
        private void Write8_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            // A null element item writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                // A null type name is passed because the element item has no named schema type.
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // The Name attribute must be written before the literal payload, because writing the
            // payload closes the start tag.
            this.WriteAttribute("Name", "", o.Name);
            // The payload is a single node, not an array. A null payload passes the check and is
            // handed to WriteElementLiteral with isNullable false, while a value that is not a
            // node raises an invalid-any-type exception.
            if (((o.Any is System.Xml.XmlNode) 
                        || (o.Any == null))) {
                this.WriteElementLiteral(((System.Xml.XmlNode)(o.Any)), "", null, false, true);
            }
            else {
                throw this.CreateInvalidAnyTypeException(o.Any);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write7_ItemListSimpleItem
        /// </summary>
        private void Write7_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            // A null simple item writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // A simple item is an element made only of Name and Value attributes with no children;
            // for example, Name "Threshold" and Value "5" become two attributes on an empty
            // SimpleItem element. A null attribute value is omitted.
            this.WriteAttribute("Name", "", o.Name);
            this.WriteAttribute("Value", "", o.Value);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write5_MulticastConfiguration
        /// </summary>
        private void Write5_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            // A null multicast configuration writes nothing, which leaves out the whole Multicast
            // element.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            }
            // Wildcard attributes come before the Address child, while the start tag is still
            // open.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            // Address is written as a nested IPAddress element and is skipped when null.
            this.Write4_IPAddress("Address", "http://www.onvif.org/ver10/schema", o.Address, false, false);
            // Port, TTL and AutoStart are value types and are always written, even when left at
            // their defaults. For example, Port 5004 becomes "5004", TTL 0 becomes "0" and
            // AutoStart false becomes "false".
            this.WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            this.WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            this.WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            // Wildcard elements follow AutoStart and end the multicast element's content.
            System.Xml.XmlElement[] a11 = ((System.Xml.XmlElement[])(o.Any));
            if ((a11 != null)) {
                for (int i = 0; (i < a11.Length); i = (i + 1)) {
                    if (((a11[i] is System.Xml.XmlNode) 
                                || (a11[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a11[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a11[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write4_IPAddress
        /// </summary>
        private void Write4_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            // A null address writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IPAddress)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            }
            // Type is always written, using the enum text produced by Write3_IPType. That call
            // throws on an undefined value before any Type element is started.
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write3_IPType(o.Type));
            // Only non-null address strings are written, so an address with just IPv4Address set
            // produces no IPv6Address element.
            this.WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            this.WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write3_IPType
        /// </summary>
        private string Write3_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            // Maps each defined IPType member to its fixed XML text. An undefined numeric value,
            // such as (IPType)5, raises an invalid-enum exception whose message carries "5",
            // formatted with the invariant culture.
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = "IPv4";
                    break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = "IPv6";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Metodo Write71_EventSubscription
        /// </summary>
        private void Write71_EventSubscription(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscription o, bool isNullable, bool needType) {
            // A null event subscription writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventSubscription)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("EventSubscription", "http://www.onvif.org/ver10/schema");
            }
            // Wildcard attributes are written before the Filter and SubscriptionPolicy children.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            // Filter may hold a derived type, which Write69_FilterType handles by switching to the
            // derived writer. SubscriptionPolicy follows it.
            this.Write69_FilterType("Filter", "http://www.onvif.org/ver10/schema", o.Filter, false, false);
            this.Write70_Item("SubscriptionPolicy", "http://www.onvif.org/ver10/schema", o.SubscriptionPolicy, false, false);
            // Wildcard elements come after the subscription policy.
            System.Xml.XmlElement[] a11 = ((System.Xml.XmlElement[])(o.Any));
            if ((a11 != null)) {
                for (int i = 0; (i < a11.Length); i = (i + 1)) {
                    if (((a11[i] is System.Xml.XmlNode) 
                                || (a11[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a11[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a11[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write70_Item
        /// </summary>
        private void Write70_Item(string n, string ns, Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy o, bool isNullable, bool needType) {
            // A null subscription policy writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventSubscriptionSubscriptionPolicy)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                // A null type name is passed because the policy element has no named schema type.
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            // The policy's content is only wildcard elements, each written literally.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    if (((a1[i] is System.Xml.XmlNode) 
                                || (a1[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write69_FilterType
        /// </summary>
        private void Write69_FilterType(string n, string ns, Ion.Services.Web.OnVif.Common.FilterType o, bool isNullable, bool needType) {
            // A null filter writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // This is the only writer here that accepts a subclass. When the caller has not asked
            // for xsi:type, a runtime EventFilter is sent to Write68_EventFilter with needType
            // true, so it keeps the Filter element name but gains an xsi:type of EventFilter. Any
            // other derived type throws.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.FilterType))) {
                    if ((t == typeof(Ion.Services.Web.OnVif.Common.EventFilter))) {
                        this.Write68_EventFilter(n, ns, ((Ion.Services.Web.OnVif.Common.EventFilter)(o)), isNullable, true);
                        return;
                    }
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                // The base filter type is named in the OASIS notification namespace, not the ONVIF
                // schema namespace.
                this.WriteXsiType("FilterType", "http://docs.oasis-open.org/wsn/b-2");
            }
            // The base filter type holds only wildcard elements, each written literally.
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    if (((a1[i] is System.Xml.XmlNode) 
                                || (a1[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a1[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write68_EventFilter
        /// </summary>
        private void Write68_EventFilter(string n, string ns, Ion.Services.Web.OnVif.Common.EventFilter o, bool isNullable, bool needType) {
            // A null event filter writes nothing.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.EventFilter)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            // When Write68_EventFilter is reached through Write69_FilterType, needType is true, so
            // this xsi:type is always emitted for a derived filter.
            if ((needType == true)) {
                this.WriteXsiType("EventFilter", "http://www.onvif.org/ver10/schema");
            }
            // The event filter adds wildcard attributes, written before its wildcard child
            // elements.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            System.Xml.XmlElement[] a11 = ((System.Xml.XmlElement[])(o.Any));
            if ((a11 != null)) {
                for (int i = 0; (i < a11.Length); i = (i + 1)) {
                    if (((a11[i] is System.Xml.XmlNode) 
                                || (a11[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a11[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a11[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo Write67_PTZFilter
        /// </summary>
        private void Write67_PTZFilter(string n, string ns, Ion.Services.Web.OnVif.Common.PTZFilter o, bool isNullable, bool needType) {
            // A null PTZ filter writes nothing, which leaves out the PTZStatus element.
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.PTZFilter)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("PTZFilter", "http://www.onvif.org/ver10/schema");
            }
            // Wildcard attributes are written first, while the start tag is still open.
            System.Xml.XmlAttribute[] a9 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a9 != null)) {
                for (int i = 0; (i < a9.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a10 = ((System.Xml.XmlAttribute)(a9[i]));
                    this.WriteXmlAttribute(a10, o);
                }
            }
            // Status and Position are always written as "true" or "false", with no Specified flag
            // to suppress them.
            this.WriteElementStringRaw("Status", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Status))));
            this.WriteElementStringRaw("Position", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Position))));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Metodo InitCallbacks
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

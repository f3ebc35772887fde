/*
 * Turns a GetAnalyticsModulesResponse object into XML in the analytics WSDL namespace through a
 * chain of private writers, each of which emits one element and passes its children to the next.
 * Control runs from the public Write8 entry to the response element, then to one AnalyticsModule
 * element per Config, then to that config's Parameters item list, and finally to the list's simple
 * items, element items and extension. Every writer follows the same rules: a null value writes a
 * nil tag only when nullable, and a value whose runtime type is not exactly the declared type is
 * rejected. Every call in the class passes isNullable and needType as false, so null values are
 * left out and no xsi:type is ever written.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetAnalyticsModulesResponse {
    
    public class XmlSerializationWriterGetAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point. It starts the document before checking for null, so a null argument
        /// still produces a complete document holding one empty GetAnalyticsModulesResponse tag.
        /// </summary>
        public void Write8_GetAnalyticsModulesResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            // The cast below throws InvalidCastException when o is any other type, so callers must
            // pass a GetAnalyticsModulesResponse or null.
            this.TopLevelElement();
            this.Write7_GetAnalyticsModulesResponse("GetAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response element named n in namespace ns, then its AnalyticsModule children.
        /// </summary>
        private void Write7_GetAnalyticsModulesResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Only an exact type match passes when needType is false, so an instance of a subclass
            // of GetAnalyticsModulesResponse throws instead of being written.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.GetAnalyticsModulesResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // Each array entry becomes a sibling AnalyticsModule element, kept in array order, so
            // three configs give three AnalyticsModule elements. A null array writes no children,
            // and a null entry writes nothing because isNullable is false.
            Ion.Services.Web.OnVif.Common.Config[] a1 = ((Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((a1 != null)) {
                for (int i2 = 0; (i2 < a1.Length); i2 = (i2 + 1)) {
                    this.Write6_Config("AnalyticsModule", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Common.Config)(a1[i2])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one Config as an element with Name and Type attributes and a Parameters child.
        /// The child is placed in the ver10 schema namespace, not in the analytics WSDL namespace
        /// of its parent.
        /// </summary>
        private void Write6_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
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
            this.WriteAttribute("Name", "", o.Name);
            // Type is a qualified name, so it is turned into its prefix:name text before it is
            // written as an attribute.
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.Type));
            this.Write5_ItemList("Parameters", "http://www.onvif.org/ver10/schema", o.Parameters, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemList. Extra attributes from AnyAttr are written first, because an XML
        /// writer accepts attributes only before any child content. After them come SimpleItem
        /// elements, then ElementItem elements, then the Extension, always in that order.
        /// </summary>
        private void Write5_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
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
            // Each stored XmlAttribute is copied onto the element with its own name and namespace.
            // A null AnyAttr array adds no attributes.
            System.Xml.XmlAttribute[] a1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1 != null)) {
                for (int i2 = 0; (i2 < a1.Length); i2 = (i2 + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a1[i2]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // All SimpleItem children are written before any ElementItem child, whatever order the
            // items were added in.
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a8 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((a8 != null)) {
                for (int i9 = 0; (i9 < a8.Length); i9 = (i9 + 1)) {
                    this.Write2_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(a8[i9])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a16 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((a16 != null)) {
                for (int i17 = 0; (i17 < a16.Length); i17 = (i17 + 1)) {
                    this.Write3_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)(a16[i17])), false, false);
                }
            }
            // The Extension comes last and is left out entirely when o.Extension is null.
            this.Write4_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemListExtension element whose content is the XmlElement nodes held in Any,
        /// copied one after another.
        /// </summary>
        private void Write4_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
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
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int i2 = 0; (i2 < a1.Length); i2 = (i2 + 1)) {
                    if (((a1[i2] != null) 
                                || (a1[i2] == null))) {
                        // Each element is written literally under its own name and namespace, not
                        // under a name chosen here.
                        this.WriteElementLiteral(a1[i2], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a1[i2]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ElementItem with a Name attribute and the single XmlElement from Any as its
        /// literal child content.
        /// </summary>
        private void Write3_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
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
                this.WriteXsiType(null, "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("Name", "", o.Name);
            if (((o.Any != null) 
                        || (o.Any == null))) {
                this.WriteElementLiteral(o.Any, "", null, false, true);
            }
            else {
                throw this.CreateInvalidAnyTypeException(o.Any);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SimpleItem as an element carrying only its Name and Value attributes, with no
        /// child content.
        /// </summary>
        private void Write2_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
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
            this.WriteAttribute("Name", "", o.Name);
            this.WriteAttribute("Value", "", o.Value);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered; the writers above are called directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Converts a GetVideoAnalyticsConfigurationsResponse object graph into XML, using the output
 * primitives of the base XmlSerializationWriter. The public Write75_Item starts the document and
 * hands off to a chain of private writers. Each writer emits one element for one type and then
 * calls the writer of each nested child, in this order: response, each video analytics
 * configuration, its analytics engine and rule engine configurations, their Config modules and
 * rules, the ItemList parameters of each Config, and the items and extensions under those. Every
 * private writer follows the same steps. A null object writes nothing unless isNullable asks for a
 * nil tag, and the runtime type must match exactly unless needType is set. Attributes are written
 * before child elements, and the element is closed last. The response's own children use the media
 * WSDL namespace, and everything below them uses the ONVIF schema namespace.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoAnalyticsConfigurationsResponse {

    public class XmlSerializationWriterGetVideoAnalyticsConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {


        /// <summary>
        /// Entry point that takes an untyped object. A null object becomes an empty
        /// GetVideoAnalyticsConfigurationsResponse element, and the method returns. Any other
        /// object is cast to the response type, and the cast throws if the object is some unrelated
        /// type. The object is then written with isNullable and needType both false, so
        /// Write74_Item also rejects a subclass of the response type.
        /// </summary>
        public void Write75_Item(object o) {
            base.WriteStartDocument();
            if ((o == null)) {
                base.WriteEmptyTag(@"GetVideoAnalyticsConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            base.TopLevelElement();
            this.Write74_Item(@"GetVideoAnalyticsConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse)(o)), false, false);
        }

        /// <summary>
        /// Writes the response element. Because needType is false from the entry point, an object
        /// whose runtime type is only derived from the response type throws
        /// CreateUnknownTypeException before any tag is opened, so no half-written element is left
        /// behind. Each entry of Configurations becomes its own sibling "Configurations" element
        /// directly inside the response, with no wrapper element. For example, an array of two
        /// configurations gives two Configurations children. A null array gives none, and null
        /// entries are dropped because isNullable is false.
        /// </summary>
        private void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[] a73 = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(o.Configurations));
            if ((a73 != null)) {
                for (int ia73 = 0; (ia73 < a73.Length); ia73++) {
                    this.Write73_VideoAnalyticsConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration)(a73[ia73])), false, false);
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes one analytics configuration in the order token attribute, extra attributes, Name,
        /// UseCount, AnalyticsEngineConfiguration, RuleEngineConfiguration, then any extra
        /// elements. Attributes must come before the first child element because an XML writer
        /// cannot add attributes to an element once its content has begun. Reordering these calls
        /// would break that rule and would also change the element order that readers of this XML
        /// expect.
        /// </summary>
        private void Write73_VideoAnalyticsConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"VideoAnalyticsConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            base.WriteAttribute(@"token", @"", ((string)(o.token)));
            // Extra attributes held in AnyAttr are copied onto this element as they are, after
            // token and before any child. A null array adds no attributes.
            System.Xml.XmlAttribute[] anyAttrArray742 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((anyAttrArray742 != null)) {
                for (int anyAttrArrayIndex742 = 0; (anyAttrArrayIndex742 < anyAttrArray742.Length); anyAttrArrayIndex742++) {
                    System.Xml.XmlAttribute anyAttr742 = anyAttrArray742[anyAttrArrayIndex742];
                    base.WriteXmlAttribute(anyAttr742, o);
                }
            }
            base.WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is an int, formatted by XmlConvert.ToString in invariant xs:int form, so 3
            // becomes "3" and -1 becomes "-1" regardless of culture. WriteElementStringRaw skips
            // escaping, which is harmless here because the text holds only digits and a sign.
            base.WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)(o.UseCount)));
            // A null engine or rule engine configuration simply produces no element, since both
            // child writers are called with isNullable false.
            this.Write59_AnalyticsEngineConfiguration(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)(o.AnalyticsEngineConfiguration)), false, false);
            this.Write72_RuleEngineConfiguration(@"RuleEngineConfiguration", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RuleEngineConfiguration)(o.RuleEngineConfiguration)), false, false);
            // Elements held in Any are written as literal XML after all the known children, so
            // content this type has no property for still makes it into the output.
            System.Xml.XmlElement[] anyArray742 = ((System.Xml.XmlElement[])(o.Any));
            if ((anyArray742 != null)) {
                for (int anyArrayIndex742 = 0; (anyArrayIndex742 < anyArray742.Length); anyArrayIndex742++) {
                    if (((anyArray742[anyArrayIndex742] != null) 
                                || (anyArray742[anyArrayIndex742] == null))) {
                        base.WriteElementLiteral(anyArray742[anyArrayIndex742], @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(anyArray742[anyArrayIndex742]);
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a rule engine configuration: extra attributes first, then one "Rule" element per
        /// Config, then the optional Extension. Rules go through the same Write11_Config that
        /// writes analytics modules; only the element name differs. A null Rule array writes no
        /// rules, and null entries are skipped.
        /// </summary>
        private void Write72_RuleEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.RuleEngineConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"RuleEngineConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrArray990 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((anyAttrArray990 != null)) {
                for (int anyAttrArrayIndex990 = 0; (anyAttrArrayIndex990 < anyAttrArray990.Length); anyAttrArrayIndex990++) {
                    System.Xml.XmlAttribute anyAttr990 = anyAttrArray990[anyAttrArrayIndex990];
                    base.WriteXmlAttribute(anyAttr990, o);
                }
            }
            Ion.Services.Web.OnVif.Common.Config[] a930 = ((Ion.Services.Web.OnVif.Common.Config[])(o.Rule));
            if ((a930 != null)) {
                for (int ia930 = 0; (ia930 < a930.Length); ia930++) {
                    this.Write11_Config(@"Rule", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Config)(a930[ia930])), false, false);
                }
            }
            // A null Extension produces no element.
            this.Write71_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension)(o.Extension)), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// An extension element carries no attributes or named children of its own; its whole
        /// content is the literal elements held in Any, written in array order.
        /// </summary>
        private void Write71_Item(string n, string ns, Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"RuleEngineConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyArray875 = ((System.Xml.XmlElement[])(o.Any));
            if ((anyArray875 != null)) {
                for (int anyArrayIndex875 = 0; (anyArrayIndex875 < anyArray875.Length); anyArrayIndex875++) {
                    if (((anyArray875[anyArrayIndex875] != null) 
                                || (anyArray875[anyArrayIndex875] == null))) {
                        base.WriteElementLiteral(anyArray875[anyArrayIndex875], @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(anyArray875[anyArrayIndex875]);
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a Config as an element with Name and Type attributes and a nested Parameters item
        /// list. Type is an XmlQualifiedName. FromXmlQualifiedName turns it into a prefixed string,
        /// which depends on a prefix for its namespace being available at this point in the output.
        /// For that reason it is written while the element is still open for attributes, ahead of
        /// Parameters. This writer is shared by analytics modules and rules.
        /// </summary>
        private void Write11_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Config))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"Config", @"http://www.onvif.org/ver10/schema");
            }
            base.WriteAttribute(@"Name", @"", ((string)(o.Name)));
            base.WriteAttribute(@"Type", @"", this.FromXmlQualifiedName(o.Type));
            // A null Parameters list writes no element.
            this.Write10_ItemList(@"Parameters", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemList)(o.Parameters)), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an item list: extra attributes, then every SimpleItem element, then every
        /// ElementItem element, then the optional Extension. Because the two arrays are written one
        /// after the other, all simple items always come before all element items in the output.
        /// For example, 2 simple items and 1 element item give SimpleItem, SimpleItem, ElementItem.
        /// Either array may be null, which writes none of that kind.
        /// </summary>
        private void Write10_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemList))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrArray1024 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((anyAttrArray1024 != null)) {
                for (int anyAttrArrayIndex1024 = 0; (anyAttrArrayIndex1024 < anyAttrArray1024.Length); anyAttrArrayIndex1024++) {
                    System.Xml.XmlAttribute anyAttr1024 = anyAttrArray1024[anyAttrArrayIndex1024];
                    base.WriteXmlAttribute(anyAttr1024, o);
                }
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a962 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((a962 != null)) {
                for (int ia962 = 0; (ia962 < a962.Length); ia962++) {
                    this.Write7_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(a962[ia962])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a971 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((a971 != null)) {
                for (int ia971 = 0; (ia971 < a971.Length); ia971++) {
                    this.Write8_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListElementItem)(a971[ia971])), false, false);
                }
            }
            this.Write9_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.ItemListExtension)(o.Extension)), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// The item list extension holds only the literal elements in Any, which are written in
        /// array order inside the Extension element.
        /// </summary>
        private void Write9_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemListExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyArray997 = ((System.Xml.XmlElement[])(o.Any));
            if ((anyArray997 != null)) {
                for (int anyArrayIndex997 = 0; (anyArrayIndex997 < anyArray997.Length); anyArrayIndex997++) {
                    if (((anyArray997[anyArrayIndex997] != null) 
                                || (anyArray997[anyArrayIndex997] == null))) {
                        base.WriteElementLiteral(anyArray997[anyArrayIndex997], @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(anyArray997[anyArrayIndex997]);
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an element item as a Name attribute followed by its single Any element, which is
        /// copied in as literal XML content.
        /// </summary>
        private void Write8_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            }
            base.WriteAttribute(@"Name", @"", ((string)(o.Name)));
            if (((o.Any != null) 
                        || (o.Any == null))) {
                base.WriteElementLiteral(o.Any, @"", null, false, true);
            }
            else {
                throw this.CreateInvalidAnyTypeException(o.Any);
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes a simple item whose data lives wholly in its Name and Value attributes. The
        /// element gets no child content.
        /// </summary>
        private void Write7_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            }
            base.WriteAttribute(@"Name", @"", ((string)(o.Name)));
            base.WriteAttribute(@"Value", @"", ((string)(o.Value)));
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Writes an analytics engine configuration: extra attributes first, then one
        /// "AnalyticsModule" element per Config through the shared Config writer, then the optional
        /// Extension. A null module array writes no modules.
        /// </summary>
        private void Write59_AnalyticsEngineConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] anyAttrArray784 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((anyAttrArray784 != null)) {
                for (int anyAttrArrayIndex784 = 0; (anyAttrArrayIndex784 < anyAttrArray784.Length); anyAttrArrayIndex784++) {
                    System.Xml.XmlAttribute anyAttr784 = anyAttrArray784[anyAttrArrayIndex784];
                    base.WriteXmlAttribute(anyAttr784, o);
                }
            }
            Ion.Services.Web.OnVif.Common.Config[] a66 = ((Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((a66 != null)) {
                for (int ia66 = 0; (ia66 < a66.Length); ia66++) {
                    this.Write11_Config(@"AnalyticsModule", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Config)(a66[ia66])), false, false);
                }
            }
            this.Write58_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)(o.Extension)), false, false);
            base.WriteEndElement(o);
        }

        /// <summary>
        /// The engine configuration extension holds only the literal elements in Any, which are
        /// written in array order.
        /// </summary>
        private void Write58_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                base.WriteXsiType(@"AnalyticsEngineConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] anyArray829 = ((System.Xml.XmlElement[])(o.Any));
            if ((anyArray829 != null)) {
                for (int anyArrayIndex829 = 0; (anyArrayIndex829 < anyArray829.Length); anyArrayIndex829++) {
                    if (((anyArray829[anyArrayIndex829] != null) 
                                || (anyArray829[anyArrayIndex829] == null))) {
                        base.WriteElementLiteral(anyArray829[anyArrayIndex829], @"", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(anyArray829[anyArrayIndex829]);
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// No per-type callbacks are registered, so every element is written by the explicit
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

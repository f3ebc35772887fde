/*
 * Turns a GetCompatibleVideoAnalyticsConfigurationsResponse object into ONVIF XML by walking its
 * object graph with one writer method per type. Write75_Item starts the document and hands the
 * root to Write74_Item, which emits one Configurations element per array entry. Each level then
 * calls the method for its children in a fixed order, down through analytics modules and rules,
 * their Config entries, their ItemList parameters and the free-form extension elements. Every
 * method has the same shape: skip a null object, check the exact runtime type, open the element,
 * write attributes, write children, close the element. All shared state is the base
 * XmlSerializationWriter's output writer, so the calls must nest in exactly this order.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoAnalyticsConfigurationsResponse {
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Derives from XmlSerializationWriter, whose output writer and helper methods hold all the
    /// state that the methods below share.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterGetCompatibleVideoAnalyticsConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point for one document, and the XML declaration is written first. A null
        /// root still produces an empty GetCompatibleVideoAnalyticsConfigurationsResponse element,
        /// so the output is a well-formed document. A non-null argument of any other type fails the
        /// cast below with InvalidCastException, and a subclass passes the cast but is rejected by
        /// the type check in Write74_Item.
        /// </summary>
        public void Write75_Item(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"GetCompatibleVideoAnalyticsConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Called after the null check and just before the root is written, so it applies to
            // the root element.
            this.TopLevelElement();
            this.Write74_Item(@"GetCompatibleVideoAnalyticsConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response root. Every caller in this file passes isNullable and needType as
        /// false, so a null object writes nothing and no xsi:type attribute is ever added.
        /// </summary>
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, only the declared class itself is accepted, and a derived
            // object throws instead of being written without its type information. The same check
            // appears in each method below.
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // Configurations is written as repeated sibling elements with no wrapper, so an array
            // of three entries gives three Configurations elements directly under the root. A null
            // array writes no children, and null entries are dropped because the call passes
            // isNullable false.
            global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[] a_0 = ((global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(((global::System.Array)(o.Configurations))));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    this.Write73_VideoAnalyticsConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration)(a_0[ia_0])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one VideoAnalyticsConfiguration. Its child elements use the ONVIF schema
        /// namespace, while its own element name and namespace come from the caller.
        /// </summary>
        private void Write73_VideoAnalyticsConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // The element name and namespace come from the arguments, so the same method serves
            // any element declared with this type.
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"VideoAnalyticsConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // The token attribute and the AnyAttr extras are written straight after the start tag
            // because an XML writer accepts attributes only before any child content is added to
            // the element.
            this.WriteAttribute(@"token", @"", ((string)(o.@token)));
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    global::System.Xml.XmlAttribute attr = a_0[ia_0];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Child elements follow the sequence Name, UseCount, AnalyticsEngineConfiguration,
            // RuleEngineConfiguration, then the extension elements. Reordering these calls changes
            // the element order in the output.
            this.WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is formatted with XmlConvert, which uses the culture-independent XML number
            // format, so 12 becomes "12" and -5 becomes "-5" whatever the current culture. It is
            // written raw because digits need no escaping.
            this.WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)(o.UseCount))));
            // A null AnalyticsEngineConfiguration or RuleEngineConfiguration is left out of the
            // output entirely, since isNullable is false.
            this.Write59_AnalyticsEngineConfiguration(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration)(o.AnalyticsEngineConfiguration)), false, false);
            this.Write72_RuleEngineConfiguration(@"RuleEngineConfiguration", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RuleEngineConfiguration)(o.RuleEngineConfiguration)), false, false);
            // Extension elements held as XmlElement objects are written into the output as literal
            // nodes after all the typed children.
            global::System.Xml.XmlElement[] a_8 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_8 != null)) {
                for (int ia_8 = 0; (ia_8 < a_8.Length); ia_8++) {
                    if (((a_8[ia_8] != null) 
                                || (a_8[ia_8] == null))) {
                        this.WriteElementLiteral(a_8[ia_8], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_8[ia_8]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a rule engine configuration in this order: extra attributes, then one Rule
        /// element per Config entry, then the optional Extension.
        /// </summary>
        private void Write72_RuleEngineConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RuleEngineConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"RuleEngineConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    global::System.Xml.XmlAttribute attr = a_0[ia_0];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Rule entries share Write11_Config with AnalyticsModule entries, and only the element
            // name passed in differs.
            global::Ion.Services.Web.OnVif.Common.Config[] a_1 = ((global::Ion.Services.Web.OnVif.Common.Config[])(o.Rule));
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    this.Write11_Config(@"Rule", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Config)(a_1[ia_1])), false, false);
                }
            }
            this.Write71_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the rule engine extension, whose only content is its list of free-form XmlElement
        /// children. A null Any array yields an empty Extension element.
        /// </summary>
        private void Write71_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"RuleEngineConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlElement[] a_0 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    if (((a_0[ia_0] != null) 
                                || (a_0[ia_0] == null))) {
                        this.WriteElementLiteral(a_0[ia_0], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_0[ia_0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one Config as Name and Type attributes followed by a single Parameters child.
        /// </summary>
        private void Write11_Config(string n, string ns, global::Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Config))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"Config", @"http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute(@"Name", @"", ((string)(o.@Name)));
            // Type is a qualified name. FromXmlQualifiedName turns it into prefixed text by
            // resolving its namespace against the writer, which is why it goes through the writer
            // instead of being written as a plain string.
            this.WriteAttribute(@"Type", @"", this.FromXmlQualifiedName(o.@Type));
            // A null Parameters list is left out, so the Config element then carries only its
            // attributes.
            this.Write10_ItemList(@"Parameters", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemList)(o.Parameters)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemList in schema order: extra attributes, every SimpleItem, every
        /// ElementItem, then the optional Extension.
        /// </summary>
        private void Write10_ItemList(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemList))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"ItemList", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    global::System.Xml.XmlAttribute attr = a_0[ia_0];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // SimpleItem and ElementItem entries are written as flat runs of repeated elements.
            // All SimpleItem elements come before any ElementItem element.
            global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_1 = ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.SimpleItem));
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    this.Write7_ItemListSimpleItem(@"SimpleItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem)(a_1[ia_1])), false, false);
                }
            }
            global::Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_2 = ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.ElementItem));
            if ((a_2 != null)) {
                for (int ia_2 = 0; (ia_2 < a_2.Length); ia_2++) {
                    this.Write8_ItemListElementItem(@"ElementItem", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListElementItem)(a_2[ia_2])), false, false);
                }
            }
            this.Write9_ItemListExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ItemListExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the ItemList extension, which consists only of its free-form child elements.
        /// </summary>
        private void Write9_ItemListExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"ItemListExtension", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlElement[] a_0 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    if (((a_0[ia_0] != null) 
                                || (a_0[ia_0] == null))) {
                        this.WriteElementLiteral(a_0[ia_0], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_0[ia_0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ElementItem as a Name attribute plus a single arbitrary child element taken
        /// from Any.
        /// </summary>
        private void Write8_ItemListElementItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListElementItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute(@"Name", @"", ((string)(o.Name)));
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
        /// SimpleItem has attributes only. Name and Value are written with no child content, so the
        /// element closes empty.
        /// </summary>
        private void Write7_ItemListSimpleItem(string n, string ns, global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ItemListSimpleItem))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute(@"Name", @"", ((string)(o.Name)));
            this.WriteAttribute(@"Value", @"", ((string)(o.Value)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an analytics engine configuration in this order: extra attributes, one
        /// AnalyticsModule element per Config entry, then the optional Extension.
        /// </summary>
        private void Write59_AnalyticsEngineConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"AnalyticsEngineConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    global::System.Xml.XmlAttribute attr = a_0[ia_0];
                    this.WriteXmlAttribute(attr, o);
                }
            }
            global::Ion.Services.Web.OnVif.Common.Config[] a_1 = ((global::Ion.Services.Web.OnVif.Common.Config[])(o.AnalyticsModule));
            if ((a_1 != null)) {
                for (int ia_1 = 0; (ia_1 < a_1.Length); ia_1++) {
                    this.Write11_Config(@"AnalyticsModule", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Config)(a_1[ia_1])), false, false);
                }
            }
            this.Write58_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Has the same shape as the rule engine extension writer: the extension's free-form child
        /// elements and nothing else.
        /// </summary>
        private void Write58_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"AnalyticsEngineConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlElement[] a_0 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    if (((a_0[ia_0] != null) 
                                || (a_0[ia_0] == null))) {
                        this.WriteElementLiteral(a_0[ia_0], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_0[ia_0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Registers no callbacks, because every type in this graph is written by the direct method
        /// calls above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

#pragma warning restore 1591

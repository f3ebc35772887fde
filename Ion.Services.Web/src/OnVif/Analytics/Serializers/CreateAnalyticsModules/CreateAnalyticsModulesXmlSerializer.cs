/*
 * Converts the analytics CreateAnalyticsModules request object to and from XML on top of the
 * XmlSerializer framework's writer and reader base classes. The writer walks the object graph from
 * the top down. CreateAnalyticsModules writes its token and each Config, each Config writes its
 * ItemList, and each ItemList writes loose attributes and its SimpleItem, ElementItem and
 * Extension children. The reader follows the same path in reverse, matching element and attribute
 * names by reference against strings that InitIDs puts into the reader's name table.
 * CreateAnalyticsModulesSerializer plugs this reader and writer into XmlSerializer, and
 * XmlSerializerContract publishes that serializer and the names of the entry methods, keyed by
 * type.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.CreateAnalyticsModules {
    /// <summary>
    /// Writes a CreateAnalyticsModules tree as XML. Each WriteN method emits one element and hands
    /// its child elements to a lower-numbered method. Every caller passes needType false, so only
    /// objects of the exact declared runtime types can be written.
    /// </summary>
    public class XmlSerializationWriterCreateAnalyticsModules : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point: it starts the document and then writes the root element in the
        /// analytics namespace. A null object produces an empty CreateAnalyticsModules element
        /// instead of an exception. An object of any other class fails at the cast below.
        /// </summary>
        public void Write8_CreateAnalyticsModules(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("CreateAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write7_CreateAnalyticsModules("CreateAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one CreateAnalyticsModules element: the ConfigurationToken child first, then one
        /// AnalyticsModule element per array entry. Because isNullable is false, a null object
        /// writes nothing at all rather than an xsi:nil element.
        /// </summary>
        private void Write7_CreateAnalyticsModules(string n, string ns, Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, a subclass of CreateAnalyticsModules is rejected with an
            // exception rather than written with an xsi:type, so only the exact class passes.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            this.WriteElementString("ConfigurationToken", "http://www.onvif.org/ver20/analytics/wsdl", o.@ConfigurationToken);
            // A null AnalyticsModule array writes no module elements. Entries are written in index
            // order, so three configs give three sibling AnalyticsModule elements. A null entry
            // inside the array is skipped silently because Write6_Config is called with isNullable
            // false.
            Ion.Services.Web.OnVif.Common.Config[] a1 = ((Ion.Services.Web.OnVif.Common.Config[])(o.@AnalyticsModule));
            if ((a1 != null)) {
                for (int i = 0; (i < a1.Length); i = (i + 1)) {
                    this.Write6_Config("AnalyticsModule", "http://www.onvif.org/ver20/analytics/wsdl", a1[i], false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a Config under the element name the caller passes. Name and Type become
        /// attributes, and Parameters becomes the only child, written in the ver10 schema namespace
        /// rather than the analytics namespace.
        /// </summary>
        private void Write6_Config(string n, string ns, Ion.Services.Web.OnVif.Common.Config o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // As in the other writers, an instance of a subclass of Config throws here instead of
            // being written.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.Config)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("Config", "http://www.onvif.org/ver10/schema");
            }
            // The attributes go out before the Parameters child because an XML writer cannot add
            // attributes to an element once its content has begun.
            this.WriteAttribute("Name", "", o.@Name);
            // Type holds an XmlQualifiedName, and FromXmlQualifiedName turns it into the prefixed
            // text form expected in an attribute value.
            this.WriteAttribute("Type", "", this.FromXmlQualifiedName(o.@Type));
            this.Write5_ItemList("Parameters", "http://www.onvif.org/ver10/schema", o.@Parameters, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemList in a fixed order: the loose attributes held in AnyAttr, then all
        /// SimpleItem children, then all ElementItem children, then the optional Extension. The two
        /// item lists are separate arrays, so the output always groups SimpleItems before
        /// ElementItems.
        /// </summary>
        private void Write5_ItemList(string n, string ns, Ion.Services.Web.OnVif.Common.ItemList o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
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
            // Extra attributes are copied as XmlAttribute nodes onto the current element. This
            // loop has to run before the child loops below, since attributes cannot follow element
            // content.
            System.Xml.XmlAttribute[] a5 = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a5 != null)) {
                for (int i = 0; (i < a5.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute a6 = a5[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(a6)), o);
                }
            }
            // Each SimpleItem becomes an element that carries Name and Value attributes; null
            // entries are skipped because isNullable is false.
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a7 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(o.@SimpleItem));
            if ((a7 != null)) {
                for (int i = 0; (i < a7.Length); i = (i + 1)) {
                    this.Write2_ItemListSimpleItem("SimpleItem", "http://www.onvif.org/ver10/schema", a7[i], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a8 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(o.@ElementItem));
            if ((a8 != null)) {
                for (int i = 0; (i < a8.Length); i = (i + 1)) {
                    this.Write3_ItemListElementItem("ElementItem", "http://www.onvif.org/ver10/schema", a8[i], false, false);
                }
            }
            // A null Extension writes nothing, again because isNullable is false.
            this.Write4_ItemListExtension("Extension", "http://www.onvif.org/ver10/schema", o.@Extension, false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ItemListExtension element whose content is the arbitrary XmlElement nodes held
        /// in Any, copied literally in array order.
        /// </summary>
        private void Write4_ItemListExtension(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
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
            System.Xml.XmlElement[] a9 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a9 != null)) {
                for (int ia = 0; (ia < a9.Length); ia = (ia + 1)) {
                    if (((a9[ia] != null) 
                                || (a9[ia] == null))) {
                        // With the any flag set to true, the node is written under its own element
                        // name rather than under a name supplied here.
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a9[ia])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a9[ia]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an ElementItem: its Name attribute, then the single XmlElement held in Any as
        /// literal content.
        /// </summary>
        private void Write3_ItemListElementItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListElementItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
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
            this.WriteAttribute("Name", "", o.@Name);
            if (((o.@Any != null) 
                        || (o.@Any == null))) {
                this.WriteElementLiteral(((System.Xml.XmlNode)(o.@Any)), "", null, false, true);
            }
            else {
                throw this.CreateInvalidAnyTypeException(o.@Any);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a SimpleItem as an element that carries only the Name and Value attributes and
        /// has no child content.
        /// </summary>
        private void Write2_ItemListSimpleItem(string n, string ns, Ion.Services.Web.OnVif.Common.ItemListSimpleItem o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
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
            this.WriteAttribute("Name", "", o.@Name);
            this.WriteAttribute("Value", "", o.@Value);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// No writer callbacks are registered; the override exists because the base class declares
        /// this method abstract.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

    /// <summary>
    /// Reads CreateAnalyticsModules XML back into objects. Each ReadN method consumes exactly one
    /// element, from its start tag through its end tag. It leaves the reader on the following node
    /// so that the caller's loop can continue.
    /// </summary>
    public class XmlSerializationReaderCreateAnalyticsModules : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold atomized names that InitIDs fills in. They come from the same name
        /// table the reader uses, so the Read methods compare LocalName and NamespaceURI against
        /// them by reference instead of by string content.
        /// </summary>
        private string id3_Item;
        
        private string id12_SimpleItem;
        
        private string id8_Name;
        
        private string id4_ConfigurationToken;
        
        private string id10_Parameters;
        
        private string id5_AnalyticsModule;
        
        private string id9_Type;
        
        private string id14_Extension;
        
        private string id1_CreateAnalyticsModules;
        
        /// <summary>
        /// Namespace of the Config, ItemList and item elements, as distinct from id2_Item below.
        /// </summary>
        private string id7_Item;
        
        private string id6_Config;
        
        private string id16_Value;
        
        private string id11_ItemList;
        
        private string id13_ElementItem;
        
        private string id15_ItemListExtension;
        
        /// <summary>
        /// Namespace of the CreateAnalyticsModules root and its ConfigurationToken and
        /// AnalyticsModule children.
        /// </summary>
        private string id2_Item;
        
        /// <summary>
        /// Adds every name and namespace to the reader's own name table and keeps the instances it
        /// returns. If these came from a different table, every reference comparison below would
        /// fail and all content would be treated as unknown.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id12_SimpleItem = this.Reader.NameTable.Add("SimpleItem");
            this.id8_Name = this.Reader.NameTable.Add("Name");
            this.id4_ConfigurationToken = this.Reader.NameTable.Add("ConfigurationToken");
            this.id10_Parameters = this.Reader.NameTable.Add("Parameters");
            this.id5_AnalyticsModule = this.Reader.NameTable.Add("AnalyticsModule");
            this.id9_Type = this.Reader.NameTable.Add("Type");
            this.id14_Extension = this.Reader.NameTable.Add("Extension");
            this.id1_CreateAnalyticsModules = this.Reader.NameTable.Add("CreateAnalyticsModules");
            this.id7_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id6_Config = this.Reader.NameTable.Add("Config");
            this.id16_Value = this.Reader.NameTable.Add("Value");
            this.id11_ItemList = this.Reader.NameTable.Add("ItemList");
            this.id13_ElementItem = this.Reader.NameTable.Add("ElementItem");
            this.id15_ItemListExtension = this.Reader.NameTable.Add("ItemListExtension");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// Public entry point. MoveToContent skips the XML declaration, whitespace and comments.
        /// The root must then be CreateAnalyticsModules in the analytics namespace: a different
        /// element throws, while a non-element node is reported as unknown and the method returns
        /// null.
        /// </summary>
        public object Read8_CreateAnalyticsModules() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_CreateAnalyticsModules)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    // isNullable false means xsi:nil is not honoured at the root, and checkType
                    // true makes Read7 validate any xsi:type.
                    o = this.Read7_CreateAnalyticsModules(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:CreateAnalyticsModules");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds one CreateAnalyticsModules from the current element. It checks the xsi:type,
        /// reports stray attributes and then loops over the children. ConfigurationToken is taken
        /// at most once, and every AnalyticsModule is collected into a growing buffer that is
        /// trimmed to size at the end.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules Read7_CreateAnalyticsModules(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // An xsi:type is accepted only if its name and namespace are the same atomized
            // instances as id3_Item and id2_Item; any other declared type throws.
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.@Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.@Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // isNull can only be true when isNullable is set, and every caller in this class
            // passes false.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules o = new Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules();
            Ion.Services.Web.OnVif.Common.Config[] a2_AnalyticsModule = null;
            int ia2_AnalyticsModule = 0;
            // paramsRead tracks members that may occur only once. Slot 0 is ConfigurationToken, so
            // a second ConfigurationToken element falls through to the unknown-node branch instead
            // of overwriting the first.
            bool[] paramsRead = new bool[2];
            // Every attribute other than a namespace declaration is reported as unknown, because
            // this element carries its data only in child elements.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the attribute loop to the element itself, so that
            // IsEmptyElement and ReadStartElement act on the element.
            this.Reader.MoveToElement();
            // A self-closing element has no children. Skip consumes it, and the untouched buffer
            // trims to null, so AnalyticsModule ends up null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(a2_AnalyticsModule, ia2_AnalyticsModule, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            // The iteration counter and the starting reader count let CheckReaderCount detect a
            // loop pass that does not advance the reader, which would otherwise spin forever.
            int readerCount10 = this.ReaderCount;
            // The loop stops at the parent's end tag or at the end of input.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_ConfigurationToken)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.@ConfigurationToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((((object)(this.Reader.LocalName) == (object)(this.id5_AnalyticsModule)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // EnsureArrayIndex returns the same buffer, or a larger copy once the
                        // index reaches its length, so the assignment below always has room. The
                        // index counts the modules actually read.
                        a2_AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.EnsureArrayIndex(a2_AnalyticsModule, ia2_AnalyticsModule, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a2_AnalyticsModule[ia2_AnalyticsModule++] = this.Read6_Config(false, true);
                    }
                    else {
                        // Any other child element, such as a second ConfigurationToken, goes to
                        // the base class's unknown-node handling, which consumes it so that the
                        // loop advances.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/wsdl:AnalyticsModule");
                    }
                }
                else {
                    // Text or other non-element content between the children is reported in the
                    // same way.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/wsdl:AnalyticsModule");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            // Trims the buffer to the number of modules read: two AnalyticsModule children give an
            // array of length 2, and none leaves the property null.
            o.@AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(this.ShrinkArray(a2_AnalyticsModule, ia2_AnalyticsModule, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            // Consumes the closing tag so the caller's loop resumes on the next sibling.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one Config: Name and Type from attributes, each taken at most once, then at most
        /// one Parameters child parsed as an ItemList. If an xsi:type is present, it must be Config
        /// in the ver10 schema namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read6_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.@Name) != (object)(this.id6_Config)) 
                            || ((object)(xsiType.@Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Config o = new Ion.Services.Web.OnVif.Common.Config();
            // Slot 0 is Parameters, slot 1 is Name and slot 2 is Type. A second Parameters element
            // is therefore reported as unknown instead of replacing the first.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id8_Name)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.@Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id9_Type)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // ToXmlQualifiedName resolves the prefix of the attribute text against the
                    // namespaces in scope on the reader. A value such as p:Engine becomes local
                    // name Engine in whatever namespace p is bound to.
                    o.@Type = this.ToXmlQualifiedName(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)), ":Name, :Type");
                }
            }
            this.Reader.MoveToElement();
            // A self-closing Config has no body, so Parameters stays null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Parameters must be in the ver10 schema namespace; the same local name in the
                    // analytics namespace is treated as unknown.
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id10_Parameters)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@Parameters = this.Read5_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Parameters");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList. Unlike the other readers, it keeps foreign attributes: each attribute
        /// that is not a namespace declaration is turned into an XmlAttribute and collected into
        /// AnyAttr. SimpleItem and ElementItem children may repeat and interleave, each going into
        /// its own buffer, while Extension is taken only once.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read5_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.@Name) != (object)(this.id11_ItemList)) 
                            || ((object)(xsiType.@Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemList o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a7_SimpleItem = null;
            int ia7_SimpleItem = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a8_ElementItem = null;
            int ia8_ElementItem = 0;
            System.Xml.XmlAttribute[] a = null;
            int ia = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode builds a standalone XmlAttribute from the attribute the
                    // reader is positioned on, so it can still be stored after the reader moves
                    // on.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a, ia, typeof(System.Xml.XmlAttribute))));
                    a[ia++] = attr;
                }
            }
            o.@SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(a7_SimpleItem, ia7_SimpleItem, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.@ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(a8_ElementItem, ia8_ElementItem, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // For a self-closing element the arrays are finalized from what was gathered so far,
            // and only AnyAttr can be non-empty at that point. For example, an empty ItemList with
            // one extra attribute gives AnyAttr of length 1 and null item arrays.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(a7_SimpleItem, ia7_SimpleItem, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.@ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(a8_ElementItem, ia8_ElementItem, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations16 = 0;
            int readerCount16 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A SimpleItem or ElementItem in any other namespace is reported as unknown.
                    if ((((object)(this.Reader.LocalName) == (object)(this.id12_SimpleItem)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        a7_SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.EnsureArrayIndex(a7_SimpleItem, ia7_SimpleItem, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a7_SimpleItem[ia7_SimpleItem++] = this.Read2_ItemListSimpleItem(false, true);
                    }
                    else if ((((object)(this.Reader.LocalName) == (object)(this.id13_ElementItem)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        a8_ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.EnsureArrayIndex(a8_ElementItem, ia8_ElementItem, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a8_ElementItem[ia8_ElementItem++] = this.Read3_ItemListElementItem(false, true);
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id14_Extension)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@Extension = this.Read4_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations16, ref readerCount16);
            }
            // Final trim of the buffers. SimpleItem, ElementItem, SimpleItem in that order give a
            // SimpleItem array of length 2 and an ElementItem array of length 1, and their
            // relative order is not kept.
            o.@SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(this.ShrinkArray(a7_SimpleItem, ia7_SimpleItem, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.@ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(this.ShrinkArray(a8_ElementItem, ia8_ElementItem, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemListExtension by capturing every child element, whatever its name or
        /// namespace, as an XmlElement in Any. Attributes are reported as unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read4_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.@Name) != (object)(this.id15_ItemListExtension)) 
                            || ((object)(xsiType.@Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListExtension o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a9_Any = null;
            int ia9_Any = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a9_Any, ia9_Any, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount18 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a9_Any = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a9_Any, ia9_Any, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) consumes the whole child subtree, which is what advances
                    // the reader for the next pass.
                    a9_Any[ia9_Any++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content such as text is reported and skipped.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations18, ref readerCount18);
            }
            o.@Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a9_Any, ia9_Any, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ElementItem: the Name attribute once, then its child elements captured as
        /// XmlElement. Each child replaces the previous value of Any, so with several children only
        /// the last one is kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read3_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.@Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.@Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[1] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id8_Name)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.@Name = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)), ":Name");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    o.@Any = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SimpleItem, whose data lives entirely in its Name and Value attributes. Any body
        /// content, element or text, is reported as unknown and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read2_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.@Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.@Namespace) != (object)(this.id7_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            // Here slot 0 is Name and slot 1 is Value, whereas Config stores Name in slot 1.
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id8_Name)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.@Name = this.Reader.Value;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && ((object)(this.Reader.LocalName) == (object)(this.id16_Value)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.@Value = this.Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)), ":Name, :Value");
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations22 = 0;
            int readerCount22 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations22, ref readerCount22);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No reader callbacks are registered; the override is required by the abstract base class.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

    /// <summary>
    /// Base class for the typed serializer: it supplies the reader and writer of this namespace to
    /// XmlSerializer. The Serialize and Deserialize overrides in derived classes can therefore cast
    /// to these exact types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderCreateAnalyticsModules();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterCreateAnalyticsModules();
        }
    }

    /// <summary>
    /// XmlSerializer bound to the CreateAnalyticsModules root element only.
    /// </summary>
    public sealed class CreateAnalyticsModulesSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Checks only that the reader is at a start tag named CreateAnalyticsModules in the
        /// analytics namespace. IsStartElement first moves past whitespace and comments.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("CreateAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// The cast relies on the writer coming from CreateWriter in the base class; a writer of
        /// any other type throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterCreateAnalyticsModules)(writer)).Write8_CreateAnalyticsModules(objectToSerialize);
        }
        
        /// <summary>
        /// Like Read8_CreateAnalyticsModules, this returns null when the first content node of the
        /// input is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderCreateAnalyticsModules)(reader)).Read8_CreateAnalyticsModules();
        }
    }

    /// <summary>
    /// Exposes this serializer to XmlSerializer's lookup. It covers one type,
    /// CreateAnalyticsModules, and one key string that maps it to its read method, its write method
    /// and its typed serializer.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Lookup tables that the properties below build on first access and reuse afterwards.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so no parsing state is shared between callers; the
        /// Writer property below does the same for writing.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderCreateAnalyticsModules();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterCreateAnalyticsModules();
            }
        }
        
        /// <summary>
        /// Built on first use and cached. The key, which WriteMethods and TypedSerializers share,
        /// names the type together with the root namespace. The value is the name of the reader's
        /// public entry method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read8_CreateAnalyticsModules";
                    // Stores the new table only if none has been stored in the meantime, so an
                    // existing table is kept.
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write8_CreateAnalyticsModules";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Unlike the two tables above, this table maps the key to a serializer
                    // instance rather than to a method name.
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules:http://www.onvif.org/ver20/analytics/wsdl::False:", new CreateAnalyticsModulesSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact CreateAnalyticsModules type is reported as supported; subclasses return
        /// false, which matches the writer's exact-type checks.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the supported type and null for any other
        /// type, so callers must handle null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModules))) {
                return new CreateAnalyticsModulesSerializer();
            }
            return null;
        }
    }
}

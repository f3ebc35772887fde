/*
 * Converts DeleteRules objects to and from XML in the ONVIF analytics WSDL namespace: a
 * ConfigurationToken element followed by zero or more RuleName elements. Write3_DeleteRules and
 * Read3_DeleteRules are the entry points, each delegating the element body to a Write2 or Read2
 * method. XmlSerializer1 creates the matching writer and reader, and DeleteRulesSerializer casts
 * them back to call those entry points. XmlSerializerContract exposes the same pieces through
 * cached tables keyed by one type-and-namespace string. Reading relies on InitIDs having filled
 * the id fields from the reader's name table first.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.DeleteRules {
    using System;
    using System.Xml.Serialization; 
    
    
    public class XmlSerializationWriterDeleteRules : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null input yields an empty DeleteRules root tag. A non-null input must be a
        /// DeleteRules, or the cast throws.
        /// </summary>
        public void Write3_DeleteRules(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("DeleteRules", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write2_DeleteRules("DeleteRules", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.DeleteRules)(o)), false, false);
        }
        
        private void Write2_DeleteRules(string n, string ns, Ion.Services.Web.OnVif.Analytics.DeleteRules o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Only the exact DeleteRules type is written; a derived instance raises an
            // unknown-type exception.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Analytics.DeleteRules))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // Writes the token before the rule names. A null token emits nothing, because
            // WriteElementString skips null values.
            this.WriteElementString("ConfigurationToken", "http://www.onvif.org/ver20/analytics/wsdl", o.ConfigurationToken);
            // Rule names are written as repeated RuleName siblings with no wrapper. For example,
            // {"r1","r2"} yields two elements, and a null array yields none.
            string[] a1 = ((string[])(o.RuleName));
            if ((a1 != null)) {
                for (int i2 = 0; (i2 < a1.Length); i2++) {
                    this.WriteElementString("RuleName", "http://www.onvif.org/ver20/analytics/wsdl", a1[i2]);
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    public class XmlSerializationReaderDeleteRules : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// A DeleteRules root is parsed, any other element throws, and a non-element node goes to
        /// UnknownNode with a null result.
        /// </summary>
        public object Read3_DeleteRules() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality works because both sides are atomized in the reader's name
                // table.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_DeleteRules) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_DeleteRules(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:DeleteRules");
            }
            return o;
        }
        
        /// <summary>
        /// If checkType is set and an xsi:type attribute is present, its name and namespace must
        /// equal id3_Item and id2_Item, or the read throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.DeleteRules Read2_DeleteRules(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.DeleteRules o;
            o = new Ion.Services.Web.OnVif.Analytics.DeleteRules();
            // Rule names collect in a_3_0, with ca_3_0 counting the filled slots. The array can be
            // longer than the count until ShrinkArray trims it.
            string[] a_3_0 = ((string[])(null));
            int ca_3_0 = 0;
            // Slot 0 marks ConfigurationToken as read, so a repeated token is not taken again.
            bool[] paramsRead = new bool[2];
            // Non-namespace attributes are reported to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing DeleteRules has no children. ShrinkArray with isNullable true turns
            // the untouched null buffer into a null RuleName rather than an empty array.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.RuleName = ((string[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            // CheckReaderCount uses these to end the loop when an iteration leaves the reader in
            // place.
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Once a token is read, a repeated ConfigurationToken fails here and is not a
                    // RuleName, so it falls through to UnknownNode and the first value is kept.
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_ConfigurationToken) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.ConfigurationToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((object)(this.Reader.LocalName) == (object)(this.id5_RuleName) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex enlarges the buffer when ca_3_0 reaches its length, and
                        // the name is stored at ca_3_0 before the count advances. Example: names
                        // x, y and z leave ca_3_0 at 3, and ShrinkArray returns {x, y, z}.
                        a_3_0 = ((string[])(this.EnsureArrayIndex(a_3_0, ca_3_0, typeof(string))));
                        a_3_0[ca_3_0++] = this.Reader.ReadElementString();
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/" +
                                "wsdl:RuleName");
                    }
                }
                else {
                    // Text and other non-element nodes among the children are consumed by
                    // UnknownNode.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/" +
                            "wsdl:RuleName");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Fixes RuleName to exactly the names read, or null if there were none.
            o.RuleName = ((string[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
            // Consumes the DeleteRules end tag so the reader sits after the element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        private string id3_Item;
        
        private string id1_DeleteRules;
        
        private string id4_ConfigurationToken;
        
        private string id5_RuleName;
        
        private string id2_Item;
        
        /// <summary>
        /// Adds each expected name and the namespace to the reader's name table and keeps the
        /// returned instances for the identity comparisons.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add("");
            this.id1_DeleteRules = Reader.NameTable.Add("DeleteRules");
            this.id4_ConfigurationToken = Reader.NameTable.Add("ConfigurationToken");
            this.id5_RuleName = Reader.NameTable.Add("RuleName");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// This reader and writer are the types DeleteRulesSerializer casts to; changing one side
        /// alone breaks those casts.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderDeleteRules();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterDeleteRules();
        }
    }
    
    public sealed class DeleteRulesSerializer : XmlSerializer1 {
        
        /// <summary>
        /// True only when the next content is a DeleteRules start element in the analytics
        /// namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("DeleteRules", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// The writer must be the one produced by CreateWriter, or the cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterDeleteRules)(writer)).Write3_DeleteRules(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderDeleteRules)(reader)).Read3_DeleteRules();
        }
    }
    
    /// <summary>
    /// The read, write and serializer tables share one key string and are each built once, then
    /// returned from the cached field.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader is returned per access; the same holds for Writer below.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderDeleteRules();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterDeleteRules();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.DeleteRules:http://www.onvif.org/ver20/analytics/wsdl" +
                        "::False:"] = "Read3_DeleteRules";
                    // Checking again before assigning keeps a table already stored, so later
                    // callers see a single table.
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.DeleteRules:http://www.onvif.org/ver20/analytics/wsdl" +
                        "::False:"] = "Write3_DeleteRules";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add runs on a freshly created table, so its one key is never a duplicate
                    // there.
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.DeleteRules:http://www.onvif.org/ver20/analytics/wsdl" +
                            "::False:", new DeleteRulesSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact DeleteRules type returns true.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.DeleteRules))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new DeleteRulesSerializer per call for DeleteRules, and null for any other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.DeleteRules))) {
                return new DeleteRulesSerializer();
            }
            return null;
        }
    }
}

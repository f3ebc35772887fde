/*
 * Converts DeleteAnalyticsModules objects to and from XML in the ONVIF analytics WSDL namespace:
 * one ConfigurationToken element followed by any number of AnalyticsModuleName elements. The
 * writer and reader classes do the element work. XmlSerializer1 pairs them so that
 * DeleteAnalyticsModulesSerializer can cast what it receives in Serialize and Deserialize.
 * XmlSerializerContract offers the same pair, method names and serializer through tables keyed by
 * one type-and-namespace string. The reader's name checks depend on InitIDs having filled its id
 * fields before any Read method runs.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.DeleteAnalyticsModules {
    using System;
    using System.Xml.Serialization;
    
    public class XmlSerializationWriterDeleteAnalyticsModules : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object still yields a document with an empty root tag. A non-null object must be
        /// a DeleteAnalyticsModules, or the cast throws an InvalidCastException.
        /// </summary>
        public void Write3_DeleteAnalyticsModules(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("DeleteAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write2_DeleteAnalyticsModules("DeleteAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules)(o)), false, false);
        }
        
        private void Write2_DeleteAnalyticsModules(string n, string ns, Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Root writes pass needType false, so a derived instance raises an unknown-type
            // exception instead of being written as its base.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            // A null ConfigurationToken produces no element, because WriteElementString skips null
            // values.
            this.WriteElementString("ConfigurationToken", "http://www.onvif.org/ver20/analytics/wsdl", o.ConfigurationToken);
            // Each entry becomes its own AnalyticsModuleName sibling with no wrapper. For example,
            // {"a","b"} writes two elements in that order, and a null array writes none.
            string[] a1 = ((string[])(o.AnalyticsModuleName));
            if ((a1 != null)) {
                for (int i2 = 0; (i2 < a1.Length); i2++) {
                    this.WriteElementString("AnalyticsModuleName", "http://www.onvif.org/ver20/analytics/wsdl", a1[i2]);
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    public class XmlSerializationReaderDeleteAnalyticsModules : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// MoveToContent skips the declaration and whitespace. A matching root is parsed, any other
        /// element throws, and a non-element position goes to UnknownNode, leaving the result null.
        /// </summary>
        public object Read3_DeleteAnalyticsModules() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference comparison works because the reader returns names atomized in the same
                // name table that InitIDs filled.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_DeleteAnalyticsModules) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_DeleteAnalyticsModules(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:DeleteAnalyticsModules");
            }
            return o;
        }
        
        /// <summary>
        /// checkType requires any xsi:type attribute to name id3_Item in the id2_Item namespace, or
        /// the read fails. isNullable lets xsi:nil yield null, but Read3 passes false.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules Read2_DeleteAnalyticsModules(bool isNullable, bool checkType) {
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
            Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules o;
            o = new Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules();
            // a_3_0 is a growable buffer of module names and ca_3_0 is how many slots are filled.
            // The buffer may be longer than the count until ShrinkArray trims it.
            string[] a_3_0 = ((string[])(null));
            int ca_3_0 = 0;
            // paramsRead[0] records that ConfigurationToken was read, so only its first occurrence
            // is kept.
            bool[] paramsRead = new bool[2];
            // Attributes other than namespace declarations are not part of the type and go to
            // UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // An empty element has no children to read. Since no names were read, ShrinkArray with
            // isNullable true leaves AnalyticsModuleName null rather than an empty array.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnalyticsModuleName = ((string[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // These counters let CheckReaderCount stop the loop if a pass fails to advance the
            // reader.
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A second ConfigurationToken fails this test, is not an AnalyticsModuleName
                    // either, and is skipped through UnknownNode, so the first value wins.
                    if (((paramsRead[0] == false) 
                                && ((object)(this.Reader.LocalName) == (object)(this.id4_ConfigurationToken) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.ConfigurationToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((object)(this.Reader.LocalName) == (object)(this.id5_AnalyticsModuleName) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex grows the buffer when ca_3_0 reaches its length. For
                        // example, token c then names a and b leave ca_3_0 at 2, and ShrinkArray
                        // returns {a, b}.
                        a_3_0 = ((string[])(this.EnsureArrayIndex(a_3_0, ca_3_0, typeof(string))));
                        a_3_0[ca_3_0++] = this.Reader.ReadElementString();
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/" +
                                "wsdl:AnalyticsModuleName");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken, http://www.onvif.org/ver20/analytics/" +
                            "wsdl:AnalyticsModuleName");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Trims the buffer to the count read. With no names read, the property stays null.
            o.AnalyticsModuleName = ((string[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        private string id1_DeleteAnalyticsModules;
        
        private string id3_Item;
        
        private string id4_ConfigurationToken;
        
        private string id5_AnalyticsModuleName;
        
        private string id2_Item;
        
        /// <summary>
        /// Adds each expected name and the namespace to the reader's name table, and keeps the
        /// returned instances for the reference comparisons above.
        /// </summary>
        protected override void InitIDs() {
            this.id1_DeleteAnalyticsModules = Reader.NameTable.Add("DeleteAnalyticsModules");
            this.id3_Item = Reader.NameTable.Add("");
            this.id4_ConfigurationToken = Reader.NameTable.Add("ConfigurationToken");
            this.id5_AnalyticsModuleName = Reader.NameTable.Add("AnalyticsModuleName");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// These two factories must stay matched with the casts in
        /// DeleteAnalyticsModulesSerializer.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderDeleteAnalyticsModules();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterDeleteAnalyticsModules();
        }
    }
    
    public sealed class DeleteAnalyticsModulesSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the reader is at, or can move past whitespace to, a
        /// DeleteAnalyticsModules start element in the analytics namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("DeleteAnalyticsModules", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// The writer is expected to come from CreateWriter; any other writer type makes the cast
        /// throw.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterDeleteAnalyticsModules)(writer)).Write3_DeleteAnalyticsModules(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderDeleteAnalyticsModules)(reader)).Read3_DeleteAnalyticsModules();
        }
    }
    
    /// <summary>
    /// All three tables share one key string. Each table is built on first access and then cached.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderDeleteAnalyticsModules();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterDeleteAnalyticsModules();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules:http://www.onvif.org/ver20/a" +
                        "nalytics/wsdl::False:"] = "Read3_DeleteAnalyticsModules";
                    // The repeated null check keeps a table stored since the first check, so later
                    // calls see one table.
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
                    _tmp["Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules:http://www.onvif.org/ver20/a" +
                        "nalytics/wsdl::False:"] = "Write3_DeleteAnalyticsModules";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules:http://www.onvif.org/v" +
                            "er20/analytics/wsdl::False:", new DeleteAnalyticsModulesSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact DeleteAnalyticsModules type returns true; derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the supported type, and null for any other
        /// type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModules))) {
                return new DeleteAnalyticsModulesSerializer();
            }
            return null;
        }
    }
}

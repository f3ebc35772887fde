/*
 * Converts the DestroyPullPoint event type to and from a DestroyPullPoint element in the
 * WS-BaseNotification namespace. The element carries only open content: the attributes held in
 * AnyAttr and the child elements held in Any. The writer emits the element and copies those nodes
 * verbatim. The reader checks the element's name and namespace, then gathers every non-xmlns
 * attribute and every child element back into the two arrays. DestroyPullPointSerializer gets its
 * reader and writer from XmlSerializer1 and casts them back to call the top-level methods, and
 * XmlSerializerContract publishes the same mapping under one shared type key.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Ion.Services.Web.OnVif.Serializers.DestroyPullPoint {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterDestroyPullPoint : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Top-level write entry: a null object still yields an empty DestroyPullPoint element. A
        /// non-null object goes through Write2 with isNullable and needType both false, so it is
        /// never written as xsi:nil and a subclass is rejected.
        /// </summary>
        public void Write3_DestroyPullPoint(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"DestroyPullPoint", @"http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            this.TopLevelElement();
            this.Write2_DestroyPullPoint(@"DestroyPullPoint", @"http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.DestroyPullPoint)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one element named n in namespace ns in this order: start tag, each AnyAttr
        /// attribute, each Any element, end tag. With isNullable false a null object writes nothing
        /// at all.
        /// </summary>
        private void Write2_DestroyPullPoint(string n, string ns, Ion.Services.Web.OnVif.Event.DestroyPullPoint o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without needType only the exact type is accepted, so a derived object throws instead
            // of being written without its extra members.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.DestroyPullPoint)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, @"http://docs.oasis-open.org/wsn/b-2");
            }
            // Attributes must be written while the start tag is still open, which is why they come
            // before any child element.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), ((object)(o)));
                }
            }
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                for (int ia0 = 0; (ia0 < a0.Length); ia0 = (ia0 + 1)) {
                    // Entries that are null or an XmlElement are copied as-is through
                    // WriteElementLiteral, and anything else throws.
                    if (((a0[ia0] == null) 
                                || (a0[ia0] is System.Xml.XmlElement))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Reads a DestroyPullPoint element back into an object. Its id fields hold strings atomized in
    /// the reader's name table by InitIDs, so every name test below is a reference comparison.
    /// </summary>
    public class XmlSerializationReaderDestroyPullPoint : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Namespace string atomized in InitIDs, used for both the element and the xsi:type check.
        /// </summary>
        private string id2_Item;
        
        /// <summary>
        /// Expected xsi:type name, compared by reference in Read2 together with id2_Item.
        /// </summary>
        private string id3_Item;

        /// <summary>
        /// Top-level read entry: skips to the first content node and reads it only if it is a
        /// DestroyPullPoint element in the expected namespace. Any other element throws. A
        /// non-element node goes to UnknownNode and null is returned.
        /// </summary>
        public object Read3_DestroyPullPoint() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)id1_DestroyPullPoint) 
                            && ((object)(this.Reader.NamespaceURI) == (object)id2_Item))) {
                    // isNullable false means xsi:nil is never consulted, and checkType true means
                    // an xsi:type attribute, if present, is validated.
                    o = this.Read2_DestroyPullPoint(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://docs.oasis-open.org/wsn/b-2:DestroyPullPoint");
            }
            return ((object)(o));
        }

        private string id1_DestroyPullPoint;

        private Ion.Services.Web.OnVif.Event.DestroyPullPoint Read2_DestroyPullPoint(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // When xsi:type is present, both its name and its namespace must match the atomized
            // ids, otherwise the element is rejected rather than read as the wrong type.
            if ((checkType 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)id3_Item) 
                            || ((object)(xsiType.Namespace) != (object)id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            // The object is created even for an element with no attributes or children, so an
            // empty element reads back as a new object rather than null.
            Ion.Services.Web.OnVif.Event.DestroyPullPoint o = new Ion.Services.Web.OnVif.Event.DestroyPullPoint();
            System.Xml.XmlElement[] a_0 = null;
            int ia_0 = 0;
            System.Xml.XmlAttribute[] a = null;
            int ia = 0;
            bool[] paramsRead = new bool[2];
            // Every attribute except namespace declarations is copied into a node owned by this
            // reader's Document and appended to a. EnsureArrayIndex grows a as ia advances.
            while (this.Reader.MoveToNextAttribute()) {
                if (!paramsRead[0]
                            && !paramsRead[1]) {
                    if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a, ia, typeof(System.Xml.XmlAttribute))));
                        a[ia++] = attr;
                    }
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
            // MoveToElement returns from the last attribute to the element itself, so
            // IsEmptyElement describes the element and not an attribute.
            this.Reader.MoveToElement();
            // A self-closing element has no content, so Skip moves past it and the arrays are
            // stored as collected.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
                return ((Ion.Services.Web.OnVif.Event.DestroyPullPoint)(o));
            }
            // Each child element becomes an XmlElement in Any, in document order, while text and
            // other node kinds go to UnknownNode. The loop stops at the closing tag, or at None if
            // input runs out.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ia_0, typeof(System.Xml.XmlElement))));
                    a_0[ia_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                // Tracks the reader's progress across iterations so the loop cannot spin without
                // the reader moving.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray cuts each buffer to the count actually filled. For example, three
            // children leave ia_0 at 3 and give an Any of length 3.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag, leaving the caller's reader just past this element.
            this.ReadEndElement();
            return ((Ion.Services.Web.OnVif.Event.DestroyPullPoint)(o));
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The three names must be atomized in this reader's own name table before Read3 runs,
        /// because its checks compare references and would never match strings from another table.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = base.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = base.Reader.NameTable.Add(@"");
            this.id1_DestroyPullPoint = base.Reader.NameTable.Add(@"DestroyPullPoint");
        }
    }
    
    /// <summary>
    /// Shared base that pairs the serializer with this namespace's reader and writer, and the casts
    /// in DestroyPullPointSerializer rely on exactly these types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderDestroyPullPoint();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterDestroyPullPoint();
        }
    }

    /// <summary>
    /// CanDeserialize only tests the current start element's name and namespace, not its content.
    /// </summary>
    public sealed class DestroyPullPointSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"DestroyPullPoint", @"http://docs.oasis-open.org/wsn/b-2");
        }
        
        /// <summary>
        /// The cast holds because the writer passed in comes from CreateWriter.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterDestroyPullPoint)(writer)).Write3_DestroyPullPoint(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderDestroyPullPoint)(reader)).Read3_DestroyPullPoint();
        }
    }

    /// <summary>
    /// Contract mapping DestroyPullPoint to its reader, writer, entry-method names and typed
    /// serializer. The same key string appears in ReadMethods, WriteMethods and TypedSerializers,
    /// so editing it in one place breaks lookups through the others.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// A fresh reader is returned on every access, and none is shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderDestroyPullPoint();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterDestroyPullPoint();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // Built on first access and cached afterwards, and the inner null check keeps
                // whichever table was stored first.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods[@"Ion.Services.Web.OnVif.Event.DestroyPullPoint:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Read3_DestroyPullPoint";
                    if ((this.readMethods == null)) {
                        this.readMethods = methods;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods[@"Ion.Services.Web.OnVif.Event.DestroyPullPoint:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Write3_DestroyPullPoint";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = methods;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                // The serializer instance placed here is reused on every later lookup by this key.
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable serializers = new System.Collections.Hashtable();
                    serializers.Add(@"Ion.Services.Web.OnVif.Event.DestroyPullPoint:http://docs.oasis-open.org/wsn/b-2::False:", new DestroyPullPointSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = serializers;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact DestroyPullPoint type is supported, so a derived type gets false here and
        /// null from GetSerializer.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.DestroyPullPoint))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.DestroyPullPoint))) {
                return new DestroyPullPointSerializer();
            }
            return null;
        }
    }
}

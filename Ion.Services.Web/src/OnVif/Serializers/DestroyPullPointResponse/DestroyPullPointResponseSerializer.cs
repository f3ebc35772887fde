/*
 * Converts the DestroyPullPointResponse event type to and from a DestroyPullPointResponse element
 * in the WS-BaseNotification namespace, whose only content is open: attributes in AnyAttr and
 * child elements in Any. Writing copies those nodes verbatim inside the element. Reading confirms
 * the element's name and namespace, then collects all non-xmlns attributes and child elements back
 * into the arrays. DestroyPullPointResponseSerializer obtains the paired reader and writer from
 * XmlSerializer1 and casts them to reach the top-level methods, and XmlSerializerContract exposes
 * the mapping under one type key shared by all its tables.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Ion.Services.Web.OnVif.Serializers.DestroyPullPointResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterDestroyPullPointResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object still produces an empty DestroyPullPointResponse element. Otherwise Write2
        /// runs with isNullable and needType false, so xsi:nil is never written and subclasses are
        /// refused.
        /// </summary>
        public void Write3_DestroyPullPointResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"DestroyPullPointResponse", @"http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            this.TopLevelElement();
            this.Write2_DestroyPullPointResponse(@"DestroyPullPointResponse", @"http://docs.oasis-open.org/wsn/b-2", ((Ion.Services.Web.OnVif.Event.DestroyPullPointResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Emits the start tag, then AnyAttr, then Any, then the end tag. A null object with
        /// isNullable false produces no output.
        /// </summary>
        private void Write2_DestroyPullPointResponse(string n, string ns, Ion.Services.Web.OnVif.Event.DestroyPullPointResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false the runtime type must equal DestroyPullPointResponse exactly, so
            // derived objects throw here.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.DestroyPullPointResponse)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, @"http://docs.oasis-open.org/wsn/b-2");
            }
            // Attributes precede children because they can only be added while the start tag is
            // open.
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
                    // A null entry or an XmlElement is written literally, and any other kind of
                    // entry throws.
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
    /// Reads a DestroyPullPointResponse element into an object. Name checks compare references to
    /// strings atomized by InitIDs, which works only because the reader returns names from that
    /// same table.
    /// </summary>
    public class XmlSerializationReaderDestroyPullPointResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Element local name, atomized in InitIDs and compared by reference in Read3.
        /// </summary>
        private string id1_DestroyPullPointResponse;
        
        /// <summary>
        /// Namespace string shared by the element check and the xsi:type check.
        /// </summary>
        private string id2_Item;

        /// <summary>
        /// Moves to the first content node. A matching element is read, a different element throws,
        /// and a non-element goes to UnknownNode, leaving the result null.
        /// </summary>
        public object Read3_DestroyPullPointResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)id1_DestroyPullPointResponse) 
                            && ((object)(this.Reader.NamespaceURI) == (object)id2_Item))) {
                    // xsi:nil is ignored because isNullable is false, but a present xsi:type is
                    // validated because checkType is true.
                    o = this.Read2_DestroyPullPointResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://docs.oasis-open.org/wsn/b-2:DestroyPullPointResponse");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Expected xsi:type name, atomized in InitIDs.
        /// </summary>
        private string id3_Item;

        private Ion.Services.Web.OnVif.Event.DestroyPullPointResponse Read2_DestroyPullPointResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // An xsi:type must match both id3_Item and id2_Item, otherwise reading stops with an
            // exception.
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
            // The object exists from here on, so the only null result from this method comes from
            // the isNull path.
            Ion.Services.Web.OnVif.Event.DestroyPullPointResponse o = new Ion.Services.Web.OnVif.Event.DestroyPullPointResponse();
            System.Xml.XmlElement[] a_0 = null;
            int ia_0 = 0;
            System.Xml.XmlAttribute[] a = null;
            int ia = 0;
            bool[] paramsRead = new bool[2];
            // Namespace declarations are skipped, and every other attribute is turned into a node
            // of this reader's Document and appended to a, which grows as needed.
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
            // Return from the attributes to the element before asking whether it is empty.
            this.Reader.MoveToElement();
            // For a self-closing element Skip steps past it, and the object returns with only the
            // attributes gathered.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
                return ((Ion.Services.Web.OnVif.Event.DestroyPullPointResponse)(o));
            }
            // Reads children until the end tag or end of input. Elements are appended to Any in
            // order, and any other node goes to UnknownNode.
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
                // Guards the loop against iterating while the reader makes no progress.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Both arrays are trimmed to the counts ia and ia_0 before being stored. For example,
            // one attribute and two children give lengths 1 and 2.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a, ia, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ia_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the end tag so the reader is left after this element.
            this.ReadEndElement();
            return ((Ion.Services.Web.OnVif.Event.DestroyPullPointResponse)(o));
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Fills the id fields from the reader's name table. This must happen before reading, since
        /// every comparison in Read3 and Read2 is by reference.
        /// </summary>
        protected override void InitIDs() {
            this.id1_DestroyPullPointResponse = base.Reader.NameTable.Add(@"DestroyPullPointResponse");
            this.id2_Item = base.Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = base.Reader.NameTable.Add(@"");
        }
    }
    
    /// <summary>
    /// Base that supplies the matching reader and writer types which
    /// DestroyPullPointResponseSerializer casts to.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderDestroyPullPointResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterDestroyPullPointResponse();
        }
    }

    public sealed class DestroyPullPointResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Only the current start tag's name and namespace are checked.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"DestroyPullPointResponse", @"http://docs.oasis-open.org/wsn/b-2");
        }
        
        /// <summary>
        /// Safe to cast only because CreateWriter supplies this writer type.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterDestroyPullPointResponse)(writer)).Write3_DestroyPullPointResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderDestroyPullPointResponse)(reader)).Read3_DestroyPullPointResponse();
        }
    }

    /// <summary>
    /// Contract for DestroyPullPointResponse. ReadMethods, WriteMethods and TypedSerializers share
    /// one key, and the method-name values must match the reader and writer entry methods above.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access builds a new reader, so callers never share state through it.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderDestroyPullPointResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterDestroyPullPointResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // Created once on first access, and the repeated null check keeps the first table
                // stored.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable methods = new System.Collections.Hashtable();
                    methods[@"Ion.Services.Web.OnVif.Event.DestroyPullPointResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Read3_DestroyPullPointResponse";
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
                    methods[@"Ion.Services.Web.OnVif.Event.DestroyPullPointResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Write3_DestroyPullPointResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = methods;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                // The one serializer built here is returned from the cache on later calls.
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable serializers = new System.Collections.Hashtable();
                    serializers.Add(@"Ion.Services.Web.OnVif.Event.DestroyPullPointResponse:http://docs.oasis-open.org/wsn/b-2::False:", new DestroyPullPointResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = serializers;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only, so derived types are refused here and by GetSerializer.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.DestroyPullPointResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.DestroyPullPointResponse))) {
                return new DestroyPullPointResponseSerializer();
            }
            return null;
        }
    }
}

/*
 * Converts GetGuaranteedNumberOfVideoEncoderInstancesResponse objects to and from XML in the ONVIF
 * media namespace. The writer always emits TotalNumber and emits JPEG, H264 and MPEG4 only when
 * their matching Specified flags are set. The reader does the reverse and sets those flags for
 * each element it finds. XmlSerializer1 pairs that reader and writer, and the sealed serializer
 * routes Serialize and Deserialize to the Write3_Item and Read3_Item entry points.
 * XmlSerializerContract publishes lookup tables and serializer instances keyed by a type and
 * namespace string. The reader compares names by reference, so it depends on InitIDs having first
 * added every name to the reader's NameTable.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetGuaranteedNumberOfVideoEncoderInstancesResponse {
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Media;
    using System;

    public class XmlSerializationWriterGetGuaranteedNumberOfVideoEncoderInstancesResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Public entry point; a null object yields a document holding only an empty response
        /// element.
        /// </summary>
        public void Write3_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetGuaranteedNumberOfVideoEncoderInstancesResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            this.Write2_Item(@"GetGuaranteedNumberOfVideoEncoderInstancesResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse)(o)), false, false);
        }

        void Write2_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // TotalNumber is always written, including a value of 0.
            WriteElementStringRaw(@"TotalNumber", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((int)(o.TotalNumber))));
            // The optional counts depend on their flags, so JPEG = 5 with JPEGSpecified false
            // produces no JPEG element.
            if (o.JPEGSpecified) {
                WriteElementStringRaw(@"JPEG", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((int)(o.JPEG))));
            }
            if (o.H264Specified) {
                WriteElementStringRaw(@"H264", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((int)(o.H264))));
            }
            if (o.MPEG4Specified) {
                WriteElementStringRaw(@"MPEG4", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((int)(o.MPEG4))));
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }

    public class XmlSerializationReaderGetGuaranteedNumberOfVideoEncoderInstancesResponse : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Accepts only a root element with the response name in the media namespace and throws for
        /// any other element. If the content is not an element, it is passed to UnknownNode and
        /// null is returned.
        /// </summary>
        public object Read3_Item() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Reference comparison works because InitIDs stored these strings in the reader's
                // NameTable, which hands back the same string instance for equal names it has
                // already seen.
                if (((object)Reader.LocalName == (object)id1_Item) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetGuaranteedNumberOfVideoEncoderInstancesResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads one response element into a new object. When checkType is set, an xsi:type
        /// attribute must be absent or equal to id3_Item in the media namespace, otherwise the
        /// method throws. When isNullable is set and the element is nil, the method returns null
        /// after that type check.
        /// </summary>
        Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse Read2_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)id2_Item)) {
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse();
            // Slot 0 is TotalNumber, 1 JPEG, 2 H264 and 3 MPEG4. Once a slot is set, a repeat of
            // that element falls through to UnknownNode, so the first occurrence wins.
            bool[] paramsRead = new bool[4];
            // The type defines no attributes, so every attribute other than an xmlns declaration
            // is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element such as a self-closing response tag yields an object with default
            // values and all Specified flags false.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount uses these counters to detect a loop pass that did not advance the
            // reader.
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_TotalNumber) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // XmlConvert.ToInt32 throws on text that is not an integer, such as "abc",
                        // or on a value outside the Int32 range, such as "3000000000".
                        o.TotalNumber = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_JPEG) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // Setting the flag marks the count as present, so writing this object
                        // again reproduces the JPEG element.
                        o.JPEGSpecified = true;
                        o.JPEG = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_H264) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.H264Specified = true;
                        o.H264 = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id7_MPEG4) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.MPEG4Specified = true;
                        o.MPEG4 = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:TotalNumber, http://www.onvif.org/ver10/media/wsdl:JPEG, http://www.onvif.org/ver10/media/wsdl:H264, http://www.onvif.org/ver10/media/wsdl:MPEG4");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:TotalNumber, http://www.onvif.org/ver10/media/wsdl:JPEG, http://www.onvif.org/ver10/media/wsdl:H264, http://www.onvif.org/ver10/media/wsdl:MPEG4");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag of the response element, leaving the reader after it.
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        string id6_H264;
        string id2_Item;
        string id5_JPEG;
        string id3_Item;
        string id4_TotalNumber;
        string id7_MPEG4;
        string id1_Item;

        /// <summary>
        /// Adds each name and namespace to the reader's NameTable once, so the Read methods can
        /// compare them by reference instead of by value.
        /// </summary>
        protected override void InitIDs() {
            id6_H264 = Reader.NameTable.Add(@"H264");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id5_JPEG = Reader.NameTable.Add(@"JPEG");
            id3_Item = Reader.NameTable.Add(@"");
            id4_TotalNumber = Reader.NameTable.Add(@"TotalNumber");
            id7_MPEG4 = Reader.NameTable.Add(@"MPEG4");
            id1_Item = Reader.NameTable.Add(@"GetGuaranteedNumberOfVideoEncoderInstancesResponse");
        }
    }

    /// <summary>
    /// Base serializer that supplies a fresh reader and writer for this response type on every
    /// call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetGuaranteedNumberOfVideoEncoderInstancesResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetGuaranteedNumberOfVideoEncoderInstancesResponse();
        }
    }

    public sealed class GetGuaranteedNumberOfVideoEncoderInstancesResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// Returns true only when the reader is on a start element with the response name in the
        /// media namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetGuaranteedNumberOfVideoEncoderInstancesResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// The writer passed in is the one created by CreateWriter, so the cast to the concrete
        /// writer type holds.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetGuaranteedNumberOfVideoEncoderInstancesResponse)writer).Write3_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetGuaranteedNumberOfVideoEncoderInstancesResponse)reader).Read3_Item();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {

        System.Collections.Hashtable readMethods = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader => new XmlSerializationReaderGetGuaranteedNumberOfVideoEncoderInstancesResponse();

        System.Collections.Hashtable writeMethods = null;

        public override System.Xml.Serialization.XmlSerializationWriter Writer => new XmlSerializationWriterGetGuaranteedNumberOfVideoEncoderInstancesResponse();

        System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// Builds the table on first use, mapping the type key to the name of the read entry
        /// method. The second null check keeps a table that was already stored if another caller
        /// filled it in first.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read3_Item";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write3_Item";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Maps the same type key to a serializer instance; Add is safe here because
                    // the table is new and holds only this one key.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetGuaranteedNumberOfVideoEncoderInstancesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact response type is accepted; derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer instance on each call for the response type, and null for any
        /// other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Media.GetGuaranteedNumberOfVideoEncoderInstancesResponse)) return new GetGuaranteedNumberOfVideoEncoderInstancesResponseSerializer();
            return null;
        }
    }
}

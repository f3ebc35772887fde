/*
 * Maps the SetScopesResponse message to and from XML, where the response is an element in the
 * ONVIF device namespace with no content. XmlSerializerContract tells the serialization
 * infrastructure which type it handles and which read and write methods and serializer belong to
 * it. The abstract XmlSerializer1 pairs the reader and writer classes. SetScopesResponseSerializer
 * connects the public Serialize and Deserialize calls to the top-level Write3 and Read3 methods.
 * Reading accepts any child content but stores none of it; writing always produces an empty
 * element.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.SetScopesResponse
{
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// Each access returns a new reader, so callers never share reader state between
        /// deserializations.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetScopesResponse(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetScopesResponse(); } }

        System.Collections.Hashtable readMethods = null;

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access and then cached; the second null check keeps
                // an already stored table from being replaced.
                if (this.readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key identifies the SetScopesResponse type in the device namespace, and
                    // the value names the reader method that handles it.
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read3_SetScopesResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (this.writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write3_SetScopesResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (this.typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The table maps the same type key to a new SetScopesResponseSerializer
                    // instance, created once when the table is first built.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new SetScopesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(global::System.Type type)
        {
            // Only the exact SetScopesResponse type matches; a subclass returns false.
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetScopesResponse))) { return true; }
            return false;
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type)
        {
            // Any other type gets null rather than an exception, so callers must check the result.
            if ((type == typeof(global::Ion.Services.Web.OnVif.Device.SetScopesResponse))) { return new SetScopesResponseSerializer(); }
            return null;
        }
    }

    /// <remarks/>
    public class XmlSerializationWriterSetScopesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <remarks/>
        public void Write3_SetScopesResponse(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"SetScopesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            // Both flags are false, so no xsi:nil or xsi:type is written, and any subclass is
            // rejected by the exact type check below.
            Write2_SetScopesResponse(@"SetScopesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetScopesResponse)o), false, false);
        }

        void Write2_SetScopesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetScopesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && ((object)(o.GetType()) != (object)(typeof(global::Ion.Services.Web.OnVif.Device.SetScopesResponse)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // The start tag is closed at once because the type has no members to write, so the
            // output is always an empty SetScopesResponse element.
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <remarks/>
    public class XmlSerializationReaderSetScopesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <remarks/>
        public object Read3_SetScopesResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Both names are compared by reference against strings atomized in InitIDs, which
                // must run first or nothing matches.
                if (((object)Reader.LocalName == (object)id1_SetScopesResponse) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read2_SetScopesResponse(false, false);
                }
                else
                {
                    // An element with the wrong name or namespace throws, while a non-element node
                    // below only goes to UnknownNode and yields null.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetScopesResponse");
            }
            return (object)o;
        }

        global::Ion.Services.Web.OnVif.Device.SetScopesResponse Read2_SetScopesResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.SetScopesResponse o;
            o = new global::Ion.Services.Web.OnVif.Device.SetScopesResponse();
            bool[] paramsRead = new bool[0];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Attributes other than namespace declarations hold no data for this type and
                    // go to UnknownNode.
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                // A self-closing element returns a fresh object at once, since there is no content
                // or end tag to consume.
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // The response has no known children, so every child node, element or not, is
                    // handed to UnknownNode and skipped.
                    UnknownNode((object)o, @"");
                }
                else
                {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                // Throws if the reader stops advancing over several passes, so content that
                // UnknownNode cannot consume fails instead of looping forever.
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Consumes the closing tag so the reader is left after the whole SetScopesResponse
            // element.
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        string id2_Item;

        string id1_SetScopesResponse;

        string id3_Item;

        protected override void InitIDs()
        {
            // Adds each name to the reader's name table so the Read methods can compare by
            // reference instead of by string value.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id1_SetScopesResponse = Reader.NameTable.Add(@"SetScopesResponse");
            id3_Item = Reader.NameTable.Add(@"");
        }
    }

    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <summary>
        /// CreateReader and CreateWriter give the concrete reader and writer that the Serialize and
        /// Deserialize overrides below cast to.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetScopesResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetScopesResponse();
        }
    }

    /// <remarks/>
    public sealed class SetScopesResponseSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Matches only a start element with this local name in the device namespace, so
            // content under any other name or namespace is reported as not deserializable.
            return xmlReader.IsStartElement(@"SetScopesResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The writer passed in must be the one from CreateWriter, because it is cast to that type
        /// before Write3_SetScopesResponse is called.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetScopesResponse)writer).Write3_SetScopesResponse(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // Returns null when the reader is not on an element, and throws when the element name
            // or namespace is wrong.
            return ((XmlSerializationReaderSetScopesResponse)reader).Read3_SetScopesResponse();
        }
    }
}

#pragma warning restore 1591

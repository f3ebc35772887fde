/*
 * Maps Ion.Services.Web.OnVif.Event.UnsubscribeResponse to and from an UnsubscribeResponse element
 * in the b-2 namespace, with the element's child elements held in Any. Writing goes from
 * UnsubscribeResponseSerializer.Serialize through Write3_UnsubscribeResponse to
 * Write2_UnsubscribeResponse. Reading goes from Deserialize through Read3_UnsubscribeResponse to
 * Read2_UnsubscribeResponse. The reader depends on InitIDs having filled its name fields first.
 * XmlSerializerContract offers the same serializer through type-keyed tables, and its CanSerialize
 * and GetSerializer accept only this one type.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.UnsubscribeResponse
{
    using UnsubscribeResponse = Ion.Services.Web.OnVif.Event.UnsubscribeResponse;

    public class XmlSerializationWriterUnsubscribeResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// The document is started first. A null argument gives an empty UnsubscribeResponse
        /// element, so the output always has a root.
        /// </summary>
        public void Write3_UnsubscribeResponse(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("UnsubscribeResponse", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            TopLevelElement();
            Write2_UnsubscribeResponse("UnsubscribeResponse", "http://docs.oasis-open.org/wsn/b-2",
                                       ((UnsubscribeResponse)o), false, false);
        }

        private void Write2_UnsubscribeResponse(string n, string ns, UnsubscribeResponse o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // A subclass of UnsubscribeResponse throws here, because no xsi:type is written to
            // identify it.
            if (!needType && o.GetType() != typeof(UnsubscribeResponse)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");

            // Each entry of Any is written as a whole element under its own qualified name. When
            // Any is null, only the start and end tags are written.
            System.Xml.XmlElement[] a15 = o.Any;
            if (a15 != null)
            {
                for (int ia = 0; ia < a15.Length; ia++)
                {
                    if (a15[ia] != null || a15[ia] == null)
                    {
                        WriteElementLiteral(a15[ia], "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a15[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, since this type refers to no other mapped type.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }

    public class XmlSerializationReaderUnsubscribeResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These hold the reader's atomized copies of the namespace, an empty type name and the
        /// element name. Comparing with (object)== works only because Reader values come from the
        /// same NameTable.
        /// </summary>
        string id2_Item;
        string id1_UnsubscribeResponse;
        string id3_Item;

        public object Read3_UnsubscribeResponse()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (((object)Reader.LocalName == (object)id1_UnsubscribeResponse) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read2_UnsubscribeResponse(false, false);
                }
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:UnsubscribeResponse");

            return o;
        }

        /// <summary>
        /// Read3_UnsubscribeResponse passes false for both flags, so ReadNull and GetXsiType are
        /// skipped and a new object is always built.
        /// </summary>
        UnsubscribeResponse Read2_UnsubscribeResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)id3_Item || (object)xsiType.Namespace != (object)id2_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;

            UnsubscribeResponse o = new UnsubscribeResponse();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;

            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            // The reader is moved back from the last attribute to the element before
            // IsEmptyElement and ReadStartElement are used.
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(System.Array)ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // CheckReaderCount compares the reader's progress on each pass and stops the loop if a
            // node was not consumed, so an unreadable child cannot spin forever.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                    UnknownNode(o, "");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The buffer is trimmed to the ca_0 elements actually read before being stored in Any.
            o.Any = ((System.Xml.XmlElement[])(System.Array)ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true));
            // This consumes the closing tag, leaving the reader just past the element.
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Runs before any read, so the fields used in the reference comparisons hold the reader's
        /// own string instances.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            id1_UnsubscribeResponse = Reader.NameTable.Add("UnsubscribeResponse");
            id3_Item = Reader.NameTable.Add("");
        }
    }

    /// <summary>
    /// Factory for the UnsubscribeResponse reader and writer, called by XmlSerializer for each
    /// Serialize or Deserialize.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderUnsubscribeResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterUnsubscribeResponse();
        }
    }

    public sealed class UnsubscribeResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// IsStartElement moves to content first, then accepts only UnsubscribeResponse in the b-2
        /// namespace.
        /// </summary>
        public override Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("UnsubscribeResponse", "http://docs.oasis-open.org/wsn/b-2");
        }

        /// <summary>
        /// The cast relies on the writer having been created by XmlSerializer1.CreateWriter.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterUnsubscribeResponse)writer).Write3_UnsubscribeResponse(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderUnsubscribeResponse)reader).Read3_UnsubscribeResponse();
        }
    }

    /// <summary>
    /// Each table is filled on first access and kept. Every key joins the event type name and the
    /// b-2 namespace, and maps to a method name or a serializer instance.
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        Hashtable readMethods = null;

        /// <summary>
        /// Each access creates a new reader or writer, so no parsing or writing state is shared
        /// between callers.
        /// </summary>
        public override XmlSerializationReader Reader => new XmlSerializationReaderUnsubscribeResponse();
        public override XmlSerializationWriter Writer => new XmlSerializationWriterUnsubscribeResponse();

        public override Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    var _tmp = new Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Event.UnsubscribeResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = "Read3_UnsubscribeResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        Hashtable writeMethods = null;
        public override Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    var _tmp = new Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Event.UnsubscribeResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = "Write3_UnsubscribeResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        Hashtable typedSerializers = null;

        public override Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    var _tmp = new Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Event.UnsubscribeResponse:http://docs.oasis-open.org/wsn/b-2::False:", new UnsubscribeResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(UnsubscribeResponse)) return true;
            return false;
        }

        public override XmlSerializer GetSerializer(System.Type type)
        {
            // A new serializer is returned per call, and any type other than UnsubscribeResponse
            // gets null.
            if (type == typeof(UnsubscribeResponse)) return new UnsubscribeResponseSerializer();
            return null;
        }
    }
}

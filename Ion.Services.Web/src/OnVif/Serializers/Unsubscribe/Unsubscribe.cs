/*
 * Converts Ion.Services.Web.OnVif.Event.Unsubscribe objects to and from an Unsubscribe element in
 * the b-2 namespace. The element's content is an open list of arbitrary child elements, held in
 * the object's Any array. UnsubscribeSerializer gets a fresh reader or writer from XmlSerializer1,
 * casts it back, and calls Write3 or Read3, which pass the element to the Write2 or Read2 worker.
 * XmlSerializerContract exposes the same pair through lookup tables keyed by a type-and-namespace
 * string. The alias for the event type is needed because inside this namespace the bare name
 * Unsubscribe would resolve to the namespace itself.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.Unsubscribe
{
    using Unsubscribe = Ion.Services.Web.OnVif.Event.Unsubscribe;

    public class XmlSerializationWriterUnsubscribe : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// A null input still writes an empty Unsubscribe root element. Any other input is written
        /// as a top-level element that is neither nullable nor given an xsi:type.
        /// </summary>
        public void Write3_Unsubscribe(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("Unsubscribe", "http://docs.oasis-open.org/wsn/b-2");
                return;
            }
            TopLevelElement();
            Write2_Unsubscribe("Unsubscribe", "http://docs.oasis-open.org/wsn/b-2", ((Unsubscribe)o), false, false);
        }

        /// <summary>
        /// With needType false, the runtime type must be exactly Unsubscribe, so a derived instance
        /// throws. A null object writes an xsi:nil tag only when isNullable is set, and otherwise
        /// writes nothing.
        /// </summary>
        private void Write2_Unsubscribe(string n, string ns, Unsubscribe o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Unsubscribe)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://docs.oasis-open.org/wsn/b-2");

            // Children are copied verbatim from Any. The empty name and the any flag let each node
            // keep its own name and namespace, and a null Any gives an element with no children.
            System.Xml.XmlElement[] a14 = o.Any;
            if (a14 != null)
            {
                for (int ia = 0; ia < a14.Length; ia++)
                {
                    if (a14[ia] != null || a14[ia] == null)
                    {
                        WriteElementLiteral(a14[ia], "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a14[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Names are compared by reference against strings atomized in InitIDs, so InitIDs must have
    /// run on this reader's NameTable before Read3_Unsubscribe.
    /// </summary>
    public class XmlSerializationReaderUnsubscribe : System.Xml.Serialization.XmlSerializationReader
    {
        string id2_Item;
        string id3_Item;
        string id1_Unsubscribe;

        /// <summary>
        /// If the reader is not on an element, the node is passed to UnknownNode and null is
        /// returned. An element with any other name or namespace throws.
        /// </summary>
        public object Read3_Unsubscribe()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (((object)Reader.LocalName == (object)id1_Unsubscribe) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read2_Unsubscribe(false, false);
                }
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:Unsubscribe");

            return o;
        }

        private Unsubscribe Read2_Unsubscribe(bool isNullable, bool checkType)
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
            Unsubscribe o = new Unsubscribe();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;

            // Attributes other than namespace declarations have no matching member, so they are
            // reported as unknown rather than failing the read.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children, so it is skipped whole and Any is set from
            // the still-empty buffer.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(System.Array)ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();

            // Each child element is appended to a_0, and ca_0 counts them. For example, three
            // children leave ca_0 at 3, and ShrinkArray trims a_0 to those three entries. Text or
            // comments between children go to UnknownNode.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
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
            o.Any = ((System.Xml.XmlElement[])(System.Array)ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true));
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            id3_Item = Reader.NameTable.Add("");
            id1_Unsubscribe = Reader.NameTable.Add("Unsubscribe");
        }
    }

    /// <summary>
    /// Pairs this type's reader and writer with XmlSerializer, which asks for a new one on each
    /// operation.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderUnsubscribe();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterUnsubscribe();
        }
    }

    public sealed class UnsubscribeSerializer : XmlSerializer1
    {
        public override Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("Unsubscribe", "http://docs.oasis-open.org/wsn/b-2");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterUnsubscribe)writer).Write3_Unsubscribe(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderUnsubscribe)reader).Read3_Unsubscribe();
        }
    }

    /// <summary>
    /// Each table is built on first access and then reused. All three share one key that pairs the
    /// event type with the b-2 namespace.
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        Hashtable readMethods = null;

        public override XmlSerializationReader Reader => new XmlSerializationReaderUnsubscribe();
        public override XmlSerializationWriter Writer => new XmlSerializationWriterUnsubscribe();

        public override Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    var _tmp = new Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Event.Unsubscribe:http://docs.oasis-open.org/wsn/b-2::False:"] = "Read3_Unsubscribe";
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
                    _tmp["Ion.Services.Web.OnVif.Event.Unsubscribe:http://docs.oasis-open.org/wsn/b-2::False:"] = "Write3_Unsubscribe";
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
                    _tmp.Add("Ion.Services.Web.OnVif.Event.Unsubscribe:http://docs.oasis-open.org/wsn/b-2::False:", new UnsubscribeSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact Unsubscribe type is accepted, matching the exact-type check in
        /// Write2_Unsubscribe.
        /// </summary>
        public override Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Unsubscribe)) return true;
            return false;
        }

        public override XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Unsubscribe)) return new UnsubscribeSerializer();
            return null;
        }
    }
}

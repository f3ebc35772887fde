/*
 * Writes and reads a SetSystemFactoryDefault request in the ONVIF device namespace. Its only
 * content is a FactoryDefault element that holds Hard or Soft. The writer emits the root and uses
 * an enum helper to produce the text. The reader checks the root's name and namespace, builds the
 * object, passes stray attributes and nodes to UnknownNode, and takes at most one FactoryDefault
 * child. The serializer classes route Serialize and Deserialize to these entry points. The
 * contract class exposes the same mapping through tables that all use one key string.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetSystemFactoryDefault
{
    public class XmlSerializationWriterSetSystemFactoryDefault : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write5_SetSystemFactoryDefault(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"SetSystemFactoryDefault", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write4_SetSystemFactoryDefault(@"SetSystemFactoryDefault", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault)o), false, false);
        }

        void Write4_SetSystemFactoryDefault(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // FactoryDefault is the only child element. A value other than Hard or Soft throws in
            // the enum helper after the root start tag has already been written.
            WriteElementString(@"FactoryDefault", @"http://www.onvif.org/ver10/device/wsdl", Write3_FactoryDefaultType(((global::Ion.Services.Web.OnVif.Device.FactoryDefaultType)o.@FactoryDefault)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Turns the enum into text, so Soft becomes "Soft". An out-of-range value, such as a cast
        /// 7, throws with the number formatted in the invariant culture.
        /// </summary>
        string Write3_FactoryDefaultType(global::Ion.Services.Web.OnVif.Device.FactoryDefaultType v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Device.FactoryDefaultType.Hard: s = @"Hard"; break;
                case global::Ion.Services.Web.OnVif.Device.FactoryDefaultType.Soft: s = @"Soft"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Device.FactoryDefaultType");
            }
            return s;
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Name checks in this class compare strings by reference. The strings are atomized in the
    /// reader's name table by InitIDs, which the base class runs before any read.
    /// </summary>
    public class XmlSerializationReaderSetSystemFactoryDefault : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each field holds the name-table instance of a name that the reader compares against.
        /// </summary>
        string id2_Item;
        string id3_Item;
        string id4_FactoryDefault;
        string id1_SetSystemFactoryDefault;

        public object Read5_SetSystemFactoryDefault()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Casting to object forces a reference comparison, which is correct here only
                // because both strings come from the same name table. A root with the right name
                // but a different namespace throws.
                if (((object)Reader.LocalName == (object)id1_SetSystemFactoryDefault && (object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read4_SetSystemFactoryDefault(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // For a non-element node, UnknownNode receives the expected qualified name, and o
                // is still null when the method returns.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetSystemFactoryDefault");
            }
            return (object)o;
        }

        global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault Read4_SetSystemFactoryDefault(bool isNullable, bool checkType)
        {
            // The xsi:type is read only when checkType is set. The only caller passes false for
            // both flags, so neither the type check nor the null check runs.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (!(xsiType == null) && !((object)xsiType.Name == (object)id3_Item && (object)xsiType.Namespace == (object)id2_Item))
                    throw CreateUnknownTypeException(xsiType);
            }

            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault o;
            o = new global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault();
            // Holds one flag for the one child element. After FactoryDefault has been read once, a
            // repeated FactoryDefault goes to UnknownNode instead of overwriting the value.
            bool[] paramsRead = new bool[1];
            // Every attribute other than an xmlns declaration is reported as unknown.
            // MoveToElement then returns the reader to the element itself.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing root is skipped, and the returned object keeps whatever
            // FactoryDefault value its constructor set.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters feed CheckReaderCount, which lets the base class detect a loop that
            // has stopped advancing the reader.
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_FactoryDefault && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // ReadElementString takes the element's text and moves past its end tag.
                        // Text other than Hard or Soft throws in Read3_FactoryDefaultType.
                        o.@FactoryDefault = Read3_FactoryDefaultType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:FactoryDefault");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/device/wsdl:FactoryDefault");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }

            // Consumes the root's end tag, so the reader is left positioned after the element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "hard" or " Hard" throws an unknown-constant
        /// exception.
        /// </summary>
        global::Ion.Services.Web.OnVif.Device.FactoryDefaultType Read3_FactoryDefaultType(string s)
        {
            switch (s)
            {
                case @"Hard": return global::Ion.Services.Web.OnVif.Device.FactoryDefaultType.Hard;
                case @"Soft": return global::Ion.Services.Web.OnVif.Device.FactoryDefaultType.Soft;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Device.FactoryDefaultType));
            }
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Stores the instance that the name table returns for each name, which is what makes the
        /// reference comparisons in the read methods valid.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id4_FactoryDefault = Reader.NameTable.Add(@"FactoryDefault");
            id1_SetSystemFactoryDefault = Reader.NameTable.Add(@"SetSystemFactoryDefault");
        }
    }

    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetSystemFactoryDefault();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetSystemFactoryDefault();
        }
    }

    public sealed class SetSystemFactoryDefaultSerializer : XmlSerializer1
    {
        /// <summary>
        /// Returns true only when the current node is a SetSystemFactoryDefault start element in
        /// the device namespace. IsStartElement moves past whitespace and comments first.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"SetSystemFactoryDefault", @"http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetSystemFactoryDefault)writer).Write5_SetSystemFactoryDefault(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetSystemFactoryDefault)reader).Read5_SetSystemFactoryDefault();
        }
    }



    /// <summary>
    /// All three tables use the same key string, which maps to a read method name, a write method
    /// name or a serializer instance.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetSystemFactoryDefault(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetSystemFactoryDefault(); } }

        System.Collections.Hashtable readMethods = null;
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is filled in a local variable before it is stored, so the field is
                // only ever set to a table that already holds its entry.
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read5_SetSystemFactoryDefault";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write5_SetSystemFactoryDefault";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault:http://www.onvif.org/ver10/device/wsdl::False:", new SetSystemFactoryDefaultSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Accepts only the exact SetSystemFactoryDefault type and returns false for derived types.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Creates a new serializer on each call and returns null for any other type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetSystemFactoryDefault)) return new SetSystemFactoryDefaultSerializer();
            return null;
        }
    }
}

/*
 * Converts the ONVIF GetSystemLog request, whose only content is a LogType of System or Access, to
 * and from XML in the device namespace. The writer emits the element and its LogType text. The
 * reader checks the root element, reads the single LogType child and maps its text back to the
 * enum. The abstract base pairs this reader and writer, the sealed serializer routes Serialize and
 * Deserialize to their entry methods, and the contract class exposes the same pairing in lookup
 * tables keyed by one mapping string. The reader's name checks compare by reference, so they rely
 * on InitIDs having filled the id fields from the reader's name table.
 */
using Ion.Services.Web.OnVif.Common;
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetSystemLog
{
    public class XmlSerializationWriterGetSystemLog : XmlSerializationWriter
    {
        /// <summary>
        /// A null object still produces an empty GetSystemLog element, so the output always has a
        /// root element.
        /// </summary>
        public void Write4_GetSystemLog(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("GetSystemLog", "http://www.onvif.org/ver10/device/wsdl");
            }
            else
            {
                TopLevelElement();
                Write3_GetSystemLog("GetSystemLog", "http://www.onvif.org/ver10/device/wsdl", (Device.GetSystemLog)o, false, false);
            }
        }

        /// <summary>
        /// Writes GetSystemLog with its single LogType child. A derived instance throws unless
        /// needType is set.
        /// </summary>
        private void Write3_GetSystemLog(string n, string ns, Device.GetSystemLog o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    WriteNullTagLiteral(n, ns);
                }
            }
            else
            {
                if (!needType && !(o.GetType() == typeof(Device.GetSystemLog)))
                {
                    throw CreateUnknownTypeException(o);
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType)
                {
                    WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
                }
                // LogType is always written because the enum has no null state. The switch below
                // throws for any value other than System or Access.
                WriteElementString("LogType", "http://www.onvif.org/ver10/device/wsdl", Write1_SystemLogType(o.LogType));
                WriteEndElement(o);
            }
        }

        /// <summary>
        /// Turns the enum into its exact element text. An out-of-range number throws an
        /// invalid-enum exception that names the value and the enum type.
        /// </summary>
        private string Write1_SystemLogType(SystemLogType v)
        {
            string result = null;
            switch (v)
            {
                case SystemLogType.System:
                    result = "System";
                    break;
                case SystemLogType.Access:
                    result = "Access";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.SystemLogType");
            }
            return result;
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Reads a GetSystemLog element back into an object. The id fields hold atomized names, so
    /// element checks can use reference equality instead of string comparison.
    /// </summary>
    public class XmlSerializationReaderGetSystemLog : XmlSerializationReader
    {
        private string id1_GetSystemLog;

        private string id4_LogType;

        private string id3_Item;

        private string id2_Item;

        /// <summary>
        /// Entry point: moves to the first content node. A GetSystemLog element in the device
        /// namespace is read, and any other element throws. If no element is found, the node is
        /// passed to UnknownNode and null is returned.
        /// </summary>
        public object Read4_GetSystemLog()
        {
            object result = null;
            Reader.MoveToContent();
            if (Reader.NodeType == XmlNodeType.Element)
            {
                // The casts to object force a reference comparison. This works only because
                // InitIDs added these names to the same NameTable the reader uses to atomize
                // LocalName and NamespaceURI.
                if ((object)Reader.LocalName == id1_GetSystemLog && (object)Reader.NamespaceURI == id2_Item)
                {
                    result = Read3_GetSystemLog(isNullable: false, checkType: false);
                    return result;
                }
                throw CreateUnknownNodeException();
            }
            UnknownNode(null, "http://www.onvif.org/ver10/device/wsdl:GetSystemLog");
            return result;
        }

        /// <summary>
        /// Builds a GetSystemLog from the current element. Attributes other than xmlns declarations
        /// go to UnknownNode. An empty element returns an object with LogType at its default value;
        /// otherwise child elements are read until the end tag.
        /// </summary>
        private Device.GetSystemLog Read3_GetSystemLog(bool isNullable, bool checkType)
        {
            // xsi:type is examined only when checkType is set. The entry method passes false for
            // both flags, so the type check and the nil check are skipped on that path.
            XmlQualifiedName xmlQualifiedName = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }
            if (checkType && !(xmlQualifiedName == null) && ((object)xmlQualifiedName.Name != id3_Item || (object)xmlQualifiedName.Namespace != id2_Item))
            {
                throw CreateUnknownTypeException(xmlQualifiedName);
            }
            if (isNull)
            {
                return null;
            }
            Device.GetSystemLog getSystemLog = new Device.GetSystemLog();
            // One flag per member: once LogType has been read, a second LogType element goes to
            // UnknownNode instead of overwriting the first.
            bool[] readFlags = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(getSystemLog);
                }
            }
            Reader.MoveToElement();
            // For a self-closing element, Skip moves past the whole element, so ReadEndElement
            // must not run on this path.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return getSystemLog;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            // On each pass CheckReaderCount compares the saved count with the reader's progress,
            // which guards the loop against making no progress.
            int readerCount = ReaderCount;
            while (Reader.NodeType != XmlNodeType.EndElement && Reader.NodeType != XmlNodeType.None)
            {
                if (Reader.NodeType == XmlNodeType.Element)
                {
                    if (!readFlags[0] && (object)Reader.LocalName == id4_LogType && (object)Reader.NamespaceURI == id2_Item)
                    {
                        // ReadElementString returns the text and moves past the LogType end tag.
                        // Text other than System or Access throws in Read1_SystemLogType.
                        getSystemLog.LogType = Read1_SystemLogType(Reader.ReadElementString());
                        readFlags[0] = true;
                    }
                    else
                    {
                        // Unexpected elements, and non-element nodes such as text, go to
                        // UnknownNode along with the expected name; the loop then continues.
                        UnknownNode(getSystemLog, "http://www.onvif.org/ver10/device/wsdl:LogType");
                    }
                }
                else
                {
                    UnknownNode(getSystemLog, "http://www.onvif.org/ver10/device/wsdl:LogType");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            ReadEndElement();
            return getSystemLog;
        }

        /// <summary>
        /// Reverses the writer's enum mapping. Matching is exact and case-sensitive, so "system"
        /// throws an unknown-constant exception.
        /// </summary>
        private SystemLogType Read1_SystemLogType(string s)
        {
            switch (s)
            {
                case "System":
                    return SystemLogType.System;
                case "Access":
                    return SystemLogType.Access;
                default:
                    throw CreateUnknownConstantException(s, typeof(SystemLogType));
            }
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Must run before the read methods. It adds each name to the reader's NameTable and stores
        /// the returned instance, so the reference comparisons above can match.
        /// </summary>
        protected override void InitIDs()
        {
            id1_GetSystemLog = Reader.NameTable.Add("GetSystemLog");
            id4_LogType = Reader.NameTable.Add("LogType");
            id3_Item = Reader.NameTable.Add("");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/device/wsdl");
        }
    }

    /// <summary>
    /// Supplies the GetSystemLog reader and writer pair, which the base XmlSerializer hands to the
    /// Serialize and Deserialize overrides.
    /// </summary>
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetSystemLog();
        }

        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetSystemLog();
        }
    }

    public sealed class GetSystemLogSerializer : XmlSerializer1
    {
        /// <summary>
        /// Returns true only when the reader is at, or can move to, a GetSystemLog start element in
        /// the device namespace.
        /// </summary>
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetSystemLog", "http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The cast holds for the writer that CreateWriter returns; a writer of any other type
        /// would throw InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetSystemLog)writer).Write4_GetSystemLog(objectToSerialize);
        }

        protected override object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetSystemLog)reader).Read4_GetSystemLog();
        }
    }

    /// <summary>
    /// Exposes the GetSystemLog mapping to the serialization runtime: method-name and serializer
    /// tables keyed by one mapping string. Each access to Reader or Writer returns a new instance.
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        private Hashtable readMethods;

        private Hashtable writeMethods;

        private Hashtable typedSerializers;

        public override XmlSerializationReader Reader => new XmlSerializationReaderGetSystemLog();

        public override XmlSerializationWriter Writer => new XmlSerializationWriterGetSystemLog();

        public override Hashtable ReadMethods
        {
            get
            {
                // Built on first access and then cached. The second null test skips the store if
                // the field was set while this table was being filled.
                if (readMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Ion.Services.Web.OnVif.Device.GetSystemLog:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read4_GetSystemLog";
                    if (readMethods == null)
                    {
                        readMethods = hashtable;
                    }
                }
                return readMethods;
            }
        }

        public override Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable["Ion.Services.Web.OnVif.Device.GetSystemLog:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write4_GetSystemLog";
                    if (writeMethods == null)
                    {
                        writeMethods = hashtable;
                    }
                }
                return writeMethods;
            }
        }

        public override Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    Hashtable hashtable = new Hashtable();
                    hashtable.Add("Ion.Services.Web.OnVif.Device.GetSystemLog:http://www.onvif.org/ver10/device/wsdl::False:", new GetSystemLogSerializer());
                    if (typedSerializers == null)
                    {
                        typedSerializers = hashtable;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetSystemLog type is supported. A derived type gets false here and null
        /// from GetSerializer.
        /// </summary>
        public override bool CanSerialize(Type type)
        {
            if (type == typeof(Device.GetSystemLog))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call instead of the instance held in TypedSerializers.
        /// </summary>
        public override XmlSerializer GetSerializer(Type type)
        {
            if (type == typeof(Device.GetSystemLog))
            {
                return new GetSystemLogSerializer();
            }
            return null;
        }
    }
}

/*
 * Converts the ONVIF device-service SetScopes, SetRelayOutputState and SetRelayOutputSettings
 * messages to and from XML through the System.Xml.Serialization extension points, with one
 * namespace per message. In each namespace an abstract XmlSerializer1 supplies the reader and
 * writer classes, a sealed serializer sends Serialize and Deserialize to the top-level Write or
 * Read method, and an XmlSerializerContract maps the message type to those method names and that
 * serializer through lazily built tables. The writers walk the object and emit child elements in a
 * fixed order. The readers walk the XML, compare names by reference against atoms stored in
 * InitIDs, and fill a fresh object. Enum values travel as their member names and are matched
 * exactly on the way back.
 */
using System;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetScopes
{
    /// <summary>
    /// Base for the SetScopes serializer: XmlSerializer calls CreateReader or CreateWriter for each
    /// operation, so every Serialize or Deserialize works on a fresh reader or writer object; the
    /// same class name recurs in the other namespaces below without clashing because each lives in
    /// its own namespace.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetScopes();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetScopes();
        }
    }

    /// <summary>
    /// Binds the SetScopes root element to the top-level read and write methods; the casts in
    /// Serialize and Deserialize hold only because XmlSerializer1 created the reader or writer
    /// being passed in.
    /// </summary>
    public sealed class SetScopesSerializer : XmlSerializer1
    {

        /// <summary>
        /// True only when the reader is on a SetScopes start element in the device WSDL namespace;
        /// IsStartElement first moves past whitespace and comments, so the reader position can
        /// change even when the answer is false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("SetScopes", "http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// Casts the writer to the SetScopes writer type; a writer of any other type throws
        /// InvalidCastException before anything is written.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetScopes)writer).Write4_SetScopes(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetScopes)reader).Read4_SetScopes();
        }
    }

    /// <summary>
    /// Describes this namespace's serializer to XmlSerializer: which single type it handles, which
    /// method names read and write it, and which serializer instance to use for it.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            // A new reader is built on every get, so no two callers share reader state or
            // position.
            get { return new XmlSerializationReaderSetScopes(); }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterSetScopes(); }
        }

        /// <summary>
        /// Null until ReadMethods is first read; afterwards it holds the one-entry table.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key names the mapped type and its element namespace; the same key string
                    // is used in WriteMethods and TypedSerializers so entries in the three tables
                    // line up.
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetScopes:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read4_SetScopes";
                    // The table is filled in a local first and stored only if the field is still
                    // null, so the field never holds a partly filled table and a table already
                    // stored is kept.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        /// <summary>
        /// Null until WriteMethods is first read; filled the same way as readMethods.
        /// </summary>
        private System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetScopes:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write4_SetScopes";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <summary>
        /// Null until TypedSerializers is first read; holds one serializer instance that is then
        /// reused for every later lookup through this table.
        /// </summary>
        private System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add is used here rather than the indexer, so a repeated key would throw
                    // ArgumentException instead of overwriting the entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetScopes:http://www.onvif.org/ver10/device/wsdl::False:", new SetScopesSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
			// Exact type match: a class derived from SetScopes is reported as not serializable by
			// this contract.
			if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetScopes)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
			// Returns a new serializer per call for the one handled type, and null for any other
			// type.
			if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetScopes)) return new SetScopesSerializer();
            return null;
        }
    }
}

namespace Ion.Services.Web.OnVif.Device.Serializers.SetRelayOutputState
{
    /// <summary>
    /// Writes a SetRelayOutputState as one element holding RelayOutputToken and LogicalState
    /// children, all in the device WSDL namespace.
    /// </summary>
    public class XmlSerializationWriterSetRelayOutputState : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point: starts the document, then writes either an empty root tag for a null object
        /// or the full element with its children.
        /// </summary>
        public void Write5_SetRelayOutputState(System.Object o)
        {
            WriteStartDocument();
            // A null root still produces an empty SetRelayOutputState element, so the output
            // always has a root element.
            if (o == null)
            {
                WriteEmptyTag(@"SetRelayOutputState", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            // Both flags are false, so the root is never written with xsi:nil or an xsi:type
            // attribute.
            Write4_SetRelayOutputState(@"SetRelayOutputState", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.SetRelayOutputState)o), false, false);
        }

        void Write4_SetRelayOutputState(string n, string ns, Ion.Services.Web.OnVif.Device.SetRelayOutputState o, bool isNullable, bool needType)
        {
            // With isNullable false, as every caller here passes, a null object writes nothing at
            // all.
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Without needType only the exact class is accepted; an instance of a derived class
            // throws rather than being written under the base element name.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetRelayOutputState))
            {
                throw CreateUnknownTypeException(o);
            }
            // Passing o here pairs with WriteEndElement(o), letting the writer notice the same
            // object being entered again inside itself.
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // WriteElementString writes nothing for a null string, so a null token omits the
            // element and the reader then leaves RelayOutputToken at its default.
            WriteElementString(@"RelayOutputToken", @"http://www.onvif.org/ver10/device/wsdl", ((System.String)o.@RelayOutputToken));
            // Children are written token first; the reader accepts them in either order.
            WriteElementString(@"LogicalState", @"http://www.onvif.org/ver10/device/wsdl", Write3_RelayLogicalState(((Ion.Services.Web.OnVif.Device.RelayLogicalState)o.@LogicalState)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each member to its XML name, e.g. RelayLogicalState.active becomes active; a value
        /// outside the two members, such as one cast from 7, throws with 7 in the message.
        /// </summary>
        string Write3_RelayLogicalState(Ion.Services.Web.OnVif.Device.RelayLogicalState v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Device.RelayLogicalState.active: s = @"active"; break;
                case Ion.Services.Web.OnVif.Device.RelayLogicalState.inactive: s = @"inactive"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Device.RelayLogicalState");
            }
            return s;
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Reads a SetRelayOutputState element back into an object, comparing names by reference
    /// against the atoms InitIDs stored in Reader.NameTable.
    /// </summary>
    public class XmlSerializationReaderSetRelayOutputState : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Entry point: after MoveToContent a matching root element is read; any other element
        /// throws; a non-element node such as end of input goes to UnknownNode and null is
        /// returned.
        /// </summary>
        public object Read5_SetRelayOutputState()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference equality is enough because the reader returns names atomized in the
                // same NameTable that InitIDs filled; a string from elsewhere would not compare
                // equal this way.
                if (((object)Reader.LocalName == (object)id1_SetRelayOutputState && (object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read4_SetRelayOutputState(false, false);
                }
                else
                    throw CreateUnknownNodeException();
            }
            else
            {
                UnknownNode((object)null, @"http://www.onvif.org/ver10/device/wsdl:SetRelayOutputState");
            }
            return (object)o;
        }

        Ion.Services.Web.OnVif.Device.SetRelayOutputState Read4_SetRelayOutputState(bool isNullable, bool checkType)
        {
            // The only caller passes false for checkType and isNullable, so on that path no
            // xsi:type is read and no nil check runs.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)id3_Item || (object)xsiType.Namespace != (object)id2_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.SetRelayOutputState o;
            o = new Ion.Services.Web.OnVif.Device.SetRelayOutputState();
            // One flag per child, index 0 for RelayOutputToken and 1 for LogicalState, so each
            // child is taken at most once.
            bool[] paramsRead = new bool[2];
            // Each attribute other than an xmlns declaration is reported through UnknownNode and
            // otherwise ignored.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            // Returns from the last attribute to the element itself, which IsEmptyElement needs.
            Reader.MoveToElement();
            // An empty element yields an object whose properties keep their defaults; Skip moves
            // past it without a ReadStartElement.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // CheckReaderCount uses these two counters to stop the loop if an iteration leaves the
            // reader where it was.
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Children may come in any order; a second RelayOutputToken fails the flag
                    // test and goes to UnknownNode, so the first value is the one kept.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_RelayOutputToken && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@RelayOutputToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_LogicalState && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // ReadElementString returns the raw text and moves past the end tag; a
                        // word other than active or inactive throws from Read3_RelayLogicalState.
                        o.@LogicalState = Read3_RelayLogicalState(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // Elements with an unexpected name or namespace are reported with the list
                        // of expected names and then skipped.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RelayOutputToken, http://www.onvif.org/ver10/device/wsdl:LogicalState");
                    }
                }
                else
                {
                    // Non-element content such as stray text is reported and skipped the same way.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RelayOutputToken, http://www.onvif.org/ver10/device/wsdl:LogicalState");
                }
                // Skips whitespace and comments so the loop test sees the next element or the end
                // tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Consumes the SetRelayOutputState end tag so the caller is left on the following
            // node.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Inverse of Write3_RelayLogicalState; matching is exact and case-sensitive, so Active
        /// throws CreateUnknownConstantException.
        /// </summary>
        RelayLogicalState Read3_RelayLogicalState(string s)
        {
            switch (s)
            {
                case @"active": return global::Ion.Services.Web.OnVif.Device.RelayLogicalState.active;
                case @"inactive": return global::Ion.Services.Web.OnVif.Device.RelayLogicalState.inactive;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Device.RelayLogicalState));
            }
        }

        protected override void InitCallbacks()
        {
        }
        /// <summary>
        /// Runs before any Read method and fills the fields the reference comparisons use; until
        /// then they are null and no name would match.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id1_SetRelayOutputState = Reader.NameTable.Add(@"SetRelayOutputState");
            id4_RelayOutputToken = Reader.NameTable.Add(@"RelayOutputToken");
            id3_Item = Reader.NameTable.Add(@"");
            id5_LogicalState = Reader.NameTable.Add(@"LogicalState");
        }

		private string id2_Item;
		private string id1_SetRelayOutputState;
		private string id4_RelayOutputToken;
		private string id3_Item;
		private string id5_LogicalState;
	}

    /// <summary>
    /// Same role as the SetScopes base, but bound to the SetRelayOutputState reader and writer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetRelayOutputState();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetRelayOutputState();
        }
    }

    /// <summary>
    /// Serializer for the SetRelayOutputState root; its casts rely on XmlSerializer1 having built
    /// the reader and writer.
    /// </summary>
    public sealed class SetRelayOutputStateSerializer : XmlSerializer1
    {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Checks only the root element name and namespace; the children are not inspected.
            return xmlReader.IsStartElement("SetRelayOutputState", "http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The cast throws InvalidCastException for a writer built by any other serializer.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetRelayOutputState)writer).Write5_SetRelayOutputState(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetRelayOutputState)reader).Read5_SetRelayOutputState();
        }
    }

    /// <summary>
    /// Contract for SetRelayOutputState; its three tables share one key and are built lazily as in
    /// the SetScopes contract.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get { return new XmlSerializationReaderSetRelayOutputState(); }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterSetRelayOutputState(); }
        }

        private System.Collections.Hashtable readMethods = null;

        /// <summary>
        /// Filled once into a local and published only while the field is still null.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetRelayOutputState:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read5_SetRelayOutputState";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetRelayOutputState:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write5_SetRelayOutputState";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add throws on a repeated key rather than replacing the stored serializer.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetRelayOutputState:http://www.onvif.org/ver10/device/wsdl::False:", new SetRelayOutputStateSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
			// Exact type match; derived classes are not accepted.
			if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetRelayOutputState)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
			// New serializer per call; null for any type other than SetRelayOutputState.
			if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetRelayOutputState)) return new SetRelayOutputStateSerializer();
            return null;
        }
    }
}

namespace Ion.Services.Web.OnVif.Device.Serializers.SetRelayOutputSettings
{
    /// <summary>
    /// Writes SetRelayOutputSettings: RelayOutputToken in the device WSDL namespace, then a
    /// Properties element whose Mode, DelayTime and IdleState children use the ONVIF schema
    /// namespace.
    /// </summary>
    public class XmlSerializationWriterSetRelayOutputSettings : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point: a null object gives an empty root element; otherwise the full element is
        /// written without xsi:nil or xsi:type.
        /// </summary>
        public void Write7_SetRelayOutputSettings(System.Object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"SetRelayOutputSettings", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write6_SetRelayOutputSettings(@"SetRelayOutputSettings", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.SetRelayOutputSettings)o), false, false);
        }

        void Write6_SetRelayOutputSettings(string n, string ns, Ion.Services.Web.OnVif.Device.SetRelayOutputSettings o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Only the exact class passes when needType is false; a derived instance throws.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.SetRelayOutputSettings))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            WriteElementString(@"RelayOutputToken", @"http://www.onvif.org/ver10/device/wsdl", ((System.String)o.@RelayOutputToken));
            // Properties carries the device namespace on its own element while its children use
            // the schema namespace; with isNullable false a null Properties omits the element
            // entirely.
            Write5_RelayOutputSettings(@"Properties", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.RelayOutputSettings)o.@Properties), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The element name and namespace come from the caller, while the three children always use
        /// the schema namespace.
        /// </summary>
        void Write5_RelayOutputSettings(string n, string ns, Ion.Services.Web.OnVif.Common.RelayOutputSettings o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RelayOutputSettings))
            {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            // With needType an xsi:type naming RelayOutputSettings in the schema namespace is
            // added; every caller here passes false.
            if (needType) WriteXsiType(@"RelayOutputSettings", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write3_RelayMode(((Ion.Services.Web.OnVif.Common.RelayMode)o.@Mode)));
			// DelayTime is written as stored, whitespace included; the reader trims it, so a value
			// of " 5 " comes back as "5".
			WriteElementString(@"DelayTime", @"http://www.onvif.org/ver10/schema", ((System.String)o.@DelayTime));
            // Enum children are never omitted: the converters return a name or throw, so Mode and
            // IdleState always appear.
            WriteElementString(@"IdleState", @"http://www.onvif.org/ver10/schema", Write4_RelayIdleState(((Ion.Services.Web.OnVif.Common.RelayIdleState)o.@IdleState)));
            WriteEndElement(o);
        }

        /// <summary>
        /// closed and open map to the same words; any other numeric value throws with that number.
        /// </summary>
        string Write4_RelayIdleState(Ion.Services.Web.OnVif.Common.RelayIdleState v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.RelayIdleState.closed: s = @"closed"; break;
                case Ion.Services.Web.OnVif.Common.RelayIdleState.open: s = @"open"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayIdleState");
            }
            return s;
        }

        /// <summary>
        /// Names keep their capitalization, e.g. RelayMode.Bistable writes Bistable, and the reader
        /// expects exactly that spelling.
        /// </summary>
        string Write3_RelayMode(Ion.Services.Web.OnVif.Common.RelayMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.RelayMode.Monostable: s = @"Monostable"; break;
                case Ion.Services.Web.OnVif.Common.RelayMode.Bistable: s = @"Bistable"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayMode");
            }
            return s;
        }
        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Reads a SetRelayOutputSettings element and its nested Properties, comparing names by
    /// reference against atoms from InitIDs.
    /// </summary>
    public class XmlSerializationReaderSetRelayOutputSettings : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Entry point: a matching root is read, another element throws, and a non-element node
        /// goes to UnknownNode with null returned.
        /// </summary>
        public object Read7_SetRelayOutputSettings()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (((object)Reader.LocalName == (object)id1_SetRelayOutputSettings && (object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read6_SetRelayOutputSettings(false, false);
                }
                else
                    throw CreateUnknownNodeException();
            }
            else
            {
                UnknownNode((object)null, @"http://www.onvif.org/ver10/device/wsdl:SetRelayOutputSettings");
            }
            return (object)o;
        }

        /// <summary>
        /// Same loop shape as the relay state reader; flag 0 is RelayOutputToken and flag 1 is
        /// Properties.
        /// </summary>
        Ion.Services.Web.OnVif.Device.SetRelayOutputSettings Read6_SetRelayOutputSettings(bool isNullable, bool checkType)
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
			Ion.Services.Web.OnVif.Device.SetRelayOutputSettings o;
			o = new Ion.Services.Web.OnVif.Device.SetRelayOutputSettings();
            // Each flag lets its child be taken once; a repeated child is reported and skipped.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                // An empty root gives an object with a null Properties and the default token.
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_RelayOutputToken && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@RelayOutputToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_Properties && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Read5_RelayOutputSettings consumes the whole Properties subtree, end tag
                        // included, before the loop continues.
                        o.@Properties = Read5_RelayOutputSettings(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RelayOutputToken, http://www.onvif.org/ver10/device/wsdl:Properties");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:RelayOutputToken, http://www.onvif.org/ver10/device/wsdl:Properties");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Children must be in the schema namespace; a Mode in the device namespace is reported as
        /// unknown and skipped, leaving Mode at its default.
        /// </summary>
        Ion.Services.Web.OnVif.Common.RelayOutputSettings Read5_RelayOutputSettings(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            // When checkType is set, an xsi:type must name RelayOutputSettings in the schema
            // namespace or the read throws; the only caller passes false.
            if (checkType && !(xsiType == null))
            {
                if ((object)xsiType.Name != (object)id6_RelayOutputSettings || (object)xsiType.Namespace != (object)id7_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RelayOutputSettings o;
            o = new Ion.Services.Web.OnVif.Common.RelayOutputSettings();
            // Flags 0, 1 and 2 stand for Mode, DelayTime and IdleState.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                // An empty Properties element gives a settings object whose three members keep
                // their defaults.
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id8_Mode && (object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.@Mode = Read3_RelayMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id9_DelayTime && (object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        // CollapseWhitespace trims leading and trailing whitespace from the text
                        // before it is stored.
                        o.@DelayTime = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id10_IdleState && (object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.@IdleState = Read4_RelayIdleState(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:DelayTime, http://www.onvif.org/ver10/schema:IdleState");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:DelayTime, http://www.onvif.org/ver10/schema:IdleState");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Consumes the Properties end tag so the outer loop resumes on the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Case-sensitive inverse of Write4_RelayIdleState; any other word throws.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.RelayIdleState Read4_RelayIdleState(string s)
        {
            switch (s)
            {
                case @"closed": return global::Ion.Services.Web.OnVif.Common.RelayIdleState.closed;
                case @"open": return global::Ion.Services.Web.OnVif.Common.RelayIdleState.open;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.RelayIdleState));
            }
        }

        /// <summary>
        /// Case-sensitive inverse of Write3_RelayMode, so monostable in lower case throws.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.RelayMode Read3_RelayMode(string s)
        {
            switch (s)
            {
                case @"Monostable": return global::Ion.Services.Web.OnVif.Common.RelayMode.Monostable;
                case @"Bistable": return global::Ion.Services.Web.OnVif.Common.RelayMode.Bistable;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.RelayMode));
            }
        }

        protected override void InitCallbacks()
        {
        }
        /// <summary>
        /// Atomizes every name compared by reference in this reader; both namespaces are needed
        /// because the outer children and the Properties children live in different ones.
        /// </summary>
        protected override void InitIDs()
        {
            id10_IdleState = Reader.NameTable.Add(@"IdleState");
            id4_RelayOutputToken = Reader.NameTable.Add(@"RelayOutputToken");
            id1_SetRelayOutputSettings = Reader.NameTable.Add(@"SetRelayOutputSettings");
            id3_Item = Reader.NameTable.Add(@"");
            id5_Properties = Reader.NameTable.Add(@"Properties");
            id9_DelayTime = Reader.NameTable.Add(@"DelayTime");
            id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id6_RelayOutputSettings = Reader.NameTable.Add(@"RelayOutputSettings");
            id8_Mode = Reader.NameTable.Add(@"Mode");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }

		private string id10_IdleState;
		private string id4_RelayOutputToken;
		private string id1_SetRelayOutputSettings;
		private string id3_Item;
		private string id5_Properties;
		private string id9_DelayTime;
		private string id7_Item;
		private string id6_RelayOutputSettings;
		private string id8_Mode;
		private string id2_Item;
	}

    /// <summary>
    /// Same role as the other bases, bound to the SetRelayOutputSettings reader and writer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetRelayOutputSettings();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetRelayOutputSettings();
        }
    }

    /// <summary>
    /// Serializer for the SetRelayOutputSettings root; its casts rely on XmlSerializer1 having
    /// built the reader and writer.
    /// </summary>
    public sealed class SetRelayOutputSettingsSerializer : XmlSerializer1
    {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Checks only the root element name and namespace before Deserialize is attempted.
            return xmlReader.IsStartElement("SetRelayOutputSettings", "http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetRelayOutputSettings)writer).Write7_SetRelayOutputSettings(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetRelayOutputSettings)reader).Read7_SetRelayOutputSettings();
        }
    }

    /// <summary>
    /// Contract for SetRelayOutputSettings; all three tables share one key and are filled on first
    /// use.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get { return new XmlSerializationReaderSetRelayOutputSettings(); }
        }

        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterSetRelayOutputSettings(); }
        }

        private System.Collections.Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetRelayOutputSettings:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read7_SetRelayOutputSettings";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetRelayOutputSettings:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write7_SetRelayOutputSettings";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add throws on a repeated key instead of overwriting the stored serializer.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetRelayOutputSettings:http://www.onvif.org/ver10/device/wsdl::False:", new SetRelayOutputSettingsSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
			// Exact type match; derived classes are not accepted.
			if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetRelayOutputSettings)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
			// New serializer per call; null for every other type.
			if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetRelayOutputSettings)) return new SetRelayOutputSettingsSerializer();
            return null;
        }
    }
}

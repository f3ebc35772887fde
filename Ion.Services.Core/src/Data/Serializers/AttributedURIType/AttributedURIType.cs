    /*
     * Defines the XML serializer for an AttributedURIType carried as a MessageID element in the
     * WS-Addressing namespace. XmlSerializerContract is the entry point: it hands out fresh reader
     * and writer objects and, for that one type, an AttributedURITypeSerializer. That serializer
     * routes Serialize to Write3_MessageID and Deserialize to Read3_MessageID. The writer emits
     * the element's extension attributes and then its text value, and the reader rebuilds the same
     * two parts. The reader compares names by reference, so InitIDs must fill the name-table
     * strings before any read method runs.
     */
    namespace Ion.Services.Core.Data.Serializers.AttributedURIType
    {
    	/// <summary>
    	/// Low level serialization methods. Used by <see cref="AttributedURITypeSerializer" />.
    	/// </summary>
        public class XmlSerializationWriterAttributedURIType : global::System.Xml.Serialization.XmlSerializationWriter
        {
            /// <summary>
            /// Top-level write entry point; expects an AttributedURIType or null, since the cast
            /// throws for any other object.
            /// </summary>
            public void Write3_MessageID(object o)
            {
                // The document is started before the null check, so a null input still produces a
                // well-formed document holding one element.
                WriteStartDocument();
                // A null object becomes an empty MessageID element rather than an xsi:nil element,
                // because this root element is not nullable.
                if (o == null) {
                    WriteEmptyTag(@"MessageID", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                    return;
                }
                
                TopLevelElement();
                // Both flags are false, so the object is written without an xsi:type attribute and
                // must be exactly AttributedURIType.
                Write2_AttributedURIType(@"MessageID", @"http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Services.Core.Data.AttributedURIType)o), false, false);
            }
            
            /// <summary>
            /// Writes the element named n in namespace ns: its open tag, then each AnyAttr
            /// attribute, then Value as text, then the close tag.
            /// </summary>
            void Write2_AttributedURIType(string n, string ns, global::Ion.Services.Core.Data.AttributedURIType o, bool isNullable, bool needType)
            {
                // A null value writes nothing unless isNullable is set, in which case an xsi:nil
                // element stands in its place.
                if ((object)o == null) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                global::System.Type t;
                // When no xsi:type will be written, a subclass could not be told apart on reading,
                // so any runtime type other than AttributedURIType is rejected.
                if (!needType) {
                    t = o.GetType();
                    if (t != typeof(global::Ion.Services.Core.Data.AttributedURIType)) throw CreateUnknownTypeException(o);
                }
                
                // Attributes can only be written while the start tag is open, so AnyAttr has to be
                // written before the text value.
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType(@"AttributedURIType", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
                if (a != null) {
                    int i = 0;
                    for (i = 0; i < a.Length; i ++) {
                        global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(ai, o);
                    }
                }
                // A null Value leaves the element with no content, so it closes as an empty
                // element.
                if (o.@Value != null) {
                    WriteValue(((global::System.String)o.@Value));
                }
                WriteEndElement(o);
            }

            protected override void InitCallbacks() {
            }
        }
        
    	/// <summary>
    	/// Low level deserialization methods. Used by <see cref="AttributedURITypeSerializer" />.
    	/// </summary>
        public class XmlSerializationReaderAttributedURIType : global::System.Xml.Serialization.XmlSerializationReader
        {
            /// <summary>
            /// Top-level read entry point; the reader must be on or before a MessageID element in
            /// the WS-Addressing namespace, and null is returned when no element is found.
            /// </summary>
            public object Read3_MessageID()
            {
                object o = null;
                // Skips leading whitespace, comments and processing instructions so the node check
                // sees the first element or the end of input.
                Reader.MoveToContent();
                if (Reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                    // Reference equality works here because InitIDs stored these strings in the
                    // reader's name table, which hands back the same string instance for each
                    // equal name.
                    if (((object)Reader.LocalName == (object)id1_MessageID) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        o = Read2_AttributedURIType(false, false);
                    }
                    else {
                        // An element with any other name or namespace fails the read instead of
                        // being skipped.
                        throw CreateUnknownNodeException();
                    }
                }
                else {
                    UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID");
                }
                return (object)o;
            }
            
            /// <summary>
            /// Name-table copies of the type name, namespace and element name, set by InitIDs and
            /// compared by reference in the read methods.
            /// </summary>
            string id3_AttributedURIType;
            string id2_Item;
            string id1_MessageID;
            
            /// <summary>
            /// Builds an AttributedURIType from the current element: each non-xmlns attribute goes
            /// into AnyAttr and the text content into Value; child elements are passed to
            /// UnknownNode.
            /// </summary>
            Ion.Services.Core.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
            {
                // The xsi:type attribute is only looked up when checkType is set; otherwise
                // xsiType stays null and no type check runs.
                global::System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                // With isNullable set, an element marked xsi:nil yields null once the optional
                // type check has passed.
                if (isNullable) isNull = ReadNull();
                
                // A declared xsi:type must name AttributedURIType in the WS-Addressing namespace;
                // any other declared type throws.
                if (checkType && !(xsiType == null)) {
                    if ((object)(xsiType.Name) != (object)(id3_AttributedURIType) || (object)(xsiType.Namespace) != (object)(id2_Item))
                        throw CreateUnknownTypeException(xsiType);
                }
                if (isNull) return null;
                Ion.Services.Core.Data.AttributedURIType o;
                o = new Ion.Services.Core.Data.AttributedURIType();
                global::System.Xml.XmlAttribute[] a_0 = null;
                int ca_0 = 0;

                // Namespace declarations are skipped, so they are not kept in AnyAttr and are not
                // written back as ordinary attributes.
                while (Reader.MoveToNextAttribute())
                    if (!IsXmlnsAttribute(Reader.Name))
                    {
                        // Each attribute is copied into the serializer's XmlDocument so it can
                        // live on after the reader moves past it.
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                        ParseWsdlArrayType(attr);
                        // EnsureArrayIndex grows the buffer whenever index ca_0 is past its end,
                        // so a_0 may be longer than the attribute count.
                        a_0 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlAttribute));
                        a_0[ca_0++] = attr;
                    }

                // ShrinkArray trims the buffer to ca_0 entries; for example a five-slot buffer
                // holding two attributes becomes a two-item array.
                o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true);

                // Returns the reader from the last attribute to the element node so that the
                // empty-element test and ReadStartElement act on the element itself.
                Reader.MoveToElement();

                // A self-closing element has no text, so Value stays unset and only the attributes
                // are returned.
                if (Reader.IsEmptyElement) {
                    Reader.Skip();
                    o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true);
                    return o;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                // Reads until the element's end tag or the end of input, so a cut-off document
                // ends the loop instead of hanging it.
                while (Reader.NodeType != global::System.Xml.XmlNodeType.EndElement && Reader.NodeType != global::System.Xml.XmlNodeType.None) {
                    string s2 = null;
                    // Child elements are not part of this type; they go to UnknownNode and are not
                    // stored on the object.
                    if (Reader.NodeType == global::System.Xml.XmlNodeType.Element) {
                        UnknownNode((object)o, @"");
                    }
                    else {
                        // Text, CDATA and whitespace nodes are read into Value; any other node
                        // kind, such as a comment, goes to UnknownNode.
                        if (Reader.NodeType == global::System.Xml.XmlNodeType.Text || Reader.NodeType == global::System.Xml.XmlNodeType.CDATA || Reader.NodeType == global::System.Xml.XmlNodeType.Whitespace || Reader.NodeType == global::System.Xml.XmlNodeType.SignificantWhitespace) {
                            s2 = ReadString(s2, true);
                            o.@Value = s2;
                        }
                        else {
                            UnknownNode((object)o, @"");
                        }
                    }
                    Reader.MoveToContent();
                    // Guards the loop against passes that do not move the reader forward.
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }

                o.@AnyAttr = (global::System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true);
                // Consumes the end tag, leaving the reader on the node after this element for the
                // caller.
                ReadEndElement();
                return o;
            }

            protected override void InitCallbacks() {
            }
            
            /// <summary>
            /// Runs before any read method and atomizes the three names, which makes the reference
            /// comparisons in Read3_MessageID and Read2_AttributedURIType valid.
            /// </summary>
            protected override void InitIDs() {
                id3_AttributedURIType = Reader.NameTable.Add(@"AttributedURIType");
                id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
                id1_MessageID = Reader.NameTable.Add(@"MessageID");
            }
        }
        
    	/// <summary>
    	/// Base serializer that creates the reader and writer for <see cref="Ion.Services.Core.Data.AttributedURIType"/>. This class is an abstract class.
    	/// </summary>
        public abstract class XmlSerializer1 : global::System.Xml.Serialization.XmlSerializer
        {
            /// <summary>
            /// A new reader per deserialization, so no reader state carries over between calls.
            /// </summary>
            protected override global::System.Xml.Serialization.XmlSerializationReader CreateReader() {
                return new XmlSerializationReaderAttributedURIType();
            }
            protected override global::System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
                return new XmlSerializationWriterAttributedURIType();
            }
        }

    	/// <summary>
    	/// Formatter to serialize a <see cref="Ion.Services.Core.Data.AttributedURIType"/> instance that carries the custom qualified name
    	/// of a "MessageID" XML document element in "http://schemas.xmlsoap.org/ws/2004/08/addressing" namespace.
    	/// </summary>
        public sealed class AttributedURITypeSerializer : XmlSerializer1
        {
        	/// <summary>
        	/// Indicates whether this serializer can deserialize a specified XML document.
        	/// The <paramref name="xmlReader"/> parameter specifies the XML document to check.
        	/// </summary>
        	/// <param name="xmlReader">The <see cref="System.Xml.XmlReader"/> that points to the XML document to check.</param>
        	/// <returns><c>true</c> if the <see cref="System.Xml.Serialization.XmlSerializer"/> can deserialize the object that the
        	/// <paramref name="xmlReader"/> points to; otherwise, <c>false</c>.</returns>
            public override bool CanDeserialize(global::System.Xml.XmlReader xmlReader)
            {
                // Checks only the element name and namespace at the current start element;
                // attributes and content are not examined.
                return xmlReader.IsStartElement(@"MessageID", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }

            /// <summary>
            /// The writer passed in must be the type returned by CreateWriter; any other writer
            /// type makes the cast throw.
            /// </summary>
            protected override void Serialize(object objectToSerialize, global::System.Xml.Serialization.XmlSerializationWriter writer)
            {
                ((XmlSerializationWriterAttributedURIType)writer).Write3_MessageID(objectToSerialize);
            }

            protected override object Deserialize(global::System.Xml.Serialization.XmlSerializationReader reader)
            {
                return ((XmlSerializationReaderAttributedURIType)reader).Read3_MessageID();
            }
        }

    	/// <summary>
    	/// Serializer implementation that maps the <see cref="Ion.Services.Core.Data.AttributedURIType"/> type
    	/// to its reader, writer and serializer.
    	/// </summary>
        public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
        {
            /// <summary>
            /// Lookup tables built on first access and kept for the life of the contract object.
            /// </summary>
            global::System.Collections.Hashtable readMethods = null;
            global::System.Collections.Hashtable writeMethods = null;
            global::System.Collections.Hashtable typedSerializers = null;
            
            /// <summary>
            /// Returns a new <see cref="System.Xml.Serialization.XmlSerializationReader"/> instance.
            /// </summary>
            public override global::System.Xml.Serialization.XmlSerializationReader Reader {
                // Each access returns a new reader, so callers must not expect state to be shared
                // between two reads of this property.
                get { return new XmlSerializationReaderAttributedURIType(); }
            }

            /// <summary>
            /// Returns a new <see cref="System.Xml.Serialization.XmlSerializationWriter"/> instance.
            /// </summary>
            public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
                get { return new XmlSerializationWriterAttributedURIType(); }
            }
			
			/// <summary>
			/// Returns a hashtable of qualified type names and matching deserialization methods.
			/// </summary>
            public override global::System.Collections.Hashtable ReadMethods {
                get {
                    // The table is filled in a local and assigned to the field only if the field
                    // is still null, so the field never holds a half-filled table.
                    if (readMethods == null) {
                        global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key joins the type's full name, the namespace, the element name and a
                    // flag; the value names the reader method that handles that mapping.
                    _tmp[@"Ion.Services.Core.Data.AttributedURIType:http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID:False:"] = @"Read3_MessageID";

                        if (readMethods == null) readMethods = _tmp;
                    }
                    return readMethods;
                }
            }
            
			/// <summary>
			/// Returns a hashtable of qualified type names and matching serialization methods.
			/// </summary>
            public override global::System.Collections.Hashtable WriteMethods {
                get {
                    if (writeMethods == null) {
                        global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Same key as in ReadMethods, so a mapping finds its reader and writer method
                    // under one string.
                    _tmp[@"Ion.Services.Core.Data.AttributedURIType:http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID:False:"] = @"Write3_MessageID";

                        if (writeMethods == null) writeMethods = _tmp;
                    }
                    return writeMethods;
                }
            }
            
			/// <summary>
			/// Returns a hashtable of qualified type names and matching serializers.
			/// </summary>
			public override global::System.Collections.Hashtable TypedSerializers {
                get {
                    if (typedSerializers == null) {
                        global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The serializer instance is created once, on first access, and the same
                    // instance is then returned from this table.
                    _tmp.Add(@"Ion.Services.Core.Data.AttributedURIType:http://schemas.xmlsoap.org/ws/2004/08/addressing:MessageID:False:", new AttributedURITypeSerializer());

                        if (typedSerializers == null) typedSerializers = _tmp;
                    }
                    return typedSerializers;
                }
            }
            
			/// <summary>
			/// Specifies whether instances of the specified <paramref name="type"/> can be serialized with this formatter.
			/// </summary>
            public override bool CanSerialize(global::System.Type type) {
	            // Only the exact type matches; subclasses return false, which agrees with the
	            // writer's strict runtime type check.
	            if (type == typeof(global::Ion.Services.Core.Data.AttributedURIType)) return true;
    	        return false;
            }

        	/// <summary>
        	/// Returns a serializer for the specified <paramref name="type"/>, or <c>null</c> if the type is not supported.
        	/// </summary>
            public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
        		// Unlike TypedSerializers, this returns a new serializer on every call.
        		if (type == typeof(global::Ion.Services.Core.Data.AttributedURIType)) return new AttributedURITypeSerializer();

    			return null;
	        }
        }
    }

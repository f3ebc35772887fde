    namespace Ion.Services.Core.Data.Serializers.AttributedUnsignedLongType
    {
    	

    	/// <summary>
    	/// Formatter to serialize a <see cref="Ion.Services.Core.Data.AttributedUnsignedLongType"/> instance that carries the custom qualified name
    	/// of a "RetryAfter" XML document element in "http://schemas.xmlsoap.org/ws/2004/08/addressing" namespace.
    	/// </summary>
        public sealed class AttributedUnsignedLongTypeSerializer : XmlSerializer1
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
                // The element name and namespace must match the key used in the contract tables
                // and the name the writer emits, or documents written here will not be recognised
                // on read.
                return xmlReader.IsStartElement(@"RetryAfter", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }

            /// <summary>
            /// The writer passed in is the one created by the base class, so the cast only holds
            /// while that factory returns the matching writer type.
            /// </summary>
            protected override void Serialize(object objectToSerialize, global::System.Xml.Serialization.XmlSerializationWriter writer)
            {
                ((XmlSerializationWriterAttributedUnsignedLongType)writer).Write3_RetryAfter(objectToSerialize);
            }

            protected override object Deserialize(global::System.Xml.Serialization.XmlSerializationReader reader)
            {
                // The reader cast has the same dependency on the base class factory; a mismatched
                // reader type fails here with an invalid cast.
                return ((XmlSerializationReaderAttributedUnsignedLongType)reader).Read3_RetryAfter();
            }
        }
        
        
    	/// <summary>
    	/// Serializer implementation that maps the <see cref="Ion.Services.Core.Data.AttributedUnsignedLongType"/> type
    	/// to its reader, writer and serializer.
    	/// </summary>
        public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
        {
            /// <summary>
            /// Each table is built on first use and then reused for the life of this contract
            /// instance.
            /// </summary>
            global::System.Collections.Hashtable readMethods = null;
            global::System.Collections.Hashtable writeMethods = null;
            global::System.Collections.Hashtable typedSerializers = null;
            
            /// <summary>
            /// Returns a new <see cref="System.Xml.Serialization.XmlSerializationReader"/> instance.
            /// </summary>
            public override global::System.Xml.Serialization.XmlSerializationReader Reader {
                // A fresh reader is returned on every call, so no parse state is shared between
                // deserializations.
                get { return new XmlSerializationReaderAttributedUnsignedLongType(); }
            }

            /// <summary>
            /// Returns a new <see cref="System.Xml.Serialization.XmlSerializationWriter"/> instance.
            /// </summary>
            public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
                get { return new XmlSerializationWriterAttributedUnsignedLongType(); }
            }
			
			/// <summary>
			/// Returns a hashtable of qualified type names and matching deserialization methods.
			/// </summary>
            public override global::System.Collections.Hashtable ReadMethods {
                get {
                    if (readMethods == null) {
                        global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key combines type name, namespace, element name and nullability; the
                    // same key must appear in all three tables so a lookup finds the method and
                    // serializer together.
                    _tmp[@"Ion.Services.Core.Data.AttributedUnsignedLongType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter:False:"] = @"Read3_RetryAfter";

                        // The second null check keeps the first published table if another thread
                        // filled the field while this one was building its copy.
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
                    _tmp[@"Ion.Services.Core.Data.AttributedUnsignedLongType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter:False:"] = @"Write3_RetryAfter";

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
                    // Add throws on a duplicate key, unlike the indexer used in the other two
                    // tables; this table is only ever built with one entry.
                    _tmp.Add(@"Ion.Services.Core.Data.AttributedUnsignedLongType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter:False:", new AttributedUnsignedLongTypeSerializer());

                        if (typedSerializers == null) typedSerializers = _tmp;
                    }
                    return typedSerializers;
                }
            }
            
			/// <summary>
			/// Specifies whether instances of the specified <paramref name="type"/> can be serialized with this formatter.
			/// </summary>
            public override bool CanSerialize(global::System.Type type) {
	            // Only the exact type matches; a derived type is refused, which agrees with the
	            // writer throwing for any other runtime type.
	            if (type == typeof(global::Ion.Services.Core.Data.AttributedUnsignedLongType)) return true;
    	        return false;
            }

        	/// <summary>
        	/// Returns a serializer for the specified <paramref name="type"/>, or <c>null</c> if the type is not supported.
        	/// </summary>
            public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
        		// A new serializer is created per call rather than taken from the TypedSerializers
        		// table.
        		if (type == typeof(global::Ion.Services.Core.Data.AttributedUnsignedLongType)) return new AttributedUnsignedLongTypeSerializer();

    			return null;
	        }
        }
    }

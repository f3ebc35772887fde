/*
 * Binds XmlSerializer to a dedicated reader and writer for
 * Ion.Framework.Data.EndpointReferenceType, which is read and written as a ConsumerReference
 * element in the OASIS wsn/b-2 namespace. XmlSerializer1 creates the reader and writer.
 * EndpointReferenceTypeSerializer checks the root element and casts that reader or writer to call
 * its ConsumerReference method. XmlSerializerContract publishes the same method names and
 * serializer through lazily built hashtables sharing one key, and also answers by type.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.EndpointReferenceType
{
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderEndpointReferenceType();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterEndpointReferenceType();
        }
    }

    public sealed class EndpointReferenceTypeSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // IsStartElement moves past whitespace and similar nodes, then matches both the local
            // name and the namespace, so any other root element returns false.
            return xmlReader.IsStartElement("ConsumerReference", "http://docs.oasis-open.org/wsn/b-2");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter; any other writer type would throw
        /// InvalidCastException, and the same holds for the reader in Deserialize.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterEndpointReferenceType)writer).Write6_ConsumerReference(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderEndpointReferenceType)reader).Read6_ConsumerReference();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        #region Private Instance Field Variables
        /// <summary>
        /// Each table stays null until its property is first read, then is built once and reused.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        private global::System.Collections.Hashtable writeMethods = null;
        private global::System.Collections.Hashtable typedSerializers = null;
        #endregion

        public override global::System.Xml.Serialization.XmlSerializationReader Reader => new XmlSerializationReaderEndpointReferenceType();

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer => new XmlSerializationWriterEndpointReferenceType();

        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key joins the type name, namespace, element name and a False flag with
                    // colons. It must match the keys in WriteMethods and TypedSerializers
                    // character for character.
                    _tmp[@"Ion.Framework.Data.EndpointReferenceType:http://docs.oasis-open.org/wsn/b-2:ConsumerReference:False:"] = @"Read6_ConsumerReference";
                    // The second null check keeps a table another caller has already assigned
                    // rather than replacing it. Both tables hold the same single entry.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Framework.Data.EndpointReferenceType:http://docs.oasis-open.org/wsn/b-2:ConsumerReference:False:"] = @"Write6_ConsumerReference";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but the table is new and gets only this
                    // one entry.
                    _tmp.Add(@"Ion.Framework.Data.EndpointReferenceType:http://docs.oasis-open.org/wsn/b-2:ConsumerReference:False:", new Serializers.EndpointReferenceType.EndpointReferenceTypeSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override global::System.Boolean CanSerialize(global::System.Type type)
        {
            // Only the exact type matches, so a derived type returns false.
            if (type == typeof(global::Ion.Framework.Data.EndpointReferenceType)) return true;
            return false;
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type)
        {
            if (type == typeof(global::Ion.Framework.Data.EndpointReferenceType)) return new Serializers.EndpointReferenceType.EndpointReferenceTypeSerializer();
            // Any other type gets null here, matching CanSerialize returning false.
            return null;
        }
    }
}

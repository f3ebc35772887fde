/*
 * Connects the GetNetworkInterfacesResponse reader and writer to XmlSerializer. XmlSerializer1
 * creates the reader and writer instances. GetNetworkInterfacesResponseSerializer casts them back
 * and calls their Read83 and Write83 entry points. XmlSerializerContract exposes the same pairing
 * through lookup tables that share one key string for the type and namespace. Only
 * GetNetworkInterfacesResponse is supported; any other type gets false or null.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkInterfacesResponse
{
    /// <summary>
    /// Both factory methods return new instances, so each serialize or deserialize call gets its
    /// own reader or writer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetNetworkInterfacesResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetNetworkInterfacesResponse();
        }
    }

    public sealed class GetNetworkInterfacesResponseSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Only the name and namespace of the current start element are checked, not its
            // content. IsStartElement first moves past whitespace and comments to the next content
            // node.
            return xmlReader.IsStartElement("GetNetworkInterfacesResponse", "http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetNetworkInterfacesResponse)writer).Write83_GetNetworkInterfacesResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetNetworkInterfacesResponse)reader).Read83_GetNetworkInterfacesResponse();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <summary>
        /// Each access creates a new reader, so no state carries over between callers.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetNetworkInterfacesResponse(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetNetworkInterfacesResponse(); } }

        /// <summary>
        /// Stays null until ReadMethods is first read, then holds the cached table.
        /// </summary>
        System.Collections.Hashtable readMethods = null;

        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key joins the full type name, the element namespace and the nullable
                    // flag False. WriteMethods and TypedSerializers use the identical key, so
                    // lookups across the three tables match.
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read83_GetNetworkInterfacesResponse";
                    // The table is built in a local first, so the field is only ever assigned a
                    // fully populated table. If the field was set in the meantime, the existing
                    // table is kept.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;

        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write83_GetNetworkInterfacesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add is safe here because the table is brand new and holds this single key.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new Ion.Services.Web.OnVif.Device.Serializers.GetNetworkInterfacesResponse.GetNetworkInterfacesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override global::System.Boolean CanSerialize(global::System.Type type)
        {
            // This is an exact type match, so a subclass of the response returns false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse)) { return true; }
            return false;
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse)) { return new Ion.Services.Web.OnVif.Device.Serializers.GetNetworkInterfacesResponse.GetNetworkInterfacesResponseSerializer(); }
            // Null tells the caller that this contract has no serializer for the requested type.
            return null;
        }
    }
}

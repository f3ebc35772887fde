/*
 * Connects a GetVideoSourcesResponse reader and writer to XmlSerializer. XmlSerializer1 supplies
 * new reader and writer instances. GetVideoSourcesResponseSerializer recognises the root element
 * and routes Serialize and Deserialize to the numbered methods on those instances.
 * XmlSerializerContract exposes the same pairing through lazily built tables keyed by a
 * type-and-namespace string, and answers type queries for GetVideoSourcesResponse alone.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoSourcesResponse
{

/// <summary>
/// Each call returns a new reader or writer, so no serialization state is shared between
/// operations.
/// </summary>
public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
{
    protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
    {
        return new XmlSerializationReaderGetVideoSourcesResponse();
    }

    protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
    {
        return new XmlSerializationWriterGetVideoSourcesResponse();
    }
}

public sealed class GetVideoSourcesResponseSerializer : XmlSerializer1
{

    public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
    {
        // IsStartElement first skips to content, then checks both the name and the namespace. A
        // GetVideoSourcesResponse element in another namespace returns false.
        return xmlReader.IsStartElement("GetVideoSourcesResponse", "http://www.onvif.org/ver10/media/wsdl");
    }

    /// <summary>
    /// The cast assumes the writer came from CreateWriter above; a writer of any other type throws
    /// InvalidCastException.
    /// </summary>
    protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
    {
        ((XmlSerializationWriterGetVideoSourcesResponse)writer).Write83_GetVideoSourcesResponse(objectToSerialize);
    }

    protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
    {
        // Casts the reader the same way, so it must come from CreateReader above.
        return ((XmlSerializationReaderGetVideoSourcesResponse)reader).Read83_GetVideoSourcesResponse();
    }
}

public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
{
    /// <summary>
    /// These three tables stay null until their property is first read, then are built once and
    /// cached.
    /// </summary>
    private global::System.Collections.Hashtable readMethods = null;
    private global::System.Collections.Hashtable writeMethods = null;
    private global::System.Collections.Hashtable typedSerializers = null;

    public override global::System.Xml.Serialization.XmlSerializationReader Reader
    {
        get { return new XmlSerializationReaderGetVideoSourcesResponse(); }
    }

    public override global::System.Xml.Serialization.XmlSerializationWriter Writer
    {
        get { return new XmlSerializationWriterGetVideoSourcesResponse(); }
    }

    public override global::System.Collections.Hashtable ReadMethods
    {
        get
        {
            if (readMethods == null)
            {
                global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                // The key joins the type name, namespace and flags; the value is the name of the
                // method that handles that mapping.
                _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read83_GetVideoSourcesResponse";
                // The table is filled before it is assigned, so a reader never sees it half built.
                // If two threads race, the one that assigns first wins and the later copy is
                // discarded.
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
                _tmp[@"Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write83_GetVideoSourcesResponse";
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
                // Add would throw on a duplicate key, but the table is freshly created and holds
                // just this one entry.
                _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetVideoSourcesResponseSerializer());
                if (typedSerializers == null) typedSerializers = _tmp;
            }
            return typedSerializers;
        }
    }

    /// <summary>
    /// Uses an exact type comparison, so a subclass of GetVideoSourcesResponse returns false.
    /// </summary>
    public override System.Boolean CanSerialize(System.Type type)
    {
        if (type == typeof(global::Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse)) return true;
        return false;
    }

    public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
    {
        // Returns a new serializer on each call, and null rather than an exception for any other
        // type.
        if (type == typeof(global::Ion.Services.Web.OnVif.Media.GetVideoSourcesResponse)) return new GetVideoSourcesResponseSerializer();
        return null;
    }
}
}

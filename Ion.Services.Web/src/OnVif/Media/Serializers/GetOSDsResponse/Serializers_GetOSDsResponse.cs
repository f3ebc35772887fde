/*
 * Plugs a fixed reader and writer pair for GetOSDsResponse into XmlSerializer. XmlSerializer1
 * creates the reader and writer, GetOSDsResponseSerializer routes Serialize and Deserialize to
 * their GetOSDsResponse methods, and XmlSerializerContract exposes lookup tables that map a key
 * built from type name, namespace and flags to method names and to a serializer instance. Only
 * GetOSDsResponse is handled; for any other type the contract answers false or null.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetOSDsResponse {
  using System.Xml.Serialization;
  using System;
  using System.Xml;
  using System.Collections;
  using System.Xml.Schema;
  
  
  public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
    /// <summary>
    /// Each call returns a new reader or writer, so no parse or write state is shared between
    /// operations.
    /// </summary>
    protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
      return new XmlSerializationReaderGetOSDsResponse();
    }
    protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
      return new XmlSerializationWriterGetOSDsResponse();
    }
  }
  
  public sealed class GetOSDsResponseSerializer : XmlSerializer1 {
    
    public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Accepts only a GetOSDsResponse element in the media WSDL namespace; IsStartElement
            // first skips whitespace and comments to reach the next content node.
            return xmlReader.IsStartElement("GetOSDsResponse", "http://www.onvif.org/ver10/media/wsdl");
    }
    
    /// <summary>
    /// The writer must be the GetOSDsResponse writer, which CreateWriter supplies; a writer of
    /// another type throws InvalidCastException here.
    /// </summary>
    protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetOSDsResponse)writer).Write106_GetOSDsResponse(objectToSerialize);
    }
    
    protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetOSDsResponse)reader).Read106_GetOSDsResponse();
    }
  }
  
  public class XmlSerializerContract : XmlSerializerImplementation {
    
    private Hashtable readMethods = null;
    
    private Hashtable writeMethods = null;
    
    private Hashtable typedSerializers = null;
    
    public override XmlSerializationReader Reader {
      get {
        return new XmlSerializationReaderGetOSDsResponse();
      }
    }
    
    public override XmlSerializationWriter Writer {
      get {
        return new XmlSerializationWriterGetOSDsResponse();
      }
    }
    
    /// <summary>
    /// Built on first access and cached in the field; the key string joins type name, namespace and
    /// flags so a lookup finds the read method name for this one mapping.
    /// </summary>
    public override Hashtable ReadMethods {
      get {
        if ((readMethods == null)) {
          Hashtable _tmpReadMethods = new Hashtable();
          _tmpReadMethods["Ion.Services.Web.OnVif.Media.GetOSDsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read106_GetOSDsResponse";
          if ((readMethods == null)) {
            readMethods = _tmpReadMethods;
          }
        }
        return readMethods;
      }
    }
    
    public override Hashtable WriteMethods {
      get {
        if ((writeMethods == null)) {
          Hashtable _tmpWriteMethods = new Hashtable();
          _tmpWriteMethods["Ion.Services.Web.OnVif.Media.GetOSDsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write106_GetOSDsResponse";
          if ((writeMethods == null)) {
            writeMethods = _tmpWriteMethods;
          }
        }
        return writeMethods;
      }
    }
    
    /// <summary>
    /// Uses the same key as the method tables but maps it to a serializer instance, created once
    /// and reused from the cache.
    /// </summary>
    public override Hashtable TypedSerializers {
      get {
        if ((typedSerializers == null)) {
          Hashtable _tmpTypedSerializers = new Hashtable();
          _tmpTypedSerializers.Add("Ion.Services.Web.OnVif.Media.GetOSDsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetOSDsResponseSerializer());
          if ((typedSerializers == null)) {
            typedSerializers = _tmpTypedSerializers;
          }
        }
        return typedSerializers;
      }
    }
    
    public override System.Boolean CanSerialize(System.Type type) {
      if ((type == typeof(Ion.Services.Web.OnVif.Media.GetOSDsResponse))) {
        return true;
      }
      return false;
    }
    
    /// <summary>
    /// Returns a new serializer per call for GetOSDsResponse and null for any other type, matching
    /// CanSerialize.
    /// </summary>
    public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
      if ((type == typeof(Ion.Services.Web.OnVif.Media.GetOSDsResponse))) {
        return new GetOSDsResponseSerializer();
      }
      return null;
    }
  }
}

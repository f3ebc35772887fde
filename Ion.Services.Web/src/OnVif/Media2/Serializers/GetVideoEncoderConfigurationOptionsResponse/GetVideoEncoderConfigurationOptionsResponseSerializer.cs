/*
 * Connects the Media2 GetVideoEncoderConfigurationOptionsResponse type to a dedicated reader and
 * writer pair. The serializer recognizes the root element by name and namespace, and forwards
 * Serialize and Deserialize to Write7_Item and Read7_Item on the writer or reader it is given.
 * XmlSerializerContract creates those readers and writers and builds lazily filled tables, all
 * keyed by the same type string, that map to method names and to a serializer instance. It answers
 * CanSerialize and GetSerializer for this one type only.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationOptionsResponse
{
  using System;
  using System.Xml.Serialization;

  
  /// <summary>
  ///  Custom serializer for Media2.GetVideoEncoderConfigurationOptionsResponse
  /// </summary>
  public sealed class GetVideoEncoderConfigurationOptionsResponseSerializer : XmlSerializer1
  {
    public override Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
    {
      // IsStartElement first moves past whitespace and comments, then requires both the local name
      // and the namespace to match; any other root returns false.
      return xmlReader.IsStartElement(
        @"GetVideoEncoderConfigurationOptionsResponse",
        @"http://www.onvif.org/ver20/media/wsdl");
    }

    /// <summary>
    /// The writer must be the matching writer type, which the contract's Writer property supplies;
    /// any other writer makes the cast throw.
    /// </summary>
    protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
    {
      ((XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse)(writer)).Write7_Item(objectToSerialize);
    }

    protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
    {
      return ((XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse)(reader)).Read7_Item();
    }
  }

  public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
  {
    public override System.Xml.Serialization.XmlSerializationReader Reader
    {
      // A new reader is returned on each access, so no reader state carries over from one
      // deserialization to the next.
      get { return new XmlSerializationReaderGetVideoEncoderConfigurationOptionsResponse(); }
    }

    public override System.Xml.Serialization.XmlSerializationWriter Writer
    {
      get { return new XmlSerializationWriterGetVideoEncoderConfigurationOptionsResponse(); }
    }

    /// <summary>
    /// Cached after first use; readMethods, writeMethods and typedSerializers all use the same type
    /// string as their key.
    /// </summary>
    System.Collections.Hashtable readMethods = null;
    public override System.Collections.Hashtable ReadMethods
    {
      get
      {
        if ((readMethods == null))
        {
          System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
          _tmp[@"Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read7_Item";
          // The table is filled completely before it is assigned, so a caller never sees a partly
          // filled table.
          if ((readMethods == null))
          {
            readMethods = _tmp;
          }
        }
        return readMethods;
      }
    }

    System.Collections.Hashtable writeMethods = null;
    public override System.Collections.Hashtable WriteMethods
    {
      get
      {
        if ((writeMethods == null))
        {
          System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
          _tmp[@"Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write7_Item";
          if ((writeMethods == null))
          {
            writeMethods = _tmp;
          }
        }
        return writeMethods;
      }
    }

    System.Collections.Hashtable typedSerializers = null;
    public override System.Collections.Hashtable TypedSerializers
    {
      get
      {
        if ((typedSerializers == null))
        {
          System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
          // Add is safe here because the table was just created and holds no entry under this key.
          _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationOptionsResponse.GetVideoEncoderConfigurationOptionsResponseSerializer());
          if ((typedSerializers == null))
          {
            typedSerializers = _tmp;
          }
        }
        return typedSerializers;
      }
    }

    public override Boolean CanSerialize(System.Type type)
    {
      // This is an exact type comparison, so a subclass of the response type is reported as not
      // serializable.
      if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse)))
      {
        return true;
      }
      return false;
    }

    public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
    {
      if ((type == typeof(Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationOptionsResponse)))
      {
        return new Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationOptionsResponse.GetVideoEncoderConfigurationOptionsResponseSerializer();
      }
      // Any other type gets null; the matching type gets a fresh serializer on each call.
      return null;
    }
  }
}

/*
 * Exposes the SetVideoSourceConfiguration serializer through XmlSerializerImplementation. The
 * Reader and Writer properties create new instances on every get. The three tables each map a
 * single type key to a read method name, a write method name and a typed serializer. CanSerialize
 * and GetSerializer accept only that exact type.
 */
using System.Collections;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetVideoSourceConfiguration
{
  public class XmlSerializerContract : XmlSerializerImplementation
  {
    /// <summary>
    /// All three tables are built on the first get and then reused. Each is keyed by the type's
    /// full name, namespace and flags joined with colons.
    /// </summary>
    private Hashtable readMethods;
    private Hashtable writeMethods;
    private Hashtable typedSerializers;

    public override XmlSerializationReader Reader
    {
      get
      {
        return new XmlSerializationReaderSetVideoSourceConfiguration();
      }
    }

    public override XmlSerializationWriter Writer
    {
      get
      {
        return new XmlSerializationWriterSetVideoSourceConfiguration();
      }
    }

    public override Hashtable ReadMethods
    {
      get
      {
        if (readMethods == null)
        {
          Hashtable hashtable = new Hashtable();
          // The same key string appears in all three tables, so changing it in one place but not
          // the others makes the tables disagree.
          hashtable["Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read84_SetVideoSourceConfiguration";
          // The table is built in a local and assigned only if the field is still null. A table
          // already stored by an earlier caller is kept and not replaced.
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
          hashtable["Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write84_SetVideoSourceConfiguration";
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
          // Add would throw on a duplicate key, but the table is new here, so it holds exactly one
          // entry.
          hashtable.Add("Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration:http://www.onvif.org/ver20/media/wsdl::False:", new SetVideoSourceConfigurationSerializer());
          if (typedSerializers == null)
          {
            typedSerializers = hashtable;
          }
        }
        return typedSerializers;
      }
    }

    public override bool CanSerialize(System.Type type)
    {
      // The comparison is by exact type, so a subclass of SetVideoSourceConfiguration returns
      // false.
      if (type == typeof (Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration))
          return true;
      return false;
    }

    public override XmlSerializer GetSerializer(System.Type type)
    {
      // Returns a new serializer on each call, and null for any type other than the exact request
      // type.
      if (type == typeof (Ion.Services.Web.OnVif.Media2.SetVideoSourceConfiguration))
          return new SetVideoSourceConfigurationSerializer();
      return (XmlSerializer) null;
    }
  }
}

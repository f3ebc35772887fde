/*
 * Supplies the SetVideoSourceConfiguration reader and writer types that the typed serializer casts
 * to. Each call returns a new instance, so no state carries over between calls.
 */
using Ion.Common;
using Ion.Services.Web.OnVif.Media2;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetVideoSourceConfiguration
{
  public abstract class XmlSerializer1 : XmlSerializer
  {
    protected override XmlSerializationReader CreateReader()
    {
      return (XmlSerializationReader) new XmlSerializationReaderSetVideoSourceConfiguration();
    }

    protected override XmlSerializationWriter CreateWriter()
    {
      return (XmlSerializationWriter) new XmlSerializationWriterSetVideoSourceConfiguration();
    }
  }
}

/*
 * Typed serializer for the SetVideoSourceConfiguration request: it accepts a reader positioned on
 * that element in the media namespace and routes serialize and deserialize calls to the matching
 * writer and reader entry points.
 */
using Ion.Common;
using Ion.Services.Web.OnVif.Media2;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetVideoSourceConfiguration
{
  public sealed class SetVideoSourceConfigurationSerializer : XmlSerializer1
  {
    public override bool CanDeserialize(XmlReader xmlReader)
    {
      return xmlReader.IsStartElement("SetVideoSourceConfiguration", "http://www.onvif.org/ver20/media/wsdl");
    }

    /// <summary>
    /// The cast expects the writer from XmlSerializer1.CreateWriter. Any other writer type would
    /// throw InvalidCastException.
    /// </summary>
    protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
    {
      ((XmlSerializationWriterSetVideoSourceConfiguration) writer).Write84_SetVideoSourceConfiguration(objectToSerialize);
    }

    protected override object Deserialize(XmlSerializationReader reader)
    {
      return ((XmlSerializationReaderSetVideoSourceConfiguration) reader).Read84_SetVideoSourceConfiguration();
    }
  }
}

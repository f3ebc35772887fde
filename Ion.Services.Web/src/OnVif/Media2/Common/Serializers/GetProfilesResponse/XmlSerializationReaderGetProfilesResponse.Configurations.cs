namespace Ion.Services.Web.OnVif.Media2.Common.Serializers.GetProfilesResponse
{
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Common;

    /// <summary>
    /// The readers of the profile members whose generated methods the other parts of this reader call:
    /// each reads the current element with the serializer of its type and leaves the reader after it.
    /// </summary>
    public partial class XmlSerializationReaderGetProfilesResponse
    {
        private PTZSpeed Read38_PTZSpeed(bool isNullable, bool checkType)
        {
            return ReadElementAs<PTZSpeed>();
        }

        private VideoEncoder2Configuration Read69_VideoEncoder2Configuration(bool isNullable, bool checkType)
        {
            return ReadElementAs<VideoEncoder2Configuration>();
        }

        private AudioEncoder2Configuration Read63_AudioEncoder2Configuration(bool isNullable, bool checkType)
        {
            return ReadElementAs<AudioEncoder2Configuration>();
        }

        private VideoAnalyticsConfiguration Read29_VideoAnalyticsConfiguration(bool isNullable, bool checkType)
        {
            return ReadElementAs<VideoAnalyticsConfiguration>();
        }

        private MetadataConfiguration Read62_MetadataConfiguration(bool isNullable, bool checkType)
        {
            return ReadElementAs<MetadataConfiguration>();
        }

        private T ReadElementAs<T>()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(Reader.LocalName) { Namespace = Reader.NamespaceURI });
            return (T)serializer.Deserialize(Reader);
        }
    }
}

/*
 * Hands the base XmlSerializer the Move reader and writer, creating a fresh instance on each call
 * so no state carries over between operations.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.Move
{
	/// <remarks/>
	public abstract class XmlSerializer1 : global::System.Xml.Serialization.XmlSerializer
	{
		protected override global::System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderMove();
		}

		protected override global::System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterMove();
		}
	}
}

/*
 * Binds the Move element of the ONVIF imaging namespace to the Move reader and writer:
 * CanDeserialize tests the start tag, and the other two cast and delegate.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.Move
{
	/// <remarks/>
	public sealed class MoveSerializer : XmlSerializer1
	{
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			return xmlReader.IsStartElement(@"Move", @"http://www.onvif.org/ver20/imaging/wsdl");
		}

		/// <summary>
		/// The cast holds because XmlSerializer1.CreateWriter supplies this writer type.
		/// </summary>
		protected override void Serialize(object objectToSerialize, global::System.Xml.Serialization.XmlSerializationWriter writer)
		{
			((XmlSerializationWriterMove)writer).Write7_Move(objectToSerialize);
		}

		protected override global::System.Object Deserialize(global::System.Xml.Serialization.XmlSerializationReader reader)
		{
			return ((XmlSerializationReaderMove)reader).Read7_Move();
		}
	}
}

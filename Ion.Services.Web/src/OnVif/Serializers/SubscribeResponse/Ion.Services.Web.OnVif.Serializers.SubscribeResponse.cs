/*
 * Reads and writes the SubscribeResponse type as XML in the WS-Notification namespace through the
 * XmlSerializer extension points. XmlSerializer1 supplies a matching reader and writer,
 * SubscribeResponseSerializer casts them to reach the type-specific read and write methods, and
 * XmlSerializerContract maps one key for the type to those method names and to a serializer
 * instance.
 */
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Serializers.SubscribeResponse
{
	/// <summary>
	/// Subclasses depend on these two overrides, because their casts to the SubscribeResponse
	/// reader and writer succeed only with these types.
	/// </summary>
	public abstract class XmlSerializer1 : XmlSerializer
	{
		//Serializer
		protected override XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderSubscribeResponse();
		}

		//Serializer
		protected override XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterSubscribeResponse();
		}
	}

	//Serializer
	public sealed class SubscribeResponseSerializer : XmlSerializer1
	{
		//Serializer
		public override bool CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			// Tests only the current start element's local name and namespace, so input rooted at
			// any other element returns false.
			return xmlReader.IsStartElement("SubscribeResponse", "http://docs.oasis-open.org/wsn/b-2");
		}

		//Serializer
		protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
		{
			((XmlSerializationWriterSubscribeResponse)writer).Write7_SubscribeResponse(objectToSerialize);
		}

		//Serializer
		protected override object Deserialize(XmlSerializationReader reader)
		{
			// The cast succeeds because CreateReader returns this exact reader type.
			return ((XmlSerializationReaderSubscribeResponse)reader).Read8_SubscribeResponse();
		}
	}

	//Serializer
	public class XmlSerializerContract : XmlSerializerImplementation
	{
		/// <summary>
		/// Built on first access and then reused.
		/// </summary>
		private System.Collections.Hashtable readMethods = null;
		public override System.Collections.Hashtable ReadMethods
		{
			get
			{
				if (readMethods == null)
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Event.SubscribeResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Read8_SubscribeResponse";
					// The second null check keeps a table that was already assigned rather than
					// replacing it; both tables hold the same single entry.
					if (readMethods == null) readMethods = _tmp;
				}
				return readMethods;
			}
		}
		private System.Collections.Hashtable writeMethods = null;
		public override System.Collections.Hashtable WriteMethods
		{
			get
			{
				if (writeMethods == null)
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Event.SubscribeResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Write7_SubscribeResponse";
					if (writeMethods == null) writeMethods = _tmp;
				}
				return writeMethods;
			}
		}
		private System.Collections.Hashtable typedSerializers = null;
		public override System.Collections.Hashtable TypedSerializers
		{
			get
			{
				if (typedSerializers == null)
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// A single Add on a fresh table cannot hit a duplicate key.
					_tmp.Add(@"Ion.Services.Web.OnVif.Event.SubscribeResponse:http://docs.oasis-open.org/wsn/b-2::False:", new SubscribeResponseSerializer());
					if (typedSerializers == null) typedSerializers = _tmp;
				}
				return typedSerializers;
			}
		}

		//Serializer
		public override bool CanSerialize(System.Type type)
		{
			// Matches the exact type only, so derived types return false.
			if (type == typeof(global::Ion.Services.Web.OnVif.Event.SubscribeResponse)) return true;
			return false;
		}

		//Serializer
		public override XmlSerializer GetSerializer(System.Type type)
		{
			if (type == typeof(global::Ion.Services.Web.OnVif.Event.SubscribeResponse)) return new SubscribeResponseSerializer();
			// Any other type gets null instead of an exception.
			return null;
		}

		//Serializer
		public override XmlSerializationReader Reader
		{
			get
			{
				// Each access creates a new reader, so callers share no reader state.
				return new XmlSerializationReaderSubscribeResponse();
			}
		}

		//Serializer
		public override XmlSerializationWriter Writer
		{
			get
			{
				return new XmlSerializationWriterSubscribeResponse();
			}
		}
	}
}

/*
 * Connects the SetOSD message type to its XML reader and writer for XmlSerializer. XmlSerializer1
 * creates the reader and writer. SetOSDSerializer sends Serialize and Deserialize to the SetOSD
 * entry methods on them. XmlSerializerContract offers lookup tables and a factory so the SetOSD
 * type can be matched to this serializer. The three tables share one key string, which links the
 * type mapping to the read method name, the write method name and the typed serializer.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.SetOSD {
	using System;
	using System.Xml.Serialization;
	using System.Collections;
	
	/// <summary>
	/// Each call returns a new reader or writer instance.
	/// </summary>
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
		
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
			return new XmlSerializationReaderSetOSD();
		}
		
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
			return new XmlSerializationWriterSetOSD();
		}
	}

	public sealed class SetOSDSerializer : XmlSerializer1 {
		
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
			// Only the element name and namespace are checked, not the content, and IsStartElement
			// may move the reader past whitespace to the next content node.
			return xmlReader.IsStartElement(@"SetOSD", @"http://www.onvif.org/ver20/media/wsdl");
		}

		/// <summary>
		/// The cast holds because the inherited CreateWriter returns exactly this writer type;
		/// Deserialize relies on CreateReader in the same way.
		/// </summary>
		protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
			((XmlSerializationWriterSetOSD)writer).Write106_SetOSD(objectToSerialize);
		}

		protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
			return ((XmlSerializationReaderSetOSD)reader).Read106_SetOSD();
		}
	}

	public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
		/// <summary>
		/// The three tables start null, are built on first access and are then cached for later
		/// calls.
		/// </summary>
		private System.Collections.Hashtable readMethods = null;
		private System.Collections.Hashtable writeMethods = null;
		private System.Collections.Hashtable typedSerializers = null;

		public override System.Xml.Serialization.XmlSerializationReader Reader {
			get { return new XmlSerializationReaderSetOSD(); }
		}

		public override System.Xml.Serialization.XmlSerializationWriter Writer {
			get { return new XmlSerializationWriterSetOSD(); }
		}

		public override System.Collections.Hashtable ReadMethods {
			get {
				if (readMethods == null) {
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Media2.SetOSD:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read106_SetOSD";
					// The second null check keeps a table that is already stored instead of
					// replacing it.
					if (readMethods == null) readMethods = _tmp;
				}
				return readMethods;
			}
		}

		public override System.Collections.Hashtable WriteMethods {
			get {
				if (writeMethods == null) {
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Media2.SetOSD:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write106_SetOSD";
					if (writeMethods == null) writeMethods = _tmp;
				}
				return writeMethods;
			}
		}

		public override System.Collections.Hashtable TypedSerializers {
			get {
				if (typedSerializers == null) {
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// Unlike the indexer used for the other tables, Add throws on a duplicate key,
					// but the table is new and holds only this one entry.
					_tmp.Add(@"Ion.Services.Web.OnVif.Media2.SetOSD:http://www.onvif.org/ver20/media/wsdl::False:", new SetOSDSerializer());
					if (typedSerializers == null) typedSerializers = _tmp;
				}
				return typedSerializers;
			}
		}

		public override System.Boolean CanSerialize(System.Type type) {
			// Only the exact SetOSD type is supported; derived types return false.
			if (type == typeof(Ion.Services.Web.OnVif.Media2.SetOSD)) return true;
			return false;
		}

		public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
			// Each call returns a new serializer, and any other type gets null instead of an
			// exception.
			if (type == typeof(Ion.Services.Web.OnVif.Media2.SetOSD)) return new SetOSDSerializer();
			return null;
		}
	}
}

/*
 * Gives XmlSerializer a prepared implementation for the Move type. It maps the Move type key to
 * the reader and writer entry method names and to a MoveSerializer, and it reports support for
 * Move only.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.Move
{
	/// <remarks/>
	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
	{
		/// <summary>
		/// The three tables start as null, are built on the first read of their property and are
		/// then kept.
		/// </summary>
		private global::System.Collections.Hashtable readMethods = null;

		private global::System.Collections.Hashtable writeMethods = null;

		private global::System.Collections.Hashtable typedSerializers = null;

		public override global::System.Xml.Serialization.XmlSerializationReader Reader
		{
			get
			{
				// A new reader is returned on every get.
				return new XmlSerializationReaderMove();
			}
		}

		public override global::System.Xml.Serialization.XmlSerializationWriter Writer
		{
			get
			{
				return new XmlSerializationWriterMove();
			}
		}

		public override global::System.Collections.Hashtable ReadMethods
		{
			get
			{
				if (this.readMethods == null)
				{
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					// The key names the Move type and its namespace; the value is the entry method
					// on XmlSerializationReaderMove.
					_tmp[@"Ion.Services.Web.OnVif.Imaging.Move:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Read7_Move";
					if (this.readMethods == null)
					{
						this.readMethods = _tmp;
					}
				}
				return this.readMethods;
			}
		}

		public override global::System.Collections.Hashtable WriteMethods
		{
			get
			{
				if (this.writeMethods == null)
				{
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					_tmp[@"Ion.Services.Web.OnVif.Imaging.Move:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Write7_Move";
					if (this.writeMethods == null)
					{
						this.writeMethods = _tmp;
					}
				}
				return this.writeMethods;
			}
		}

		public override global::System.Collections.Hashtable TypedSerializers
		{
			get
			{
				if (this.typedSerializers == null)
				{
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					// Each table is built in _tmp and assigned only if the field is still null, so
					// a table already in place is never replaced.
					_tmp.Add(@"Ion.Services.Web.OnVif.Imaging.Move:http://www.onvif.org/ver20/imaging/wsdl::False:", new MoveSerializer());
					if (this.typedSerializers == null)
					{
						this.typedSerializers = _tmp;
					}
				}
				return this.typedSerializers;
			}
		}

		public override System.Boolean CanSerialize(System.Type type)
		{
			// Only the exact Move type counts; a derived type returns false.
			if (type == typeof(global::Ion.Services.Web.OnVif.Imaging.Move)) return true;
			return false;
		}

		public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
		{
			if (type == typeof(global::Ion.Services.Web.OnVif.Imaging.Move))
			{
				return new MoveSerializer();
			}
			return null;
		}
	}
}

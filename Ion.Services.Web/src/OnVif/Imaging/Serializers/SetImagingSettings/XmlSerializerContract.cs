/*
 * Registers the SetImagingSettings type with XmlSerializer in the same way as the Move contract.
 * Tables built on first access map the type's key to the Read25 and Write25 method names and to a
 * SetImagingSettingsSerializer, while Reader and Writer hand out fresh SetImagingSettings reader
 * and writer instances.
 */
namespace Ion.Services.Web.OnVif.Imaging.Serializers.SetImagingSettings
{
	/// <remarks/>
	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
	{
		/// <summary>
		/// Each field is null until the first use of ReadMethods, WriteMethods or TypedSerializers,
		/// in that order.
		/// </summary>
		private global::System.Collections.Hashtable readMethods = null;

		private global::System.Collections.Hashtable writeMethods = null;

		private global::System.Collections.Hashtable typedSerializers = null;

		public override global::System.Xml.Serialization.XmlSerializationReader Reader
		{
			get
			{
				// A new reader per get, so separate operations share no reader state.
				return new XmlSerializationReaderSetImagingSettings();
			}
		}

		public override global::System.Xml.Serialization.XmlSerializationWriter Writer
		{
			get
			{
				return new XmlSerializationWriterSetImagingSettings();
			}
		}

		public override global::System.Collections.Hashtable ReadMethods
		{
			get
			{
				if (this.readMethods == null)
				{
					global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
					// The value names the entry method used for this type key; it has to match a
					// method on the SetImagingSettings reader.
					_tmp[@"Ion.Services.Web.OnVif.Imaging.SetImagingSettings:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Read25_SetImagingSettings";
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
					// Same key as the read table, so reading and writing resolve the same type.
					_tmp[@"Ion.Services.Web.OnVif.Imaging.SetImagingSettings:http://www.onvif.org/ver20/imaging/wsdl::False:"] = @"Write25_SetImagingSettings";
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
					_tmp.Add(@"Ion.Services.Web.OnVif.Imaging.SetImagingSettings:http://www.onvif.org/ver20/imaging/wsdl::False:", new SetImagingSettingsSerializer());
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
			// True only for the exact SetImagingSettings type.
			if (type == typeof(global::Ion.Services.Web.OnVif.Imaging.SetImagingSettings)) return true;
			return false;
		}

		public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
		{
			if (type == typeof(global::Ion.Services.Web.OnVif.Imaging.SetImagingSettings))
			{
				return new SetImagingSettingsSerializer();
			}
			// Any other type gets null, meaning this contract has no serializer for it.
			return null;
		}
	}
}

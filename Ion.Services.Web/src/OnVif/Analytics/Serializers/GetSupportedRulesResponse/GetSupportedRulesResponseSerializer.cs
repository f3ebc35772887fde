/*
 * Hooks the ONVIF analytics GetSupportedRulesResponse message into XmlSerializer, in the same
 * arrangement as the GetSupportedRules request serializer. XmlSerializer1 supplies the response
 * writer and reader classes. GetSupportedRulesResponseSerializer sends Serialize and Deserialize
 * to their Write14 and Read14 methods. XmlSerializerContract publishes those method names and a
 * serializer instance under one key made of the type name and the analytics namespace.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedRulesResponse
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	
	
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
	{
		
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderGetSupportedRulesResponse();
		}
		
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterGetSupportedRulesResponse();
		}
	}
	
	public sealed class GetSupportedRulesResponseSerializer : XmlSerializer1
	{
		
		/// <summary>
		/// Only the root element's name and namespace are tested, so a matching root is accepted
		/// here whatever its children are.
		/// </summary>
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			return xmlReader.IsStartElement("GetSupportedRulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
		}
		
		/// <summary>
		/// The casts in Serialize and Deserialize rely on the writer and reader coming from
		/// XmlSerializer1's CreateWriter and CreateReader.
		/// </summary>
		protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
		{
			((XmlSerializationWriterGetSupportedRulesResponse)(writer)).Write14_GetSupportedRulesResponse(objectToSerialize);
		}
		
		protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
		{
			return ((XmlSerializationReaderGetSupportedRulesResponse)(reader)).Read14_GetSupportedRulesResponse();
		}
	}
	
	/// <summary>
	/// The three tables share one key, so a change to the type name or namespace must be made in
	/// all three.
	/// </summary>
	public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
	{
		private System.Collections.Hashtable readMethods;
		private System.Collections.Hashtable writeMethods;
		private System.Collections.Hashtable typedSerializers;
		
		public override System.Xml.Serialization.XmlSerializationReader Reader
		{
			get
			{
				return new XmlSerializationReaderGetSupportedRulesResponse();
			}
		}
		
		public override System.Xml.Serialization.XmlSerializationWriter Writer
		{
			get
			{
				return new XmlSerializationWriterGetSupportedRulesResponse();
			}
		}
		
		public override System.Collections.Hashtable ReadMethods
		{
			get
			{
				// Built on first use; the inner null check keeps a table that is already stored
				// instead of replacing it.
				if ((this.readMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp["Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse:http://www.onvif.org/v" +
						"er20/analytics/wsdl::False:"] = "Read14_GetSupportedRulesResponse";
					if ((readMethods == null))
					{
						readMethods = _tmp;
					}
				}
				return this.readMethods;
			}
		}
		
		public override System.Collections.Hashtable WriteMethods
		{
			get
			{
				if ((this.writeMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp["Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse:http://www.onvif.org/v" +
						"er20/analytics/wsdl::False:"] = "Write14_GetSupportedRulesResponse";
					if ((writeMethods == null))
					{
						writeMethods = _tmp;
					}
				}
				return this.writeMethods;
			}
		}
		
		public override System.Collections.Hashtable TypedSerializers
		{
			get
			{
				if ((this.typedSerializers == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					// Add would throw on a duplicate key, but the table is new and receives a
					// single entry.
					_tmp.Add("Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse:http://www.onvif" +
							".org/ver20/analytics/wsdl::False:", new GetSupportedRulesResponseSerializer());
					if ((typedSerializers == null))
					{
						typedSerializers = _tmp;
					}
				}
				return this.typedSerializers;
			}
		}
		
		/// <summary>
		/// Exact type match only; a type derived from GetSupportedRulesResponse is not accepted.
		/// </summary>
		public override System.Boolean CanSerialize(System.Type type)
		{
			if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse)))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Creates a new serializer per call for the response type, and returns null for anything
		/// else.
		/// </summary>
		public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
		{
			if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse)))
			{
				return new GetSupportedRulesResponseSerializer();
			}
			return null;
		}
	}
}

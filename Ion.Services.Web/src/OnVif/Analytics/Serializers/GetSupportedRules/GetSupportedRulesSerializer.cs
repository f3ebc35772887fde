/*
 * Converts the ONVIF analytics GetSupportedRules request between a GetSupportedRules object and
 * XML, building on the XmlSerializer reader and writer base classes. GetSupportedRulesSerializer
 * is the entry point. XmlSerializer obtains the writer or reader through XmlSerializer1, and
 * Serialize or Deserialize then hands the object or reader to the typed class here. The writer
 * emits one GetSupportedRules element holding a ConfigurationToken child, and the reader rebuilds
 * a new object from that same shape. XmlSerializerContract publishes the same pieces through
 * tables that share one key built from the type and namespace.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedRules
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	
	
	public class XmlSerializationWriterGetSupportedRules : System.Xml.Serialization.XmlSerializationWriter
	{
		
		/// <summary>
		/// For a null object it still writes an empty GetSupportedRules element, so the output is a
		/// complete document. Otherwise it marks the root with TopLevelElement and delegates with
		/// isNullable and needType both false.
		/// </summary>
		public void Write3_GetSupportedRules(object o)
		{
			WriteStartDocument();
			if ((o == null))
			{
				WriteEmptyTag("GetSupportedRules", "http://www.onvif.org/ver20/analytics/wsdl");
				return;
			}
			TopLevelElement();
			Write2_GetSupportedRules("GetSupportedRules", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.GetSupportedRules)(o)), false, false);
		}
		
		/// <summary>
		/// With needType false, only the exact GetSupportedRules type is accepted, and an instance
		/// of a derived type throws instead of being written without its type. With needType true,
		/// an xsi:type attribute is written after the start tag.
		/// </summary>
		private void Write2_GetSupportedRules(string n, string ns, Ion.Services.Web.OnVif.Analytics.GetSupportedRules o, bool isNullable, bool needType)
		{
			// A null object produces an xsi:nil element only when isNullable is set; otherwise
			// nothing is written for it.
			if ((o == null))
			{
				if (isNullable)
				{
					WriteNullTagLiteral(n, ns);
				}
				return;
			}
			if (((needType == false) 
						&& (object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRules)))
			{
				throw CreateUnknownTypeException(o);
			}
			WriteStartElement(n, ns, o, false, null);
			if ((needType == true))
			{
				WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
			}
			// ConfigurationToken is the only child element this writer produces.
			WriteElementString("ConfigurationToken", "http://www.onvif.org/ver20/analytics/wsdl", ((string)(o.ConfigurationToken)));
			WriteEndElement(o);
		}
		
		protected override void InitCallbacks()
		{
		}
	}
	
	/// <summary>
	/// Name and namespace checks here compare strings by reference, not by content, so InitIDs must
	/// have filled the id fields from this reader's NameTable before any Read method runs.
	/// </summary>
	public class XmlSerializationReaderGetSupportedRules : System.Xml.Serialization.XmlSerializationReader
	{
		/// <summary>
		/// Hold the atomized strings returned by the NameTable; the == tests below are valid only
		/// because the reader returns these same instances.
		/// </summary>
		private string id4_ConfigurationToken;
		private string id3_Item;
		private string id1_GetSupportedRules;
		private string id2_Item;
		
		/// <summary>
		/// Moves to the first content node. A GetSupportedRules element in the analytics namespace
		/// is read with isNullable false and checkType true, and any other element throws. A
		/// non-element node goes to UnknownNode, and null is returned.
		/// </summary>
		public object Read3_GetSupportedRules()
		{
			object o = null;
			Reader.MoveToContent();
			if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				if (((object)(Reader.LocalName) == (object)(id1_GetSupportedRules) 
							&& (object)(Reader.NamespaceURI) == (object)(id2_Item)))
				{
					o = Read2_GetSupportedRules(false, true);
				}
				else
				{
					throw CreateUnknownNodeException();
				}
			}
			else
			{
				UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetSupportedRules");
			}
			return ((object)(o));
		}
		
		private Ion.Services.Web.OnVif.Analytics.GetSupportedRules Read2_GetSupportedRules(bool isNullable, bool checkType)
		{
			// xsi:type is read only when checkType is set. If present, its name must match
			// id3_Item and its namespace must match id2_Item, or the type is rejected.
			System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
			bool isNull = false;
			if (isNullable)
			{
				isNull = ReadNull();
			}
			if (((checkType == true) 
						&& (xsiType != null)))
			{
				if ((((object)(xsiType.Name) != (object)(id3_Item)) 
							|| ((object)(xsiType.Namespace) != (object)(id2_Item))))
				{
					throw CreateUnknownTypeException(xsiType);
				}
			}
			if ((isNull == true))
			{
				return null;
			}
			Ion.Services.Web.OnVif.Analytics.GetSupportedRules o = new Ion.Services.Web.OnVif.Analytics.GetSupportedRules();
			// paramsRead[0] records that ConfigurationToken has been taken, so a second
			// ConfigurationToken element goes to UnknownNode instead of overwriting the first.
			bool[] paramsRead = new bool[1];
			// Every attribute except xmlns declarations is passed to UnknownNode, since the type
			// defines no attributes.
			while (Reader.MoveToNextAttribute())
			{
				if (!IsXmlnsAttribute(Reader.Name))
				{
					UnknownNode(((object)(o)));
				}
			}
			Reader.MoveToElement();
			// A self-closing GetSupportedRules has no children: Skip consumes it, and the object
			// is returned with ConfigurationToken left unset.
			if (Reader.IsEmptyElement)
			{
				Reader.Skip();
				return o;
			}
			Reader.ReadStartElement();
			Reader.MoveToContent();
			// Passed to CheckReaderCount to guard against a loop pass that does not advance the
			// reader.
			int whileIterations0 = 0;
			int readerCount0 = ReaderCount;
			// Runs until the closing tag or the end of input. Example:
			// <GetSupportedRules><ConfigurationToken>a</ConfigurationToken><X/></GetSupportedRules>
			// sets ConfigurationToken to "a" and reports X to UnknownNode, with ConfigurationToken
			// as the expected-element hint.
			while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
						&& (Reader.NodeType != System.Xml.XmlNodeType.None)))
			{
				if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
				{
					if (((paramsRead[0] == false) 
								&& ((object)(Reader.LocalName) == (object)(id4_ConfigurationToken)) 
								&& ((object)(Reader.NamespaceURI) == (object)(id2_Item))))
					{
						o.ConfigurationToken = Reader.ReadElementString();
						paramsRead[0] = true;
					}
					else
					{
						UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
					}
				}
				else
				{
					UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
				}
				Reader.MoveToContent();
				CheckReaderCount(ref whileIterations0, ref readerCount0);
			}
			// Consumes the closing GetSupportedRules tag, leaving the reader after the element.
			ReadEndElement();
			return o;
		}
		
		protected override void InitCallbacks()
		{
		}
		
		/// <summary>
		/// Adds each name to the NameTable and keeps the returned instance, which makes the
		/// reference comparisons in the Read methods work.
		/// </summary>
		protected override void InitIDs()
		{
			id4_ConfigurationToken = Reader.NameTable.Add("ConfigurationToken");
			id3_Item = Reader.NameTable.Add("");
			id1_GetSupportedRules = Reader.NameTable.Add("GetSupportedRules");
			id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
		}
	}
	
	/// <summary>
	/// Ties the XmlSerializer base to this namespace's writer and reader classes.
	/// </summary>
	public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
	{
		
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new XmlSerializationReaderGetSupportedRules();
		}
		
		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new XmlSerializationWriterGetSupportedRules();
		}
	}
	
	public sealed class GetSupportedRulesSerializer : XmlSerializer1
	{
		
		/// <summary>
		/// Checks only the root element's name and namespace, not its content.
		/// </summary>
		public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
		{
			return xmlReader.IsStartElement("GetSupportedRules", "http://www.onvif.org/ver20/analytics/wsdl");
		}
		
		/// <summary>
		/// The cast relies on the writer having been created by CreateWriter in XmlSerializer1.
		/// </summary>
		protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
		{
			((XmlSerializationWriterGetSupportedRules)(writer)).Write3_GetSupportedRules(objectToSerialize);
		}
		
		protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
		{
			return ((XmlSerializationReaderGetSupportedRules)(reader)).Read3_GetSupportedRules();
		}
	}
	
	/// <summary>
	/// Lookup form of the same mapping. ReadMethods and WriteMethods map the shared key to method
	/// names, and TypedSerializers maps it to a serializer instance.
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
				return new XmlSerializationReaderGetSupportedRules();
			}
		}
		
		public override System.Xml.Serialization.XmlSerializationWriter Writer
		{
			get
			{
				return new XmlSerializationWriterGetSupportedRules();
			}
		}
		
		public override System.Collections.Hashtable ReadMethods
		{
			get
			{
				// Built on first access; the second null check assigns the new table only if none
				// has been stored in the meantime.
				if ((this.readMethods == null))
				{
					System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
					_tmp["Ion.Services.Web.OnVif.Analytics.GetSupportedRules:http://www.onvif.org/ver20/a" +
						"nalytics/wsdl::False:"] = "Read3_GetSupportedRules";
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
					_tmp["Ion.Services.Web.OnVif.Analytics.GetSupportedRules:http://www.onvif.org/ver20/a" +
						"nalytics/wsdl::False:"] = "Write3_GetSupportedRules";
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
					_tmp.Add("Ion.Services.Web.OnVif.Analytics.GetSupportedRules:http://www.onvif.org/ver" +
							"20/analytics/wsdl::False:", new GetSupportedRulesSerializer());
					if ((typedSerializers == null))
					{
						typedSerializers = _tmp;
					}
				}
				return this.typedSerializers;
			}
		}
		
		/// <summary>
		/// Only the exact GetSupportedRules type is accepted; derived types get false.
		/// </summary>
		public override System.Boolean CanSerialize(System.Type type)
		{
			if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRules)))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Returns a new serializer on each call for GetSupportedRules, and null for any other
		/// type.
		/// </summary>
		public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
		{
			if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetSupportedRules)))
			{
				return new GetSupportedRulesSerializer();
			}
			return null;
		}
	}
}

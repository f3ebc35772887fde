using Ion.Framework.Core;
using System.IO;
using System.Xml;

namespace Ion.Framework.UnitDiscovery
{
	/// <summary>
	/// This custom XmlReader overrides LookupNamespace.  LookupNamespace is used to convert a prefix to a namespace.
	/// Every prefix is resolved to an empty namespace, and external resources are never resolved.
	/// </summary>
	internal class WSDiscoveryXmlReader : XmlTextReader
	{
		public WSDiscoveryXmlReader(StringReader reader)
			:
		base(reader)
		{
			// Clearing the resolver keeps the reader from fetching any external DTD or entity
			// named in a discovery reply.
			XmlResolver = null;
		}

		/// <summary>
		/// Returns an empty namespace for every prefix.
		/// </summary>
		/// <param name="prefix"></param>
		/// <returns></returns>
		public override string LookupNamespace(string prefix)
		{
			// Returning an empty string for every prefix lets prefixed elements in a reply be read
			// without their namespace declarations.
			return "";
		}
	}
}

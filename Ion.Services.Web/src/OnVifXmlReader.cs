/*
 * Reads ONVIF XML from a string or stream. It fixes four namespace prefixes to set URIs, whatever
 * the document itself declares, and it resolves no external resources.
 */
namespace Ion.Services.Web
{
    using System;
    using System.IO;
    using System.Xml;

    internal class OnVifXmlReader : XmlTextReader
    {
        public OnVifXmlReader(StringReader reader)
            : base(reader)
        {
            // With XmlResolver null, external references such as DTDs or entities are not fetched
            // while reading.
            this.XmlResolver = null;
        }

        public OnVifXmlReader(Stream reader)
            : base(reader)
        {
            this.XmlResolver = null;
        }

        public override XmlNameTable NameTable
        {
            get
            {
                return base.NameTable;
            }
        }

        public override string LookupNamespace(string prefix)
        {
            // These four prefixes map to fixed URIs before the document's own declarations are
            // consulted, so a document binding them differently is read with the URIs here.
            if (prefix == "tt")
                return "http://www.onvif.org/ver10/schema";
            else if (prefix == "trt")
                return "http://www.onvif.org/ver10/media/wsdl";
            else if (prefix == "tns1")
                return "http://www.onvif.org/ver10/topics";
            else if (prefix == "tnsaltetix")
                return "http://www.altetix.com/ver10/event/topics";

            Console.WriteLine("######### LookupNamespace : " + prefix);
            Console.WriteLine();
            // Any other prefix is logged to the console and resolved from the document's own
            // declarations.
            return base.LookupNamespace(prefix);
        }
    }
}

/*
 * Reads XML from a string; namespace lookup prints the requested prefix to the console and
 * resolves every prefix to an empty string.
 */
using System;
using System.IO;
using System.Xml;

namespace Ion.Services.Core.WSDiscovery
{
    class WSDiscoveryXmlReader : XmlTextReader
    {
        public WSDiscoveryXmlReader(StringReader reader) : base(reader)
        {

        }

        public override string LookupNamespace(string prefix)
        { 
            Console.WriteLine("######### LookupNamespace : " + prefix);
            Console.WriteLine();
            return "";
        }
    }
}

/*
 * Writes a GetNetworkDefaultGatewayResponse object out as XML. Write4_Item starts the document and
 * hands the root object to Write3_Item. Write3_Item writes the response element and passes its
 * NetworkGateway to Write2_NetworkGateway, which writes the address lists. A null root produces an
 * empty response element. A null NetworkGateway is left out entirely, because it is passed with
 * isNullable false.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkDefaultGatewayResponse
{
    public class XmlSerializationWriterGetNetworkDefaultGatewayResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write4_Item(object o)
        {
            WriteStartDocument();
            // A null root still produces a document with an empty response element instead of no
            // output at all.
            if (o == null)
            {
                WriteEmptyTag(@"GetNetworkDefaultGatewayResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write3_Item(@"GetNetworkDefaultGatewayResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse)o), false, false);
        }

        void Write3_Item(string n, string ns, global::Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Subclasses are rejected unless an xsi:type is requested, because the element name
            // alone could not tell a reader which type to rebuild.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.GetNetworkDefaultGatewayResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            Write2_NetworkGateway(@"NetworkGateway", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Common.NetworkGateway)o.@NetworkGateway), false, false);
            WriteEndElement(o);
        }

        void Write2_NetworkGateway(string n, string ns, global::Ion.Services.Web.OnVif.Common.NetworkGateway o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.NetworkGateway)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // The gateway's xsi:type is written in the schema namespace, while the response
            // element uses the device namespace.
            if (needType) WriteXsiType(@"NetworkGateway", @"http://www.onvif.org/ver10/schema");
            {
                string[] a = (string[])o.@IPv4Address;
                // A null array writes nothing. An array of two IPv4 strings writes two sibling
                // IPv4Address elements with no wrapping element. All IPv4 entries are written
                // before any IPv6 entries.
                if (a != null)
                {
                    for (int ia = 0; ia < ((global::System.Array)a).Length; ia++)
                    {
                        WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)a[ia]));
                    }
                }
            }
            {
                string[] a = (string[])o.@IPv6Address;
                if (a != null)
                {
                    for (int ia = 0; ia < ((global::System.Array)a).Length; ia++)
                    {
                        WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Left empty because nothing here registers a custom write callback.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

/*
 * Writes a RemoveScopesResponse as XML in the ONVIF device namespace. Write3_RemoveScopesResponse
 * starts the document and writes a single empty element for null input. Otherwise it passes the
 * object to Write2_RemoveScopesResponse, which writes one ScopeItem child element per string.
 */
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Device;

#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.RemoveScopesResponse
{
    public class XmlSerializationWriterRemoveScopesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write3_RemoveScopesResponse(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"RemoveScopesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write2_RemoveScopesResponse(@"RemoveScopesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.RemoveScopesResponse)o), false, false);
        }

        void Write2_RemoveScopesResponse(string n, string ns, global::Ion.Services.Web.OnVif.Device.RemoveScopesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // needType is false here, so only the exact RemoveScopesResponse type is written; an
            // instance of a derived type throws instead of being given an xsi:type.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Device.RemoveScopesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            string[] a = ((string[])o.@ScopeItem);
            // A null ScopeItem array writes no children, which leaves an empty response element.
            // Otherwise the strings are written in array order.
            if (a != null) {
                for (int ia = 0; ia < a.Length; ia++) {
                    WriteElementString(@"ScopeItem", @"http://www.onvif.org/ver10/device/wsdl", ((string)a[ia]));
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }
}
#pragma warning restore 1591

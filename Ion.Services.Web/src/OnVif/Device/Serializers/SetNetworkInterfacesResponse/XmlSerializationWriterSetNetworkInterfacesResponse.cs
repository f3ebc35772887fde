/*
 * Writes a SetNetworkInterfacesResponse object as a SetNetworkInterfacesResponse element in the
 * ONVIF device namespace, holding one RebootNeeded child. Write3_SetNetworkInterfacesResponse
 * starts the document and writes an empty root element for a null object. Otherwise it marks the
 * root as top level and calls Write2_SetNetworkInterfacesResponse to emit the element and its
 * child.
 */
using System.Xml.Serialization;
 
namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkInterfacesResponse {
    public class XmlSerializationWriterSetNetworkInterfacesResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write3_SetNetworkInterfacesResponse(object o)
        {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"SetNetworkInterfacesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write2_SetNetworkInterfacesResponse(@"SetNetworkInterfacesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse)o), false, false);
        }

        void Write2_SetNetworkInterfacesResponse(string n, string ns, Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false only the exact class is accepted, so a subclass instance throws
            // instead of being written without an xsi:type.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.SetNetworkInterfacesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // RebootNeeded is written on every call, as the text true or false produced by
            // XmlConvert.ToString.
            WriteElementStringRaw(@"RebootNeeded", @"http://www.onvif.org/ver10/device/wsdl", System.Xml.XmlConvert.ToString((bool)o.@RebootNeeded));
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }
}

/*
 * Writes a SetHostnameFromDHCP object as XML in the ONVIF device namespace, with one FromDHCP
 * boolean element. Write3_SetHostnameFromDHCP is the entry point: it starts the document, emits an
 * empty tag for null, and otherwise passes the object to Write2_SetHostnameFromDHCP, which rejects
 * any runtime type other than SetHostnameFromDHCP itself.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetHostnameFromDHCP {
    public class XmlSerializationWriterSetHostnameFromDHCP : System.Xml.Serialization.XmlSerializationWriter {
        public void Write3_SetHostnameFromDHCP(object o)
        {
            this.WriteStartDocument();
            // A null request still produces an empty SetHostnameFromDHCP element rather than no
            // output.
            if (o == null)
            {
                this.WriteEmptyTag(@"SetHostnameFromDHCP", @"http://www.onvif.org/ver10/device/wsdl");
            }
            else
            {
                this.TopLevelElement();
                this.Write2_SetHostnameFromDHCP(@"SetHostnameFromDHCP", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP)o), false, false);
            }
        }

        void Write2_SetHostnameFromDHCP(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP o, bool isNullable, bool needType) {
            if ((object)o == null)
            {
                if (isNullable)
                    this.WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType)
            {
                var t = o.GetType();
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) this.WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            {
                System.Boolean aa_1 = ((global::Ion.Services.Web.OnVif.Device.SetHostnameFromDHCP)o).@FromDHCP;
                // XmlConvert renders the flag only as true or false, for example
                // <FromDHCP>true</FromDHCP>, so the raw write needs no escaping.
                this.WriteElementStringRaw(@"FromDHCP", @"http://www.onvif.org/ver10/device/wsdl", System.Xml.XmlConvert.ToString(aa_1));
            }
            this.WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }
}

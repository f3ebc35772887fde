/*
 * Writes a GetRelayOutputOptionsResponse object as XML in the ONVIF deviceIO namespace for
 * XmlSerializer. Control runs from the public Write6 entry to Write5 for the response element,
 * then to Write4 for each RelayOutputOptions entry. Write4 uses Write1 to turn each relay Mode
 * into text and Write3 to copy the Extension's raw elements. Each level throws on an object whose
 * runtime type is not exactly the expected one, unless an xsi:type is requested.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.GetRelayOutputOptionsResponse {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    public class XmlSerializationWriterGetRelayOutputOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Public entry point. It starts the document; for a null object it writes one empty
        /// GetRelayOutputOptionsResponse element and stops. Otherwise it marks the top-level
        /// element and passes the cast object to Write5 with isNullable and needType both false.
        /// </summary>
        public void Write6_GetRelayOutputOptionsResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetRelayOutputOptionsResponse", @"http://www.onvif.org/ver10/deviceIO/wsdl");
                return;
            }
            TopLevelElement();
            this.Write5_GetRelayOutputOptionsResponse(@"GetRelayOutputOptionsResponse", @"http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.GetRelayOutputOptionsResponse)(o)), false, false);
        }
        
        private void Write5_GetRelayOutputOptionsResponse(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.GetRelayOutputOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Unless an xsi:type is requested, only the exact response type is accepted, so an
            // instance of a subclass throws here.
            if ((!needType && !(o.GetType() == typeof(Ion.Services.Web.OnVif.DeviceIO.GetRelayOutputOptionsResponse)))) {
                throw base.CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/deviceIO/wsdl");
            }
            RelayOutputOptions[] a_0 = ((RelayOutputOptions[])(o.RelayOutputOptions));
            if ((a_0 != null)) {
                // Each array entry becomes one RelayOutputOptions child, in array order. Because
                // isNullable is passed as false, a null entry writes nothing.
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    this.Write4_RelayOutputOptions(@"RelayOutputOptions", @"http://www.onvif.org/ver10/deviceIO/wsdl", a_0[ia_0], false, false);
                }
            }
            WriteEndElement(o);
        }

        private void Write4_RelayOutputOptions(string n, string ns, RelayOutputOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            } 
            if ((!needType && !(o.GetType() == typeof(RelayOutputOptions)))) throw base.CreateUnknownTypeException(o); 
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RelayOutputOptions", "http://www.onvif.org/ver10/deviceIO/wsdl"); 
            // token is written as an attribute, and any extra attributes kept in AnyAttr follow it
            // on the same element.
            WriteAttribute("token", "", ((String)o.@token));
            System.Xml.XmlAttribute[] a_2 = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a_2 != null) {
                for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                    System.Xml.XmlAttribute attr;
                    attr = ((System.Xml.XmlAttribute)a_2[ia_2]);
                    WriteXmlAttribute(attr, o);
                }
            }
            // Each Mode value becomes its own Mode element, so a two-item array gives two sibling
            // Mode elements.
            Ion.Services.Web.OnVif.Common.RelayMode[] a_4 = ((Ion.Services.Web.OnVif.Common.RelayMode[])o.@Mode);
            if (a_4 != null) {
                for (int ia_4 = 0; ia_4 < a_4.Length; ia_4++) {
                    WriteElementString("Mode", "http://www.onvif.org/ver10/deviceIO/wsdl", Write1_RelayMode(((Ion.Services.Web.OnVif.Common.RelayMode)a_4[ia_4])));
                }
            }
            WriteElementString("DelayTimes", "http://www.onvif.org/ver10/deviceIO/wsdl", ((String)o.@DelayTimes));
            // Discrete is written only when DiscreteSpecified is set, so a false Discrete with the
            // flag unset leaves no element. When it is written, XmlConvert renders the value as
            // "true" or "false".
            if (o.@DiscreteSpecified) {
                WriteElementStringRaw("Discrete", "http://www.onvif.org/ver10/deviceIO/wsdl", System.Xml.XmlConvert.ToString((System.Boolean)o.@Discrete));
            }
            // Extension is written after the other children. A null Extension writes nothing,
            // because isNullable is false.
            Write3_RelayOutputOptionsExtension("Extension", "http://www.onvif.org/ver10/deviceIO/wsdl", ((RelayOutputOptionsExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }
        
        private void Write3_RelayOutputOptionsExtension(string n, string ns, RelayOutputOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && !(o.GetType() == typeof(RelayOutputOptionsExtension)))) {
                throw base.CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("RelayOutputOptionsExtension", "http://www.onvif.org/ver10/deviceIO/wsdl");
            }
            System.Xml.XmlElement[] a_0_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0_0 != null)) {
                // Each captured element in Any is copied into the output as a literal node inside
                // the Extension element.
                for (int ia_0_0 = 0; (ia_0_0 < a_0_0.Length); ia_0_0++) {
                    if ((((System.Xml.XmlElement)(a_0_0[ia_0_0])) != null) || ((System.Xml.XmlElement)(a_0_0[ia_0_0]) == null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a_0_0[ia_0_0])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_0_0[ia_0_0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps the two named RelayMode members to their text. Any other numeric value throws with
        /// that number as text; for example, a cast 7 reports "7".
        /// </summary>
        private String Write1_RelayMode(Ion.Services.Web.OnVif.Common.RelayMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.RelayMode.Monostable: s = @"Monostable";
                    break;
                case Ion.Services.Web.OnVif.Common.RelayMode.Bistable: s = @"Bistable";
                    break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayMode");
            }
            return s;
        }

        protected override void InitCallbacks() {
        }

        public XmlSerializationWriterGetRelayOutputOptionsResponse() {
        }
    }
}

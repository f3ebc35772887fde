/*
 * Writes a GetServiceCapabilitiesResponse object as XML in the ONVIF events namespace.
 * Write4_GetServiceCapabilitiesResponse is the public entry point. It starts the document and
 * writes an empty root tag when the object is null. Otherwise it passes the typed object to
 * Write3, which opens the root element and gives its Capabilities child to Write2_Capabilities1.
 * That method writes each capability as an attribute only when its matching Specified flag is set.
 * It then copies any extra attributes and child elements carried on the object.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.GetServiceCapabilitiesResponse
{
    using System.Xml.Serialization;

    public class XmlSerializationWriterGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write4_GetServiceCapabilitiesResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                // A null object still produces a root element, with no content, so the output is
                // never an empty document.
                WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/events/wsdl");
                return;
            }
            TopLevelElement();
            Write3_GetServiceCapabilitiesResponse(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/events/wsdl", ((Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse)(o)), false, false);
        }
        
        private void Write3_GetServiceCapabilitiesResponse(string n, string ns, Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, an instance of a subclass is rejected rather than written under
            // the base element name, because no xsi:type would tell a reader its real type.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Event.GetServiceCapabilitiesResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/events/wsdl");
            }
            // isNullable is false here, so a null Capabilities writes nothing and the child
            // element is simply left out.
            Write2_Capabilities1(@"Capabilities", @"http://www.onvif.org/ver10/events/wsdl", o.Capabilities, false, false);
            WriteEndElement(o);
        }
        
        private void Write2_Capabilities1(string n, string ns, Capabilities1 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The same exact-type rule as the root applies: a subclass of Capabilities1 throws
            // unless needType is true.
            if (((needType == false) 
                        && (o.GetType() != typeof(Capabilities1)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver10/events/wsdl");
            }
            // Each optional attribute depends only on its Specified companion, so a true or
            // nonzero value is dropped when the flag is false. XmlConvert writes lowercase
            // booleans and invariant integers, so MaxPullPoints 10 becomes MaxPullPoints="10".
            if ((o.WSSubscriptionPolicySupportSpecified == true)) {
                WriteAttribute(@"WSSubscriptionPolicySupport", @"", System.Xml.XmlConvert.ToString(((bool)(o.WSSubscriptionPolicySupport))));
            }
            if ((o.WSPullPointSupportSpecified == true)) {
                WriteAttribute(@"WSPullPointSupport", @"", System.Xml.XmlConvert.ToString(((bool)(o.WSPullPointSupport))));
            }
            if ((o.WSPausableSubscriptionManagerInterfaceSupportSpecified == true)) {
                WriteAttribute(@"WSPausableSubscriptionManagerInterfaceSupport", @"", System.Xml.XmlConvert.ToString(((bool)(o.WSPausableSubscriptionManagerInterfaceSupport))));
            }
            if ((o.RateLimitPolicySupportSpecified == true)) {
                WriteAttribute(@"RateLimitPolicySupport", @"", System.Xml.XmlConvert.ToString(((bool)(o.RateLimitPolicySupport))));
            }
            if ((o.MaxNotificationProducersSpecified == true)) {
                WriteAttribute(@"MaxNotificationProducers", @"", System.Xml.XmlConvert.ToString(((int)(o.MaxNotificationProducers))));
            }
            if ((o.MaxPullPointsSpecified == true)) {
                WriteAttribute(@"MaxPullPoints", @"", System.Xml.XmlConvert.ToString(((int)(o.MaxPullPoints))));
            }
            // Extra attributes from AnyAttr are written after the known ones, in array order; a
            // null array adds none.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    {
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // Extra child elements from Any are written verbatim, in array order, directly inside
            // Capabilities with no wrapper element.
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0 = (ia0 + 1)) {
                    if (((a0[ia0] != null) 
                                || (a0[ia0] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a0[ia0])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a0[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
}

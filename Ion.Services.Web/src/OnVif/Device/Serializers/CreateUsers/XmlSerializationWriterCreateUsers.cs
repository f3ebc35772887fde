/*
 * Writes a CreateUsers request as XML: the root element in the device WSDL namespace, one User
 * child per array entry, and inside each user its extra attributes followed by Username, Password,
 * UserLevel and Extension in the schema namespace. Control runs from Write7_CreateUsers down
 * through one method per nested type. Each method writes its start tag, its content and its end
 * tag, so the calls nest exactly as the elements do. All of them write to the same output, so each
 * must close its own element before returning.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.CreateUsers {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <remarks/>
    public class XmlSerializationWriterCreateUsers : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null request still produces a document, one holding only an empty CreateUsers element.
        /// </summary>
        public void Write7_CreateUsers(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"CreateUsers" , @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write6_CreateUsers(@"CreateUsers", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.CreateUsers)o), false, false);
        }
        
        private void Write6_CreateUsers(string n, string ns, Ion.Services.Web.OnVif.Device.CreateUsers o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Callers pass needType false, so a derived instance would have no xsi:type to mark
            // it; it is rejected here rather than written as the base type.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.CreateUsers)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            Ion.Services.Web.OnVif.Common.User[] o_User = ((Ion.Services.Web.OnVif.Common.User[])o.User);
            if (o_User != null) {
                for (int ii = 0; ii < o_User.Length; ii++) {
                    // Entries are written in array order. A null entry writes nothing because
                    // isNullable is false, so [a, null, b] gives two User elements.
                    Write5_User(@"User", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.User)o_User[ii]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write5_User(string n, string ns, Ion.Services.Web.OnVif.Common.User o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.User)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"User", @"http://www.onvif.org/ver10/schema");
            // Extra attributes go first because attributes must follow the start tag before any
            // child element is written.
            System.Xml.XmlAttribute[] a_0 = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a_0 != null) {
                for (int ia = 0; ia < a_0.Length; ia++) {
                    System.Xml.XmlAttribute anyAttribute = a_0[ia];
                    {
                        WriteXmlAttribute(anyAttribute, o);
                    }
                }
            }
            // Children follow the schema sequence Username, Password, UserLevel, Extension, so
            // keep that order when adding members.
            WriteElementString(@"Username", @"http://www.onvif.org/ver10/schema", ((string)o.Username));
            WriteElementString(@"Password", @"http://www.onvif.org/ver10/schema", ((string)o.Password));
            // UserLevel is turned into its text token before writing, and an undefined value
            // throws from Write3_UserLevel.
            WriteElementString(@"UserLevel", @"http://www.onvif.org/ver10/schema", Write3_UserLevel(((Ion.Services.Web.OnVif.Common.UserLevel)o.UserLevel)));
            // A null Extension writes nothing at all, since isNullable is false here.
            Write4_UserExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.UserExtension)o.Extension), false, false);
            WriteEndElement(o);
        }
        
        private void Write4_UserExtension(string n, string ns, Ion.Services.Web.OnVif.Common.UserExtension o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.UserExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"UserExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a_Any = ((System.Xml.XmlElement[])o.Any);
            if (a_Any != null) {
                for (int ia = 0; ia < a_Any.Length; ia++) {
                    if (a_Any[ia] != null || true) {
                    // Each stored element is copied as-is into Extension, keeping its own name and
                    // namespace.
                    WriteElementLiteral(a_Any[ia], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_Any[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each of the five UserLevel members to the token written in XML; for example,
        /// UserLevel.Operator becomes "Operator". Any other numeric value, such as (UserLevel)9,
        /// throws an invalid-enum error that names "9", formatted in invariant culture.
        /// </summary>
        private string Write3_UserLevel(Ion.Services.Web.OnVif.Common.UserLevel v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.UserLevel.Administrator: s = @"Administrator"; break;
                case Ion.Services.Web.OnVif.Common.UserLevel.Operator: s = @"Operator"; break;
                case Ion.Services.Web.OnVif.Common.UserLevel.User: s = @"User"; break;
                case Ion.Services.Web.OnVif.Common.UserLevel.Anonymous: s = @"Anonymous"; break;
                case Ion.Services.Web.OnVif.Common.UserLevel.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.UserLevel");
            }
            return s;
        }
        
        /// <summary>
        /// No callbacks are registered, since the methods above call one another directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
#pragma warning restore 1591

/*
 * Turns a GetUsersResponse object into XML in the device WSDL namespace. Write6_GetUsersResponse
 * is the entry point. It starts the document and either writes an empty root tag for null or
 * passes the object to Write5_GetUsersResponse. That method emits one User element per array entry
 * through Write4_User, which writes the user's extra attributes and then its child elements.
 * Write1_UserLevel turns the level enum into text, and Write3_UserExtension copies the optional
 * extension. Each nested writer checks the exact runtime type first, so a derived class raises an
 * exception instead of being written.
 */
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Device;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetUsersResponse
{
    public class XmlSerializationWriterGetUsersResponse : XmlSerializationWriter
    {
        /// <summary>
        /// o may be null or a GetUsersResponse; any other type fails at the cast with
        /// InvalidCastException.
        /// </summary>
        public void Write6_GetUsersResponse(object o)
        {
            base.WriteStartDocument();
            if (o == null)
            {
                // A null response still produces a well-formed document containing a single empty
                // root element.
                base.WriteEmptyTag("GetUsersResponse", "http://www.onvif.org/ver10/device/wsdl");
            }
            else
            {
                base.TopLevelElement();
                // Passing false, false means the root is not nullable and gets no xsi:type, so
                // Write5 accepts only the exact GetUsersResponse class.
                this.Write5_GetUsersResponse("GetUsersResponse", "http://www.onvif.org/ver10/device/wsdl", (OnVif.Device.GetUsersResponse)o, false, false);
            }
        }

        private void Write5_GetUsersResponse(string n, string ns, OnVif.Device.GetUsersResponse o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                // When isNullable is false, a null value writes nothing. Every caller in this
                // class passes false, so null children are simply left out.
                if (isNullable)
                {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without needType only the exact class is accepted; a subclass would need an xsi:type
            // attribute that this path never writes, so it is rejected.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetUsersResponse))
            {
                throw base.CreateUnknownTypeException(o);
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                base.WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            // A null array and an empty array give the same output: a root element with no User
            // children.
            User[] users = o.User;
            if (users != null)
            {
                for (Int32 i = 0; i < users.Length; i++)
                {
                    // Null entries in the array produce no element, because Write4_User returns
                    // early when isNullable is false.
                    this.Write4_User("User", "http://www.onvif.org/ver10/device/wsdl", users[i], false, false);
                }
            }
            base.WriteEndElement(o);
        }

        private void Write4_User(string n, string ns, OnVif.Common.User o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.User))
            {
                throw base.CreateUnknownTypeException(o);
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                base.WriteXsiType("User", "http://www.onvif.org/ver10/schema");
            }
            // Attributes have to go out while the start tag is still open, so the extra attributes
            // are written before any child element.
            XmlAttribute[] anyAttr = o.AnyAttr;
            if (anyAttr != null)
            {
                for (Int32 i = 0; i < anyAttr.Length; i++)
                {
                    XmlAttribute xmlAttribute = anyAttr[i];
                    base.WriteXmlAttribute(xmlAttribute, o);
                }
            }
            // The children are written in the order Username, Password, UserLevel, Extension, and
            // reordering these calls changes the element order in the output.
            base.WriteElementString("Username", "http://www.onvif.org/ver10/schema", o.Username);
            base.WriteElementString("Password", "http://www.onvif.org/ver10/schema", o.Password);
            // Write1_UserLevel throws for an undefined level before any UserLevel element is
            // written.
            base.WriteElementString("UserLevel", "http://www.onvif.org/ver10/schema", this.Write1_UserLevel(o.UserLevel));
            this.Write3_UserExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            base.WriteEndElement(o);
        }

        private void Write3_UserExtension(string n, string ns, OnVif.Common.UserExtension o, bool isNullable, bool needType)
        {
            if (o == null)
            {
                if (isNullable)
                {
                    base.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.UserExtension))
            {
                throw base.CreateUnknownTypeException(o);
            }
            base.WriteStartElement(n, ns, o, false, null);
            if (needType)
            {
                base.WriteXsiType("UserExtension", "http://www.onvif.org/ver10/schema");
            }
            // Each extension element is written back verbatim as a literal node, keeping its own
            // name and namespace.
            XmlElement[] any = o.Any;
            if (any != null)
            {
                for (Int32 i = 0; i < any.Length; i++)
                {
                    if (any[i] != null || any[i] == null)
                    {
                        base.WriteElementLiteral(any[i], "", null, false, true);
                    }
                    else
                    {
                        throw base.CreateInvalidAnyTypeException(any[i]);
                    }
                }
            }
            base.WriteEndElement(o);
        }

        /// <summary>
        /// Maps each UserLevel member to its schema text; for example, UserLevel.Operator becomes
        /// "Operator".
        /// </summary>
        private String Write1_UserLevel(OnVif.Common.UserLevel v)
        {
            String text = null;
            switch (v)
            {
                case OnVif.Common.UserLevel.Administrator:
                    {
                        text = "Administrator";
                        break;
                    }
                case OnVif.Common.UserLevel.Operator:
                    {
                        text = "Operator";
                        break;
                    }
                case OnVif.Common.UserLevel.User:
                    {
                        text = "User";
                        break;
                    }
                case OnVif.Common.UserLevel.Anonymous:
                    {
                        text = "Anonymous";
                        break;
                    }
                case OnVif.Common.UserLevel.Extended:
                    {
                        text = "Extended";
                        break;
                    }
                // Any value outside the five named members throws. For example, (UserLevel)7 is
                // reported as "7", formatted with the invariant culture.
                default:
                    {
                        throw base.CreateInvalidEnumValueException(((Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.UserLevel");
                    }
            }
            return text;
        }

        /// <summary>
        /// No callbacks are registered; every type is written by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

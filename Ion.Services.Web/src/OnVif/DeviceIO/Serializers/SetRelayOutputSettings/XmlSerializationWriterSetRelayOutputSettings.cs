/*
 * Serializes a SetRelayOutputSettings request object into XML. Write83 is the public entry point:
 * it starts the document and hands the root to Write82. Write82 writes the wrapper element and
 * delegates its single RelayOutput child to Write81. Write81 writes the token attribute, any extra
 * attributes, the Properties child through Write80, and then the extension elements. Write80 turns
 * its two enum fields into text through Write78 and Write79, which throw on values that have no
 * named member. The private writers share one pattern: a null object writes nothing unless
 * isNullable is set, and an object whose runtime type is not exactly the declared class is
 * rejected.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetRelayOutputSettings
{
    using System;
    using System.Xml.Serialization;

    /// <remarks/>
    public class XmlSerializationWriterSetRelayOutputSettings : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write83_SetRelayOutputSettings(object o)
        {
            WriteStartDocument();
            // A null root still yields a well-formed document, namely an empty
            // SetRelayOutputSettings element in the deviceIO namespace.
            if (o == null)
            {
                WriteEmptyTag(@"SetRelayOutputSettings", @"http://www.onvif.org/ver10/deviceIO/wsdl");
                return;
            }
            TopLevelElement();
            // The cast throws InvalidCastException if o is some other type. The two false flags
            // mean the root gets neither xsi:nil nor xsi:type.
            Write82_SetRelayOutputSettings(@"SetRelayOutputSettings", @"http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings)o), false, false);
        }

        private void Write82_SetRelayOutputSettings(string n, string ns, Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The runtime type must match exactly. GetType() is compared rather than tested with
            // is, so an instance of a subclass fails here when needType is false.
            if (!needType && (object)o.GetType() != typeof(Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            // Every call in this class passes false for needType, so the xsi:type branch is not
            // taken on these paths.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/deviceIO/wsdl");
            // A null RelayOutput is passed with isNullable false, so the wrapper is then written
            // with no child at all rather than with an xsi:nil element.
            Write81_RelayOutput(@"RelayOutput", @"http://www.onvif.org/ver10/deviceIO/wsdl", ((Ion.Services.Web.OnVif.Common.RelayOutput)o.@RelayOutput), false, false);
            WriteEndElement(o);
        }

        private void Write81_RelayOutput(string n, string ns, Ion.Services.Web.OnVif.Common.RelayOutput o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (object)o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RelayOutput))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RelayOutput", @"http://www.onvif.org/ver10/schema");
            // WriteAttribute skips a null value, so a RelayOutput without a token produces no
            // token attribute.
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            // Extra attributes are copied after token, in array order; a null array writes none.
            System.Xml.XmlAttribute[] a0 = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if (a0 != null)
            {
                for (int i1 = 0; i1 < a0.Length; i1++)
                {
                    System.Xml.XmlAttribute i2 = (System.Xml.XmlAttribute)a0[i1];
                    WriteXmlAttribute(i2, o);
                }
            }

            // Properties is written before the extension elements, so the output order is token,
            // extra attributes, Properties, then the Any content.
            Write80_RelayOutputSettings(@"Properties", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RelayOutputSettings)o.@Properties), false, false);
            System.Xml.XmlElement[] a4 = ((System.Xml.XmlElement[])o.@Any);
            if (a4 != null)
            {
                for (int i5 = 0; i5 < a4.Length; i5++)
                {
                    if ((System.Xml.XmlElement)a4[i5] != null || (System.Xml.XmlElement)a4[i5] == null)
                    {
                        // Each extension element is copied as a whole node under its own name. The
                        // empty name disables the name check, and a null entry writes nothing
                        // because isNullable is false.
                        WriteElementLiteral(a4[i5], @"", (string)null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(a4[i5]);
                    }
                }
            }
            WriteEndElement(o);
        }

        private void Write80_RelayOutputSettings(string n, string ns, Ion.Services.Web.OnVif.Common.RelayOutputSettings o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && (object)o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RelayOutputSettings))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RelayOutputSettings", @"http://www.onvif.org/ver10/schema");
            // Mode and IdleState pass through the enum writers, which throw for values with no
            // named member. DelayTime is written as the raw string and is omitted when it is null.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write78_RelayMode(((Ion.Services.Web.OnVif.Common.RelayMode)o.@Mode)));
            WriteElementString(@"DelayTime", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@DelayTime));
            WriteElementString(@"IdleState", @"http://www.onvif.org/ver10/schema", Write79_RelayIdleState(((Ion.Services.Web.OnVif.Common.RelayIdleState)o.@IdleState)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each RelayIdleState member to its exact XML text. For example, (RelayIdleState)7
        /// reaches the default case and throws with the text "7" and the enum's full name.
        /// </summary>
        private string Write79_RelayIdleState(Ion.Services.Web.OnVif.Common.RelayIdleState v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.RelayIdleState.closed: s = @"closed"; break;
                case Ion.Services.Web.OnVif.Common.RelayIdleState.open: s = @"open"; break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayIdleState");
            }
            return s;
        }

        /// <summary>
        /// RelayMode uses the same mapping: Monostable and Bistable become their own names, and any
        /// other value throws.
        /// </summary>
        private string Write78_RelayMode(Ion.Services.Web.OnVif.Common.RelayMode v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.RelayMode.Monostable: s = @"Monostable"; break;
                case Ion.Services.Web.OnVif.Common.RelayMode.Bistable: s = @"Bistable"; break;
                default:
                    throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.RelayMode");
            }
            return s;
        }

        protected override void InitCallbacks()
        {
        }
    }
}

#pragma warning restore 1591

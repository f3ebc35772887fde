/*
 * Turns a SetAudioOutputConfiguration request object into XML under the ONVIF media WSDL
 * namespace. The public Write76 method starts the document and hands the object to Write75.
 * Write75 writes the wrapper element, delegates its Configuration to Write74 and then adds
 * ForcePersistence. Write74 writes the audio output configuration in the ONVIF schema namespace:
 * first the token attribute and any extra attributes, then Name, UseCount, OutputToken,
 * SendPrimacy and OutputLevel, then any extra elements. Both inner methods accept an object only
 * of their exact declared type, unless they are asked to write an xsi:type.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media;
using Ion.Services.Web.OnVif.Media.Serializers.SetAudioOutputConfiguration;

namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioOutputConfiguration
{
    public class XmlSerializationWriterSetAudioOutputConfiguration : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write76_SetAudioOutputConfiguration(object o)
        {
            WriteStartDocument();
            // A null request still produces an empty root element, so the output is a well-formed
            // document rather than nothing.
            if (o == null)
            {
                WriteEmptyTag(@"SetAudioOutputConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write75_SetAudioOutputConfiguration(@"SetAudioOutputConfiguration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration)o), false, false);
        }

        void Write75_SetAudioOutputConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, an instance of a derived class is rejected here instead of
            // being written as if it were the base type.
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Media.SetAudioOutputConfiguration)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Configuration is passed with isNullable false, so a null configuration leaves out
            // the Configuration element entirely rather than writing an xsi:nil element.
            Write74_AudioOutputConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration)o.@Configuration), false, false);
            // The boolean is written raw in its XML form; for example true becomes "true".
            WriteElementStringRaw(@"ForcePersistence", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@ForcePersistence)));
            WriteEndElement(o);
        }

        void Write74_AudioOutputConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.AudioOutputConfiguration)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
            if (needType) WriteXsiType(@"AudioOutputConfiguration", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            // Extra attributes have to be written before any child element, because the start tag
            // closes once content begins.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia]; WriteXmlAttribute(attr, o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // XmlConvert gives the culture-independent form, so a UseCount of 1500 is written as
            // "1500" with no group separators.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@UseCount)));
            WriteElementString(@"OutputToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@OutputToken));
            WriteElementString(@"SendPrimacy", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SendPrimacy));
            WriteElementStringRaw(@"OutputLevel", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@OutputLevel)));
            // Extra elements come after the five named children and keep their array order.
            System.Xml.XmlElement[] any957 = (System.Xml.XmlElement[])o.@Any;
            if (any957 != null)
            {
                for (int ia = 0; ia < any957.Length; ia++)
                {
                    if ((object)any957[ia] is System.Xml.XmlNode || any957[ia] == null)
                    {
                        System.Xml.XmlNode node = (System.Xml.XmlNode)any957[ia];
                        WriteElementLiteral(node, @"", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(any957[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }
}

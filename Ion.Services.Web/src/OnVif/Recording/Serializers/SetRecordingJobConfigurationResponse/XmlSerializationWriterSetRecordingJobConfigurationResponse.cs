/*
 * Serializes a SetRecordingJobConfigurationResponse object graph to XML on top of
 * XmlSerializationWriter. Write9_Item is the entry point and hands the root to Write8_Item, which
 * writes one JobConfiguration. Write7_RecordingJobConfiguration writes each job source through
 * Write5_RecordingJobSource, which in turn calls Write2_SourceReference, Write3_RecordingJobTrack
 * and Write4_RecordingJobSourceExtension; Write6_Item writes the configuration extension. Every
 * helper follows the same steps: stop on null, check the exact runtime type, open the element,
 * copy wildcard attributes, write children in a fixed schema order, then close. The wrapper
 * element lives in the recording WSDL namespace, and everything under JobConfiguration lives in
 * the schema namespace.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Recording;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfigurationResponse
{
    /// <summary>
    /// This class supports the .NET Framework infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class XmlSerializationWriterSetRecordingJobConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// A null argument produces only an empty root element, not an xsi:nil element. Any
        /// argument that is not a SetRecordingJobConfigurationResponse fails at the cast on the
        /// last line.
        /// </summary>
        public void Write9_Item(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("SetRecordingJobConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            TopLevelElement();
            // The root is written with isNullable and needType both false. In this file every
            // nested call also passes false for both, so the null-tag and xsi:type branches in the
            // helpers are not reached from here.
            Write8_Item("SetRecordingJobConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse)o), false, false);
        }

        /// <summary>
        /// Writes the response element with its single JobConfiguration child. If JobConfiguration
        /// is null, the response element is written with no content.
        /// </summary>
        void Write8_Item(string n, string ns, Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false the runtime type must match exactly, so an instance of a derived
            // class is rejected through CreateUnknownTypeException rather than written as the base
            // type.
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfigurationResponse))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/recording/wsdl");
            Write7_RecordingJobConfiguration("JobConfiguration", @"http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)o.JobConfiguration), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one RecordingJobConfiguration. Wildcard attributes go first, then RecordingToken,
        /// Mode, Priority, every Source and Extension, in that order.
        /// </summary>
        void Write7_RecordingJobConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingJobConfiguration))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobConfiguration", @"http://www.onvif.org/ver10/schema");
            // The AnyAttr entries are written while the start tag is still open, before any child
            // element is written.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute[])a)[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)attr), o);
                }
            }
            WriteElementString("RecordingToken", @"http://www.onvif.org/ver10/schema", ((string)o.RecordingToken));
            WriteElementString("Mode", @"http://www.onvif.org/ver10/schema", ((string)o.Mode));
            // Priority is an int, so it is always emitted, formatted by XmlConvert without
            // culture, for example 5 becomes "5" and -3 becomes "-3".
            WriteElementStringRaw("Priority", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Int32)((System.Int32)o.Priority)));
            {
                // Each array entry becomes its own sibling Source element with no wrapping list
                // element. For example, two sources give two Source elements between Priority and
                // Extension, and a null array gives none.
                Ion.Services.Web.OnVif.Common.RecordingJobSource[] a0 = (Ion.Services.Web.OnVif.Common.RecordingJobSource[])o.Source;
                if (a0 != null)
                {
                    for (int ia0 = 0; ia0 < ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])a0).Length; ia0++)
                    {
                        Write5_RecordingJobSource("Source", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingJobSource)((Ion.Services.Web.OnVif.Common.RecordingJobSource[])a0)[ia0]), false, false);
                    }
                }
            }
            Write6_Item("Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the configuration extension, whose only content is the wildcard Any list. Each
        /// XmlElement is copied literally; the empty name and null namespace, together with the
        /// final true argument, let each node keep its own name and namespace.
        /// </summary>
        void Write6_Item(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])o.Any);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < ((System.Xml.XmlElement[])a0).Length; ia0++)
                {
                    if (((System.Xml.XmlElement[])a0)[ia0] != null || ((System.Xml.XmlElement[])a0)[ia0] == null)
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)((System.Xml.XmlElement[])a0)[ia0]), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a0)[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one job source: wildcard attributes, then SourceToken, the optional
        /// AutoCreateReceiver, each track and finally Extension.
        /// </summary>
        void Write5_RecordingJobSource(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobSource o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobSource", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute[])a)[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)attr), o);
                }
            }
            Write2_SourceReference("SourceToken", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.SourceReference)o.SourceToken), false, false);
            // AutoCreateReceiver is emitted only when its Specified flag is set, so a true value
            // with the flag cleared is left out. When written, XmlConvert produces the lowercase
            // text "true" or "false".
            if (o.AutoCreateReceiverSpecified)
            {
                WriteElementStringRaw("AutoCreateReceiver", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Boolean)((System.Boolean)o.AutoCreateReceiver)));
            }
            {
                // Each track becomes its own sibling Tracks element, in array order.
                Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a0 = (Ion.Services.Web.OnVif.Common.RecordingJobTrack[])o.Tracks;
                if (a0 != null)
                {
                    for (int ia0 = 0; ia0 < ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])a0).Length; ia0++)
                    {
                        Write3_RecordingJobTrack("Tracks", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingJobTrack)((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])a0)[ia0]), false, false);
                    }
                }
            }
            Write4_RecordingJobSourceExtension("Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)o.Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the source extension in the same way Write6_Item writes the configuration
        /// extension: only wildcard child elements, copied literally.
        /// </summary>
        void Write4_RecordingJobSourceExtension(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobSourceExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])o.Any);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < ((System.Xml.XmlElement[])a0).Length; ia0++)
                {
                    if (((System.Xml.XmlElement[])a0)[ia0] != null || ((System.Xml.XmlElement[])a0)[ia0] == null)
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)((System.Xml.XmlElement[])a0)[ia0]), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a0)[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one track. Wildcard attributes come first, then SourceTag and Destination, and
        /// then the Any elements, so extra elements always follow the named ones.
        /// </summary>
        void Write3_RecordingJobTrack(string n, string ns, Ion.Services.Web.OnVif.Common.RecordingJobTrack o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingJobTrack", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute[])a)[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)attr), o);
                }
            }
            WriteElementString("SourceTag", @"http://www.onvif.org/ver10/schema", ((string)o.SourceTag));
            WriteElementString("Destination", @"http://www.onvif.org/ver10/schema", ((string)o.Destination));
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])o.Any);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < ((System.Xml.XmlElement[])a0).Length; ia0++)
                {
                    if (((System.Xml.XmlElement[])a0)[ia0] != null || ((System.Xml.XmlElement[])a0)[ia0] == null)
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)((System.Xml.XmlElement[])a0)[ia0]), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a0)[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a SourceReference. The Type attribute and the wildcard attributes go on the start
        /// tag, followed by the Token element and the wildcard elements.
        /// </summary>
        void Write2_SourceReference(string n, string ns, Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.SourceReference))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("SourceReference", @"http://www.onvif.org/ver10/schema");
            // Type is left out when it equals the Receiver URI, so a reference whose Type is that
            // URI serializes without a Type attribute. Any other value is written as an
            // unqualified Type attribute, ahead of the AnyAttr entries.
            if (((string)o.Type) != @"http://www.onvif.org/ver10/schema/Receiver") WriteAttribute("Type", @"", ((string)o.Type));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute[])a)[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)attr), o);
                }
            }
            WriteElementString("Token", @"http://www.onvif.org/ver10/schema", ((string)o.Token));
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])o.Any);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < ((System.Xml.XmlElement[])a0).Length; ia0++)
                {
                    if (((System.Xml.XmlElement[])a0)[ia0] != null || ((System.Xml.XmlElement[])a0)[ia0] == null)
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)((System.Xml.XmlElement[])a0)[ia0]), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a0)[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// No callbacks are registered, because every type in this graph is written by the explicit
        /// methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

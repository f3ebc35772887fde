/*
 * Turns a GetRecordingJobConfigurationResponse object graph into ONVIF XML, with one write method
 * per nested type. Write9_Item starts the document and hands the root to Write8_Item. Write8_Item
 * writes the JobConfiguration child, whose writer in turn emits sources, source references, tracks
 * and extension blocks. Each nested writer has the same shape: return on null, reject subclasses
 * unless an xsi:type is requested, open the element, write wildcard attributes, write child
 * elements in a fixed order, then close. The response wrapper uses the recording WSDL namespace,
 * while the configuration content uses the ver10 schema namespace.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobConfigurationResponse
{
    /// <summary>
    /// Keeps no state of its own; the underlying XmlWriter and the element and attribute helpers
    /// all come from the base XmlSerializationWriter.
    /// </summary>
    public class XmlSerializationWriterGetRecordingJobConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter
    {

        /// <summary>
        /// Entry point for a whole document. A null argument still produces a document holding one
        /// empty GetRecordingJobConfigurationResponse element. Any other argument must be exactly
        /// the response type: the cast throws for unrelated types, and Write8_Item rejects
        /// subclasses.
        /// </summary>
        public void Write9_Item(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag(@"GetRecordingJobConfigurationResponse", @"http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            // Marks the next element as the document root for the base writer, so it must come
            // right before the root element is written.
            TopLevelElement();
            Write8_Item(@"GetRecordingJobConfigurationResponse", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse)o), false, false);
        }

        /// <summary>
        /// Writes the response wrapper. Write9_Item passes false for both isNullable and needType,
        /// so a null object writes nothing, and a derived type throws instead of being written with
        /// an xsi:type. The string result is always null; it only keeps the signature shared by the
        /// other writers.
        /// </summary>
        string Write8_Item(string n, string ns, global::Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingJobConfigurationResponse)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/recording/wsdl");
            // The JobConfiguration element is named in the recording WSDL namespace, but Write7
            // puts all of its children in the ver10 schema namespace. Because isNullable is false,
            // a null JobConfiguration is left out rather than written as nil.
            Write7_RecordingJobConfiguration(@"JobConfiguration", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)o.JobConfiguration), false, false);
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Writes one RecordingJobConfiguration in a fixed order: wildcard attributes,
        /// RecordingToken, Mode, Priority, every Source, then Extension.
        /// </summary>
        string Write7_RecordingJobConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfiguration)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobConfiguration", @"http://www.onvif.org/ver10/schema");
            {
                // Attributes must be written before any child element, because the XmlWriter
                // accepts attributes only while the start tag is still open. Moving this block
                // below the child writes would fail at run time.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            // For a null string the base helper writes no element, so a missing RecordingToken or
            // Mode is left out of the output.
            WriteElementString(@"RecordingToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.RecordingToken));
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.Mode));
            // Priority is an int, so it is always written. XmlConvert gives culture-invariant
            // text; for example, -5 becomes "-5" under any current culture.
            WriteElementStringRaw(@"Priority", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.Priority)));
            {
                // Each array entry becomes its own Source sibling, with no wrapping list element.
                // A null array writes no Source elements, and a null entry is skipped because
                // isNullable is false.
                global::Ion.Services.Web.OnVif.Common.RecordingJobSource[] a = (global::Ion.Services.Web.OnVif.Common.RecordingJobSource[])o.Source;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write5_RecordingJobSource(@"Source", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSource)a[ia]), false, false);
                    }
                }
            }
            Write6_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)o.Extension), false, false);
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Writes the configuration's Extension element, whose only content is the open-ended Any
        /// element list.
        /// </summary>
        string Write6_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        // Both XmlElement instances and null entries pass this test. Each one goes
                        // to WriteElementLiteral with an empty name and the any flag set, so the
                        // element keeps its own name and namespace instead of being renamed.
                        if (a[ia] != null && a[ia] is global::System.Xml.XmlElement || a[ia] == null)
                        {
                            WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Writes one RecordingJobSource in this order: wildcard attributes, SourceToken, the
        /// optional AutoCreateReceiver, every track, then the extension.
        /// </summary>
        string Write5_RecordingJobSource(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSource o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSource)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobSource", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            Write2_SourceReference(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.SourceReference)o.SourceToken), false, false);
            // A bool has no null, so the Specified flag alone decides whether AutoCreateReceiver
            // appears. With the flag false the element is absent even if the value is true. When
            // written, XmlConvert gives the lowercase forms true or false.
            if (o.AutoCreateReceiverSpecified)
            {
                WriteElementStringRaw(@"AutoCreateReceiver", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.AutoCreateReceiver)));
            }
            {
                // Tracks are repeated siblings, each named Tracks, written one per array entry in
                // array order.
                global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a = (global::Ion.Services.Web.OnVif.Common.RecordingJobTrack[])o.Tracks;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write3_RecordingJobTrack(@"Tracks", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)a[ia]), false, false);
                    }
                }
            }
            Write4_RecordingJobSourceExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)o.Extension), false, false);
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Writes a source's Extension element the same way Write6_Item does, holding only the Any
        /// elements.
        /// </summary>
        string Write4_RecordingJobSourceExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobSourceExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null && a[ia] is global::System.Xml.XmlElement || a[ia] == null)
                        {
                            WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Writes one RecordingJobTrack: wildcard attributes, then SourceTag and Destination, then
        /// any extra elements. The extra elements land after Destination inside the same Tracks
        /// element.
        /// </summary>
        string Write3_RecordingJobTrack(string n, string ns, global::Ion.Services.Web.OnVif.Common.RecordingJobTrack o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingJobTrack)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"RecordingJobTrack", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            WriteElementString(@"SourceTag", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.SourceTag));
            WriteElementString(@"Destination", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.Destination));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null && a[ia] is global::System.Xml.XmlElement || a[ia] == null)
                        {
                            WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Writes a SourceReference. Type is an attribute in the empty namespace on the element
        /// itself; Token and any extra elements are written as children.
        /// </summary>
        string Write2_SourceReference(string n, string ns, global::Ion.Services.Web.OnVif.Common.SourceReference o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return null;
            }

            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.SourceReference)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"SourceReference", @"http://www.onvif.org/ver10/schema");
            // The Receiver URI is treated as the default Type and left out. A SourceToken whose
            // Type equals that URI gets only its Token child; any other value adds a Type
            // attribute.
            if (o.Type != @"http://www.onvif.org/ver10/schema/Receiver")
            {
                WriteAttribute(@"Type", @"", ((global::System.String)o.Type));
            }
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = a[ia];
                        WriteXmlAttribute(attr, o);
                    }
                }
            }
            WriteElementString(@"Token", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.Token));
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if (a[ia] != null && a[ia] is global::System.Xml.XmlElement || a[ia] == null)
                        {
                            WriteElementLiteral((global::System.Xml.XmlElement)a[ia], "", null, false, true);
                        }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
            return null;
        }

        /// <summary>
        /// Required override of the base writer. It registers no callbacks for additional types.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

/*
 * Converts PTZ configuration messages between .NET objects and XML through the XmlSerializer
 * framework. In the first namespace, an abstract base overrides CreateReader and CreateWriter, so
 * the concrete serializer's Serialize and Deserialize get the GetConfigurationResponse writer and
 * reader, cast them, and forward to one entry method each. The contract class exposes the same
 * reader, writer and serializer through lookup tables that are built on first use and keyed by a
 * single type-and-namespace string. The second namespace holds a writer for
 * GetConfigurationOptionsResponse. Write19_Item opens the document, and each WriteN method emits
 * one element: its extra attributes first, then its children in a fixed order, calling deeper
 * WriteN methods down to FloatRange numbers and enum text. Every nested call passes isNullable and
 * needType as false, so a null child is left out of the output.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationResponse
{
    using System;
    using System.Xml.Serialization;


    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <summary>
        /// The base XmlSerializer calls this to get the reader it passes to
        /// Deserialize(XmlSerializationReader). The cast in the subclass needs this to return
        /// exactly this reader type, so keep the two in step.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetConfigurationResponse();
        }

        /// <summary>
        /// Supplies the writer that the base class passes to Serialize(object,
        /// XmlSerializationWriter). The subclass casts it to this exact type, so any other writer
        /// type here would fail at that cast.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetConfigurationResponse();
        }
    }

    /// <remarks/>
    public sealed class GetConfigurationResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// IsStartElement first moves past whitespace, comments and processing instructions to
        /// content. It then returns true only when that content is a start tag whose local name and
        /// namespace both match. A matching name in another namespace gives false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"GetConfigurationResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <summary>
        /// The cast works only because CreateWriter returns this writer type. A writer of any other
        /// type would throw InvalidCastException before anything is written.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetConfigurationResponse)writer).Write75_GetConfigurationResponse(objectToSerialize);
        }

        /// <summary>
        /// Mirrors Serialize: the reader comes from CreateReader, and its entry method builds and
        /// returns the response object.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetConfigurationResponse)reader).Read75_GetConfigurationResponse();
        }
    }

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader
        {
            // Builds a new reader on every get, unlike the three tables below, which are cached
            // after the first call.
            get
            {
                return new XmlSerializationReaderGetConfigurationResponse();
            }
        }

        /// <remarks/>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterGetConfigurationResponse();
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                // The table is built on first access and stored, so later gets return the same
                // Hashtable instance.
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Maps the key for the response type in the PTZ service namespace to the name
                    // of the reader method that parses it. WriteMethods and TypedSerializers use
                    // the same key.
                    _tmp[@"Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Read75_GetConfigurationResponse";
                    // The second null check keeps a table that another call has already stored.
                    // Each candidate table holds the same single entry, so callers see one mapping
                    // whichever table wins.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Same key as ReadMethods, so one lookup string finds both the read and the
                    // write method names for this type.
                    _tmp[@"Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Write75_GetConfigurationResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <remarks/>
        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Hashtable.Add throws on a duplicate key, whereas the indexer used in the
                    // other tables overwrites. Because this is a new table with one entry, no
                    // collision can occur.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new GetConfigurationResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <remarks/>
        public override System.Boolean CanSerialize(System.Type type)
        {
            // Compares the exact Type, so a class derived from GetConfigurationResponse returns
            // false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse)) return true;
            return false;
        }

        /// <remarks/>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer on every call, and null for any other type, so callers must
            // check the result before using it.
            if (type == typeof(global::Ion.Services.Web.OnVif.Ptz.GetConfigurationResponse)) return new Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationResponse.GetConfigurationResponseSerializer();
            return null;
        }

        /// <remarks/>
        private global::System.Collections.Hashtable readMethods = null;
        /// <remarks/>
        private global::System.Collections.Hashtable writeMethods = null;
        /// <remarks/>
        private global::System.Collections.Hashtable typedSerializers = null;
    }
}

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationOptionsResponse
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;


    /// <remarks/>
    public class XmlSerializationWriterGetConfigurationOptionsResponse : global::System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// Entry point for GetConfigurationOptionsResponse. It writes the XML declaration and then
        /// the root element in the PTZ service namespace.
        /// </summary>
        public void Write19_Item(object o)
        {
            WriteStartDocument();
            // A null root still produces an empty root element instead of empty output, so a
            // reader of the result always finds the expected root tag.
            if (o == null)
            {
                WriteEmptyTag(@"GetConfigurationOptionsResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // Marks the next start element as the document's top-level element before Write18_Item
            // opens it.
            TopLevelElement();
            // Passes isNullable and needType as false, like every nested call in this class. As a
            // result, null values are left out and no xsi:type attribute is ever emitted here.
            Write18_Item(@"GetConfigurationOptionsResponse", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse)o), false, false);
        }

        /// <summary>
        /// Writes the response wrapper. Its only child is PTZConfigurationOptions, which stays in
        /// the PTZ service namespace while everything inside it uses the schema namespace.
        /// </summary>
        void Write18_Item(string n, string ns, global::Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse o, bool isNullable, bool needType)
        {
            // A null object with isNullable false writes nothing at all. Callers in this class
            // rely on this to leave absent children out.
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // Without xsi:type, the runtime type must equal the declared type exactly. An instance
            // of a subclass throws here, because its extra members would have nowhere to go in the
            // output.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // Never taken in this class, since every call passes needType false.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            Write17_PTZConfigurationOptions(@"PTZConfigurationOptions", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions)o.@PTZConfigurationOptions), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the options element in this order: extra attributes, Spaces, PTZTimeout, the Any
        /// elements, PTControlDirection, and Extension. Moving a call changes the element order in
        /// the output.
        /// </summary>
        void Write17_PTZConfigurationOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            {
                // Extra attributes must be written while the start tag is still open, that is,
                // before any child element. Moving this block below a child write would put them
                // in the wrong place.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions)o).@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions)o));
                    }
                }
            }
            // A null Spaces or PTZTimeout is skipped entirely, because the nested writer returns
            // without output when isNullable is false.
            Write6_PTZSpaces(@"Spaces", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o.@Spaces), false, false);
            Write7_DurationRange(@"PTZTimeout", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.DurationRange)o.@PTZTimeout), false, false);
            {
                // The Any elements are placed between PTZTimeout and PTControlDirection. A null
                // array writes nothing, and so does an empty one.
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions)o).@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(((global::System.Xml.XmlElement)a[ia])) != null || (object)(((global::System.Xml.XmlElement)a[ia])) == null)
                        {
                            // With an empty name, WriteElementLiteral writes each XmlElement under
                            // its own name and namespace, so captured elements come out as they
                            // were stored.
                            WriteElementLiteral(((global::System.Xml.XmlElement)a[ia]), "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                    }
                }
            }
            // Direction options follow the free-form elements, and Extension comes last.
            Write15_PTControlDirectionOptions(@"PTControlDirection", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptions)o.@PTControlDirection), false, false);
            Write16_PTZConfigurationOptions2(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions2)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// The options extension has no fields of its own, so this writes only its Any elements, in
        /// array order.
        /// </summary>
        void Write16_PTZConfigurationOptions2(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions2 o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions2)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationOptions2", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZConfigurationOptions2)o).@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(((global::System.Xml.XmlElement)a[ia])) != null || (object)(((global::System.Xml.XmlElement)a[ia])) == null)
                        {
                            WriteElementLiteral(((global::System.Xml.XmlElement)a[ia]), "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the direction options in this order: extra attributes, EFlip, Reverse, Extension.
        /// Each null child is omitted.
        /// </summary>
        void Write15_PTControlDirectionOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptions o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptions)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTControlDirectionOptions", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptions)o).@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptions)o));
                    }
                }
            }
            Write10_EFlipOptions(@"EFlip", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EFlipOptions)o.@EFlip), false, false);
            Write13_ReverseOptions(@"Reverse", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ReverseOptions)o.@Reverse), false, false);
            Write14_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptionsExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Holds only Any elements, so the output is the start tag, each stored element in order,
        /// and the end tag.
        /// </summary>
        void Write14_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptionsExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptionsExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTControlDirectionOptionsExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTControlDirectionOptionsExtension)o).@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(((global::System.Xml.XmlElement)a[ia])) != null || (object)(((global::System.Xml.XmlElement)a[ia])) == null)
                        {
                            WriteElementLiteral(((global::System.Xml.XmlElement)a[ia]), "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the reverse options: extra attributes, one Mode element per array entry, then
        /// Extension.
        /// </summary>
        void Write13_ReverseOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.ReverseOptions o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ReverseOptions)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReverseOptions", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.ReverseOptions)o).@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.ReverseOptions)o));
                    }
                }
            }
            {
                // Each entry becomes its own Mode element. For example, [ON, AUTO] writes two Mode
                // elements with the texts ON and AUTO, while a null or empty array writes none.
                global::Ion.Services.Web.OnVif.Common.ReverseMode[] a = (global::Ion.Services.Web.OnVif.Common.ReverseMode[])((global::Ion.Services.Web.OnVif.Common.ReverseOptions)o).@Mode;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write11_ReverseMode(((global::Ion.Services.Web.OnVif.Common.ReverseMode)a[ia])));
                    }
                }
            }
            Write12_ReverseOptionsExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ReverseOptionsExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the extension start tag, its Any elements in order, and the end tag.
        /// </summary>
        void Write12_ReverseOptionsExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.ReverseOptionsExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.ReverseOptionsExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ReverseOptionsExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.ReverseOptionsExtension)o).@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(((global::System.Xml.XmlElement)a[ia])) != null || (object)(((global::System.Xml.XmlElement)a[ia])) == null)
                        {
                            WriteElementLiteral(((global::System.Xml.XmlElement)a[ia]), "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each ReverseMode member to text with the same spelling; for example,
        /// ReverseMode.AUTO gives "AUTO". An unlisted value throws instead of returning null.
        /// </summary>
        string Write11_ReverseMode(global::Ion.Services.Web.OnVif.Common.ReverseMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.Extended: s = @"Extended"; break;
                // Catches numeric values that are not named members. For example, (ReverseMode)9
                // throws with "9" and the enum's full name in the message, and nothing is written
                // for that entry.
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ReverseMode");
            }
            return s;
        }

        /// <summary>
        /// Has the same layout as the reverse options: extra attributes, repeated Mode elements,
        /// then Extension.
        /// </summary>
        void Write10_EFlipOptions(string n, string ns, global::Ion.Services.Web.OnVif.Common.EFlipOptions o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EFlipOptions)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EFlipOptions", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.EFlipOptions)o).@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.EFlipOptions)o));
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.EFlipMode[] a = (global::Ion.Services.Web.OnVif.Common.EFlipMode[])((global::Ion.Services.Web.OnVif.Common.EFlipOptions)o).@Mode;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        // The text comes from Write8_EFlipMode, so an unmapped value throws
                        // partway through the element, after the earlier Mode entries have been
                        // written.
                        WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write8_EFlipMode(((global::Ion.Services.Web.OnVif.Common.EFlipMode)a[ia])));
                    }
                }
            }
            Write9_EFlipOptionsExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EFlipOptionsExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the extension start tag, its Any elements in order, and the end tag.
        /// </summary>
        void Write9_EFlipOptionsExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.EFlipOptionsExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.EFlipOptionsExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EFlipOptionsExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.EFlipOptionsExtension)o).@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(((global::System.Xml.XmlElement)a[ia])) != null || (object)(((global::System.Xml.XmlElement)a[ia])) == null)
                        {
                            WriteElementLiteral(((global::System.Xml.XmlElement)a[ia]), "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// EFlipMode has three mapped members, with no AUTO, unlike ReverseMode. Any other numeric
        /// value throws.
        /// </summary>
        string Write8_EFlipMode(global::Ion.Services.Web.OnVif.Common.EFlipMode v)
        {
            string s = null;
            switch (v)
            {
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.Extended: s = @"Extended"; break;
                // Formats the value as a long in the invariant culture for the message, so for
                // example (EFlipMode)5 reports "5".
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.EFlipMode");
            }
            return s;
        }

        /// <summary>
        /// Min and Max are strings. WriteElementString writes nothing for a null value, so a
        /// missing bound simply leaves out its element.
        /// </summary>
        void Write7_DurationRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.DurationRange o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.DurationRange)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"DurationRange", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Min", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Min));
            WriteElementString(@"Max", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Max));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes extra attributes, then eight lists of space descriptions in a fixed order, then
        /// Extension. Each array entry repeats its element name.
        /// </summary>
        void Write6_PTZSpaces(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpaces o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZSpaces)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZSpaces", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)a[ia];
                        WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o));
                    }
                }
            }
            {
                // Absolute pan-tilt spaces come first. The 2D and 1D lists alternate in the order
                // absolute, relative, continuous, then the two speed lists.
                global::Ion.Services.Web.OnVif.Common.Space2DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space2DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@AbsolutePanTiltPositionSpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        // A null entry inside the array writes nothing, because
                        // Write3_Space2DDescription returns early when isNullable is false. The
                        // remaining entries still appear, in order.
                        Write3_Space2DDescription(@"AbsolutePanTiltPositionSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@AbsoluteZoomPositionSpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        // Zoom spaces are one-dimensional, so they go through
                        // Write4_Space1DDescription, which writes only an XRange.
                        Write4_Space1DDescription(@"AbsoluteZoomPositionSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.Space2DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space2DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@RelativePanTiltTranslationSpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write3_Space2DDescription(@"RelativePanTiltTranslationSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@RelativeZoomTranslationSpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write4_Space1DDescription(@"RelativeZoomTranslationSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.Space2DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space2DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@ContinuousPanTiltVelocitySpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write3_Space2DDescription(@"ContinuousPanTiltVelocitySpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@ContinuousZoomVelocitySpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write4_Space1DDescription(@"ContinuousZoomVelocitySpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                // Pan-tilt speed is written with the 1D writer, not the 2D one. Its entries
                // therefore carry a single XRange.
                global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@PanTiltSpeedSpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write4_Space1DDescription(@"PanTiltSpeedSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a[ia]), false, false);
                    }
                }
            }
            {
                global::Ion.Services.Web.OnVif.Common.Space1DDescription[] a = (global::Ion.Services.Web.OnVif.Common.Space1DDescription[])((global::Ion.Services.Web.OnVif.Common.PTZSpaces)o).@ZoomSpeedSpace;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        Write4_Space1DDescription(@"ZoomSpeedSpace", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)a[ia]), false, false);
                    }
                }
            }
            // The extension closes the spaces element. If it is null it is left out, and the
            // spaces element still ends normally.
            Write5_PTZSpacesExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension)o.@Extension), false, false);
            WriteEndElement(o);
        }

        void Write5_PTZSpacesExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZSpacesExtension", @"http://www.onvif.org/ver10/schema");
            {
                global::System.Xml.XmlElement[] a = (global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.PTZSpacesExtension)o).@Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        if ((object)(((global::System.Xml.XmlElement)a[ia])) != null || (object)(((global::System.Xml.XmlElement)a[ia])) == null)
                        {
                            WriteElementLiteral(((global::System.Xml.XmlElement)a[ia]), "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((global::System.Xml.XmlElement)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes URI, then XRange. A null URI or XRange leaves that child out without an error.
        /// </summary>
        void Write4_Space1DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Space1DDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space1DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@URI));
            Write2_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@XRange), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a numeric range. Min and Max are float values, not references, so both elements
        /// are present whenever the range object itself is not null.
        /// </summary>
        void Write2_FloatRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FloatRange)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            // XmlConvert.ToString formats the float without culture, so 0.5f becomes "0.5" and -1f
            // becomes "-1". The Raw variant skips text escaping, since this numeric text needs
            // none.
            WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::System.Single)o.@Min)));
            WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((System.Single)((global::System.Single)o.@Max)));
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes URI, then XRange, then YRange, using the same FloatRange writer twice. Each null
        /// child is omitted on its own.
        /// </summary>
        void Write3_Space2DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Space2DDescription)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space2DDescription", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@URI));
            Write2_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@XRange), false, false);
            Write2_FloatRange(@"YRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)o.@YRange), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Required override of the base writer. It is left empty, so this writer registers no type
        /// callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }
}

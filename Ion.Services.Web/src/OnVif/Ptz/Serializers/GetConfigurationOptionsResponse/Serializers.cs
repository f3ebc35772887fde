/*
 * Turns ONVIF PTZ response objects into XML and back through the System.Xml.Serialization
 * extension points. For GetConfigurationOptionsResponse, an abstract base supplies a new reader
 * and writer for each use. A sealed serializer casts them back and delegates to their Read19_Item
 * and Write19_Item methods. A contract class exposes that same single type through lookup tables
 * that share one key string. For GetCompatibleConfigurationsResponse, a writer walks the response
 * and its nested PTZ configuration tree through one method per type, starting at the public
 * Write75 method; the order of calls in each method fixes the order of elements in the document.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationOptionsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The framework's XmlSerializer calls CreateReader or CreateWriter on each Deserialize or
    /// Serialize, so every operation works on its own new reader or writer instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// The returned reader must be the exact type that
        /// GetConfigurationOptionsResponseSerializer.Deserialize casts to; returning any other
        /// XmlSerializationReader would make that cast throw InvalidCastException.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetConfigurationOptionsResponse();
        }
        
        /// <summary>
        /// Same pairing for writing: Serialize below casts the writer it receives to this exact
        /// type, so the two must change together.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetConfigurationOptionsResponse();
        }
    }
    
    public sealed class GetConfigurationOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first moves the reader past whitespace, comments and processing
        /// instructions to content. It then requires both the local name and the namespace URI to
        /// match, so an element with the same name in another namespace returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetConfigurationOptionsResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <summary>
        /// The cast holds because the base class's CreateWriter produced this writer; the object is
        /// passed on untyped, so this method makes no type check of its own.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetConfigurationOptionsResponse)writer).Write19_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Read19_Item's result is returned as object, so callers of XmlSerializer.Deserialize cast
        /// it to GetConfigurationOptionsResponse themselves.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetConfigurationOptionsResponse)reader).Read19_Item();
        }
    }

    /// <summary>
    /// Maps the one supported type to reader and writer method names and to a typed serializer.
    /// CanSerialize, GetSerializer and the three tables must all name the same type and key, or a
    /// lookup through one path succeeds where another fails.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Cache behind ReadMethods; it stays null until the getter first runs and is then kept for
        /// the life of this contract instance.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        /// <summary>
        /// Cache behind WriteMethods, filled the same way as readMethods.
        /// </summary>
        private System.Collections.Hashtable writeMethods = null;

        /// <summary>
        /// Cache behind TypedSerializers; it holds the one serializer instance that the table hands
        /// out.
        /// </summary>
        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                // A new reader on every get, so no two callers share reader state through this
                // property.
                return new XmlSerializationReaderGetConfigurationOptionsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                // A new writer on every get, for the same reason as Reader.
                return new XmlSerializationWriterGetConfigurationOptionsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    // The table is filled in a local first and stored only afterwards, and only if
                    // the field is still null, so the field never holds an empty table. Once
                    // stored it is never replaced.
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The indexer overwrites an existing key instead of throwing; the key string
                    // must stay identical to those in WriteMethods and TypedSerializers.
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Read19_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                // Reads the field rather than _tmp, so if a table was stored first by another
                // call, that stored table is the one returned.
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The value is the writer method name, matching the Write19_Item call in
                    // GetConfigurationOptionsResponseSerializer.Serialize.
                    _tmp["Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = "Write19_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                // One serializer instance is cached here and reused by every lookup through this
                // table, whereas GetSerializer builds a new one on each call.
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add throws on a duplicate key, which cannot occur here because the table is
                    // new and receives a single entry.
                    _tmp.Add("Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new GetConfigurationOptionsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // Exact Type equality: a subclass of GetConfigurationOptionsResponse returns false, as
            // does every other type.
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the one supported type and null for all others, subclasses
        /// included, so callers must handle a null result.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Ptz.GetConfigurationOptionsResponse))) {
                return new GetConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetCompatibleConfigurationsResponse
{
    /// <summary>
    /// Writes GetCompatibleConfigurationsResponse graphs as XML. Each private method handles a null
    /// object, checks the exact runtime type when no xsi:type is wanted, and opens the element. It
    /// writes attributes, then child elements in a fixed order, and closes the element. Every
    /// nested call passes isNullable and needType as false, so null members are left out and
    /// subclasses are rejected.
    /// </summary>
    public class XmlSerializationWriterGetCompatibleConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Public entry point. The document is started before anything else, so a null response
        /// still yields a document that holds only an empty GetCompatibleConfigurationsResponse
        /// element in the PTZ WSDL namespace.
        /// </summary>
        public void Write75_GetCompatibleConfigurationsResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"GetCompatibleConfigurationsResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // TopLevelElement is called just before the root element is written; the root is then
            // written with isNullable and needType false, so it carries no xsi:type attribute.
            this.TopLevelElement();
            Write74_GetCompatibleConfigurationsResponse(@"GetCompatibleConfigurationsResponse", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse)o), false, false);
        }
        
        /// <summary>
        /// Writes one response element. With isNullable false, which every caller here passes, a
        /// null object writes nothing at all rather than an xsi:nil element.
        /// </summary>
        private void Write74_GetCompatibleConfigurationsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // With needType false, only the exact declared type is accepted; a derived object
            // reaches CreateUnknownTypeException and throws instead of being written as its base.
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Ptz.GetCompatibleConfigurationsResponse))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // Opens the element; the same object is passed to the matching WriteEndElement call
            // below, so the two calls pair up for each object.
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            // Each array entry becomes a sibling PTZConfiguration element directly inside the
            // response, with no wrapper element. A null array and an empty array both write
            // nothing, so the output does not tell them apart.
            global::Ion.Services.Web.OnVif.Common.PTZConfiguration[] a0 = ((global::Ion.Services.Web.OnVif.Common.PTZConfiguration[])(o.PTZConfiguration));
            if ((a0 != null)) {
                for (int ia0 = 0; ((int)(ia0) < a0.Length); ia0++) {
                    // The element name is in the PTZ WSDL namespace while the configuration's own
                    // children use the ONVIF schema namespace; a null entry writes nothing because
                    // isNullable is false.
                    Write73_PTZConfiguration(@"PTZConfiguration", @"http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Common.PTZConfiguration)(a0[ia0])), false, false);
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one PTZConfiguration. The token attribute and any extra attributes from AnyAttr
        /// come before the first child element, since XML attributes cannot follow element content.
        /// Children then appear in the order of the calls below, so reordering those calls changes
        /// the document.
        /// </summary>
        private void Write73_PTZConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PTZConfiguration))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfiguration", @"http://www.onvif.org/ver10/schema");
            // WriteAttribute leaves the attribute out when token is null.
            WriteAttribute(@"token", @"", ((string)(o.token)));
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            // Each extra attribute is written as held in AnyAttr, with o passed along for context.
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0++) {
                    global::System.Xml.XmlAttribute ia1 = ((global::System.Xml.XmlAttribute)(a0[ia0]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(ia1)), o);
                }
            }
            // WriteElementString writes nothing when the string is null, so every optional text
            // child below is simply left out when unset.
            this.WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // UseCount is an int, so it is always written, even as zero: 3 becomes "3" through
            // invariant formatting. The raw form skips escaping, which digits never need.
            this.WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            this.WriteElementString(@"NodeToken", @"http://www.onvif.org/ver10/schema", ((string)(o.NodeToken)));
            this.WriteElementString(@"DefaultAbsolutePantTiltPositionSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultAbsolutePantTiltPositionSpace)));
            this.WriteElementString(@"DefaultAbsoluteZoomPositionSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultAbsoluteZoomPositionSpace)));
            this.WriteElementString(@"DefaultRelativePanTiltTranslationSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultRelativePanTiltTranslationSpace)));
            this.WriteElementString(@"DefaultRelativeZoomTranslationSpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultRelativeZoomTranslationSpace)));
            this.WriteElementString(@"DefaultContinuousPanTiltVelocitySpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultContinuousPanTiltVelocitySpace)));
            this.WriteElementString(@"DefaultContinuousZoomVelocitySpace", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultContinuousZoomVelocitySpace)));
            // Nested objects are written by their own methods under the element name given here; a
            // null member writes nothing.
            Write59_PTZSpeed(@"DefaultPTZSpeed", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZSpeed)(o.DefaultPTZSpeed)), false, false);
            // DefaultPTZTimeout is written as the string it already holds, without any duration
            // parsing.
            this.WriteElementString(@"DefaultPTZTimeout", @"http://www.onvif.org/ver10/schema", ((string)(o.DefaultPTZTimeout)));
            Write62_PanTiltLimits(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PanTiltLimits)(o.PanTiltLimits)), false, false);
            Write64_ZoomLimits(@"ZoomLimits", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.ZoomLimits)(o.ZoomLimits)), false, false);
            Write72_PTZConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes a configuration Extension: first any arbitrary elements from Any, then
        /// PTControlDirection, then a nested Extension handled by Write71. Later children follow
        /// the extra elements because of this call order.
        /// </summary>
        private void Write72_PTZConfigurationExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            // A null Any array skips the loop; the named children below are still written.
            global::System.Xml.XmlElement[] a0 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                for (int ia0 = 0; ((int)(ia0) < a0.Length); ia0++) {
                    if (((a0[ia0] != null) 
                                && (a0[ia0] == null))) {
                        throw this.CreateInvalidAnyTypeException(a0[ia0]);
                    }
                    else {
                        // With the any flag set and an empty name, no expected element name is
                        // imposed, so each XmlElement is copied out with its own name and
                        // namespace.
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                }
            }
            // Written after the arbitrary elements, so in the output PTControlDirection follows
            // any extension content.
            Write70_PTControlDirection(@"PTControlDirection", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTControlDirection)(o.PTControlDirection)), false, false);
            Write71_PTZConfigurationExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the innermost configuration extension, which carries only arbitrary elements;
        /// when Any is null or empty, the result is an empty Extension element.
        /// </summary>
        private void Write71_PTZConfigurationExtension2(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZConfigurationExtension2", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlElement[] a0 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0++) {
                    if (((a0[ia0] != null) 
                                && (a0[ia0] == null))) {
                        throw this.CreateInvalidAnyTypeException(a0[ia0]);
                    }
                    else {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a0[ia0])), "", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes PTControlDirection: extra attributes first, then EFlip, Reverse and Extension
        /// children in that order, each left out when null.
        /// </summary>
        private void Write70_PTControlDirection(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTControlDirection o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PTControlDirection))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTControlDirection", @"http://www.onvif.org/ver10/schema");
            // Attributes from AnyAttr must be written here, before the first child element, or
            // they could not be added to this element.
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0++) {
                    global::System.Xml.XmlAttribute ia1 = ((global::System.Xml.XmlAttribute)(a0[ia0]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(ia1)), o);
                }
            }
            Write66_EFlip(@"EFlip", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.EFlip)(o.EFlip)), false, false);
            Write68_Reverse(@"Reverse", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Reverse)(o.Reverse)), false, false);
            Write69_PTControlDirectionExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension)(o.Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Extension for PTControlDirection holds both extra attributes and extra elements. The
        /// attributes go first because they must precede any child content.
        /// </summary>
        private void Write69_PTControlDirectionExtension(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTControlDirectionExtension", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0++) {
                    global::System.Xml.XmlAttribute ia1 = ((global::System.Xml.XmlAttribute)(a0[ia0]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(ia1)), o);
                }
            }
            // The second array uses its own index names, and its elements are copied after all
            // attributes are done.
            global::System.Xml.XmlElement[] a1 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                int ia2 = 0;
                for (; (ia2 < a1.Length); ia2++) {
                    if (((a1[ia2] != null) 
                                && (a1[ia2] == null))) {
                        throw this.CreateInvalidAnyTypeException(a1[ia2]);
                    }
                    else {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a1[ia2])), "", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Reverse: extra attributes, the Mode element, then extra elements after Mode.
        /// </summary>
        private void Write68_Reverse(string n, string ns, global::Ion.Services.Web.OnVif.Common.Reverse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.Reverse))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Reverse", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0++) {
                    global::System.Xml.XmlAttribute ia1 = ((global::System.Xml.XmlAttribute)(a0[ia0]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(ia1)), o);
                }
            }
            // Mode is an enum value type, so it is always written. Write67 converts it to text; if
            // that throws, the Reverse start tag is already out, leaving the output incomplete.
            this.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write67_ReverseMode(((global::Ion.Services.Web.OnVif.Common.ReverseMode)(o.Mode))));
            global::System.Xml.XmlElement[] a2 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                int ia3 = 0;
                for (; (ia3 < a2.Length); ia3++) {
                    if (((a2[ia3] != null) 
                                && (a2[ia3] == null))) {
                        throw this.CreateInvalidAnyTypeException(a2[ia3]);
                    }
                    else {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a2[ia3])), "", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each named ReverseMode member to text equal to its name, for example
        /// ReverseMode.AUTO to "AUTO". Any other underlying value, such as an integer 9 cast to the
        /// enum, throws with "9" and the enum's full name in the message. A new enum member needs a
        /// case here or serializing it throws.
        /// </summary>
        private string Write67_ReverseMode(global::Ion.Services.Web.OnVif.Common.ReverseMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.AUTO: s = @"AUTO"; break;
                case global::Ion.Services.Web.OnVif.Common.ReverseMode.Extended: s = @"Extended"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.ReverseMode");
            }
            return s;
        }

        /// <summary>
        /// Writes EFlip with the same layout as Reverse: extra attributes, a Mode element, then
        /// extra elements.
        /// </summary>
        private void Write66_EFlip(string n, string ns, global::Ion.Services.Web.OnVif.Common.EFlip o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.EFlip))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"EFlip", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a0 != null)) {
                int ia0 = 0;
                for (; (ia0 < a0.Length); ia0++) {
                    global::System.Xml.XmlAttribute ia1 = ((global::System.Xml.XmlAttribute)(a0[ia0]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(ia1)), o);
                }
            }
            // Mode is always written, converted by Write65; an undefined value throws after the
            // EFlip start tag is written.
            this.WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write65_EFlipMode(((global::Ion.Services.Web.OnVif.Common.EFlipMode)(o.Mode))));
            global::System.Xml.XmlElement[] a2 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                int ia3 = 0;
                for (; (ia3 < a2.Length); ia3++) {
                    if (((a2[ia3] != null) 
                                && (a2[ia3] == null))) {
                        throw this.CreateInvalidAnyTypeException(a2[ia3]);
                    }
                    else {
                        this.WriteElementLiteral(((global::System.Xml.XmlNode)(a2[ia3])), "", null, false, true);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Same mapping for EFlipMode, which has only OFF, ON and Extended. A value with the number
        /// that AUTO has in ReverseMode is not covered here unless EFlipMode defines it, and
        /// otherwise throws.
        /// </summary>
        private string Write65_EFlipMode(global::Ion.Services.Web.OnVif.Common.EFlipMode v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.OFF: s = @"OFF"; break;
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.ON: s = @"ON"; break;
                case global::Ion.Services.Web.OnVif.Common.EFlipMode.Extended: s = @"Extended"; break;
                default: throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.EFlipMode");
            }
            return s;
        }
        
        /// <summary>
        /// ZoomLimits has a single Range child, written as a one-axis space description.
        /// </summary>
        private void Write64_ZoomLimits(string n, string ns, global::Ion.Services.Web.OnVif.Common.ZoomLimits o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.ZoomLimits))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"ZoomLimits", @"http://www.onvif.org/ver10/schema");
            // A null Range leaves ZoomLimits as an empty element.
            Write63_Space1DDescription(@"Range", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space1DDescription)(o.Range)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a one-axis space: the URI text first, then the XRange bounds.
        /// </summary>
        private void Write63_Space1DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space1DDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.Space1DDescription))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space1DDescription", @"http://www.onvif.org/ver10/schema");
            this.WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((string)(o.URI)));
            // The range is written as a nested element holding its own Min and Max children.
            Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)(o.XRange)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes Min then Max as floats through XmlConvert, which formats with invariant culture
        /// whatever the thread culture is. For example, 0.5f becomes "0.5" rather than "0,5", and
        /// positive infinity becomes "INF".
        /// </summary>
        private void Write60_FloatRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.FloatRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.FloatRange))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FloatRange", @"http://www.onvif.org/ver10/schema");
            // The raw write skips escaping, which the XmlConvert number text does not need.
            this.WriteElementStringRaw(@"Min", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Min))));
            this.WriteElementStringRaw(@"Max", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)(o.Max))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// PanTiltLimits has a single Range child, written as a two-axis space description.
        /// </summary>
        private void Write62_PanTiltLimits(string n, string ns, global::Ion.Services.Web.OnVif.Common.PanTiltLimits o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PanTiltLimits))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PanTiltLimits", @"http://www.onvif.org/ver10/schema");
            Write61_Space2DDescription(@"Range", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Space2DDescription)(o.Range)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a two-axis space: URI, then XRange and YRange, both through Write60 so that the
        /// two axes share one number format.
        /// </summary>
        private void Write61_Space2DDescription(string n, string ns, global::Ion.Services.Web.OnVif.Common.Space2DDescription o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.Space2DDescription))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Space2DDescription", @"http://www.onvif.org/ver10/schema");
            this.WriteElementString(@"URI", @"http://www.onvif.org/ver10/schema", ((string)(o.URI)));
            Write60_FloatRange(@"XRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)(o.XRange)), false, false);
            Write60_FloatRange(@"YRange", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.FloatRange)(o.YRange)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// PTZSpeed holds PanTilt then Zoom child elements, each left out when null; the vectors
        /// keep all their data in attributes.
        /// </summary>
        private void Write59_PTZSpeed(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.PTZSpeed))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"PTZSpeed", @"http://www.onvif.org/ver10/schema");
            Write57_Vector2D(@"PanTilt", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Vector2D)(o.PanTilt)), false, false);
            Write58_Vector1D(@"Zoom", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Vector1D)(o.Zoom)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Vector1D has no child elements: x and space go in attributes, so the element is always
        /// empty. x is a float and is always written, for example -1f as "-1", while space is left
        /// out when null.
        /// </summary>
        private void Write58_Vector1D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.Vector1D))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Vector1D", @"http://www.onvif.org/ver10/schema");
            // Attribute values are formatted with XmlConvert, so the decimal separator is always a
            // dot.
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((float)(o.x))));
            WriteAttribute(@"space", @"", ((string)(o.space)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Vector2D writes x and y as attributes on every call and adds space only when it is not
        /// null; the element itself has no content.
        /// </summary>
        private void Write57_Vector2D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t == typeof(global::Ion.Services.Web.OnVif.Common.Vector2D))) {
                }
                else {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Vector2D", @"http://www.onvif.org/ver10/schema");
            // Both coordinates are written even when zero, for example 0f as "0".
            WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((float)(o.x))));
            WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString(((float)(o.y))));
            WriteAttribute(@"space", @"", ((string)(o.space)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Required override of XmlSerializationWriter. It stays empty because every type here is
        /// written by a direct call to its own method.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Writes a PTZ GetStatusResponse object graph as XML on top of XmlSerializationWriter.
 * Write9_GetStatusResponse is the public entry point. It starts the document and hands the root to
 * Write8, which descends to Write7 for the status. From there Write4 writes the position vector
 * and Write6 the move status, and Write2 and Write3 write the pan-tilt and zoom vectors as
 * attribute-only elements. Every nested call passes isNullable and needType as false, so a null
 * child produces no element at all and each object must be exactly its declared type.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetStatusResponse {
    
    /// <summary>
    /// InitCallbacks registers nothing, so output comes only from the Write methods below, which
    /// share no state beyond the base writer.
    /// </summary>
    public class XmlSerializationWriterGetStatusResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for one document. A null root still yields a well-formed document holding a
        /// single empty GetStatusResponse element. Otherwise the root is cast to GetStatusResponse,
        /// which throws InvalidCastException for an unrelated type.
        /// </summary>
        public void Write9_GetStatusResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetStatusResponse", "http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write8_GetStatusResponse("GetStatusResponse", "http://www.onvif.org/ver20/ptz/wsdl", ((global::Ion.Services.Web.OnVif.Ptz.GetStatusResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the root element and its single PTZStatus child. With needType false, an object
        /// whose runtime type is a subclass is refused with an unknown-type exception instead of
        /// being written with an xsi:type.
        /// </summary>
        private void Write8_GetStatusResponse(string n, string ns, global::Ion.Services.Web.OnVif.Ptz.GetStatusResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Ptz.GetStatusResponse))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/ptz/wsdl");
            }
            // Because isNullable is false, a null PTZStatus leaves the root element empty instead
            // of emitting an xsi:nil child.
            this.Write7_PTZStatus("PTZStatus", "http://www.onvif.org/ver20/ptz/wsdl", o.PTZStatus, false, false);
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Writes the status element in the ver10 schema namespace in a fixed order. Extra
        /// attributes from AnyAttr come first, since attributes must precede child content. Then
        /// come Position, MoveStatus, Error and UtcTime, and finally any extra elements from Any.
        /// </summary>
        private void Write7_PTZStatus(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZStatus o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.PTZStatus))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("PTZStatus", "http://www.onvif.org/ver10/schema");
            }
            // AnyAttr holds attributes not modelled as properties; each is copied onto the element
            // as is, and a null array writes none.
            global::System.Xml.XmlAttribute[] a = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    global::System.Xml.XmlAttribute ai = ((global::System.Xml.XmlAttribute)(a[i]));
                    this.WriteXmlAttribute(ai, o);
                }
            }
            this.Write4_PTZVector("Position", "http://www.onvif.org/ver10/schema", o.Position, false, false);
            this.Write6_PTZMoveStatus("MoveStatus", "http://www.onvif.org/ver10/schema", o.MoveStatus, false, false);
            // WriteElementString skips a null Error, so the element appears only when a message is
            // set.
            this.WriteElementString("Error", "http://www.onvif.org/ver10/schema", o.Error);
            // FromDateTime renders the time as xsd:dateTime text, and the raw variant writes that
            // text without escaping it again.
            this.WriteElementStringRaw("UtcTime", "http://www.onvif.org/ver10/schema", FromDateTime(((System.DateTime)(o.UtcTime))));
            // Extra child elements held in Any are written after UtcTime, so known elements always
            // precede extensions.
            global::System.Xml.XmlElement[] e = ((global::System.Xml.XmlElement[])(o.Any));
            if ((e != null)) {
                for (int i = 0; (i < e.Length); i = (i + 1)) {
                    if (((e[i] != null) 
                                || (e[i] == null))) {
                        this.WriteElementLiteral(e[i], "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(e[i]);
                    }
                }
            }
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Writes PanTilt and Zoom only when their Specified flags are set, so a false flag omits
        /// the child even though the enum field always holds some value. With both flags unset the
        /// MoveStatus element is written empty.
        /// </summary>
        private void Write6_PTZMoveStatus(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZMoveStatus o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.PTZMoveStatus))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("PTZMoveStatus", "http://www.onvif.org/ver10/schema");
            }
            if (o.PanTiltSpecified) {
                this.WriteElementString("PanTilt", "http://www.onvif.org/ver10/schema", this.Write5_MoveStatus(o.PanTilt));
            }
            if (o.ZoomSpecified) {
                this.WriteElementString("Zoom", "http://www.onvif.org/ver10/schema", this.Write5_MoveStatus(o.Zoom));
            }
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Maps the enum to its schema text; for example, MoveStatus.MOVING becomes "MOVING". A
        /// value outside the three named members throws, and the exception reports its numeric
        /// value in invariant-culture text together with the enum's full name.
        /// </summary>
        private string Write5_MoveStatus(global::Ion.Services.Web.OnVif.Common.MoveStatus v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.MoveStatus.IDLE:
                    s = "IDLE";
                    break;
                case global::Ion.Services.Web.OnVif.Common.MoveStatus.MOVING:
                    s = "MOVING";
                    break;
                case global::Ion.Services.Web.OnVif.Common.MoveStatus.UNKNOWN:
                    s = "UNKNOWN";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.MoveStatus");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the position as a PanTilt child and a Zoom child, both in the ver10 schema
        /// namespace; either one is skipped when null.
        /// </summary>
        private void Write4_PTZVector(string n, string ns, global::Ion.Services.Web.OnVif.Common.PTZVector o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.PTZVector))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("PTZVector", "http://www.onvif.org/ver10/schema");
            }
            this.Write2_Vector2D("PanTilt", "http://www.onvif.org/ver10/schema", o.PanTilt, false, false);
            this.Write3_Vector1D("Zoom", "http://www.onvif.org/ver10/schema", o.Zoom, false, false);
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// A one-axis vector carries all its data as attributes. XmlConvert renders x independently
        /// of culture, so 0.25f is written as 0.25 even under a culture with a decimal comma, and a
        /// null space leaves that attribute off.
        /// </summary>
        private void Write3_Vector1D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.Vector1D))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("Vector1D", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute("space", "", ((string)(o.space)));
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Same attribute layout as Write3_Vector1D with a y coordinate between x and space; float
        /// special values come out as XmlConvert's INF, -INF or NaN.
        /// </summary>
        private void Write2_Vector2D(string n, string ns, global::Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.Vector2D))) {
                    throw this.CreateUnknownTypeException(((object)(o)));
                }
            }
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                this.WriteXsiType("Vector2D", "http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute("x", "", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute("y", "", System.Xml.XmlConvert.ToString(((float)(o.y))));
            this.WriteAttribute("space", "", ((string)(o.space)));
            this.WriteEndElement(((object)(o)));
        }
        
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Serializes a GetPresetToursResponse object graph into ONVIF PTZ XML by walking it depth-first on
 * top of the XmlSerializationWriter base class, which owns the output writer that every method
 * here appends to. Write19_GetPresetToursResponse is the only public method: it starts the
 * document and hands the root to one private method per type. Each of those methods opens its
 * element, writes attributes, writes children in a fixed order by calling the method for the
 * child's type, and then closes the element. Some methods are shared between branches:
 * Write10_PTZPresetTourSpot writes both the TourSpot list and CurrentTourSpot, and Write3_Vector2D
 * with Write4_Vector1D write the contents of both PTZSpeed and PTZVector. Enum values become
 * element text through two switch-based helpers that return strings instead of writing.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetPresetToursResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetPresetToursResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Takes the root as object, so the cast below throws InvalidCastException for any non-null
        /// argument that is not a GetPresetToursResponse. The document start is written before the
        /// null check, so a null argument still produces a document holding one self-closing
        /// GetPresetToursResponse element in the PTZ WSDL namespace.
        /// </summary>
        public void Write19_GetPresetToursResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"GetPresetToursResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
                return;
            }
            // Runs only on the non-null path, immediately before the root element is opened.
            this.TopLevelElement();
            // Passes isNullable and needType as false, so the root must be exactly
            // GetPresetToursResponse; a subclass instance is rejected by the type check in Write18
            // and no xsi:type is written.
            this.Write18_GetPresetToursResponse(@"GetPresetToursResponse", @"http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Follows the pattern every private Write method here shares: n and ns give the element
        /// name and namespace, a null object writes nil only when isNullable is true and otherwise
        /// writes nothing, and needType decides between an exact-type check and writing xsi:type.
        /// Every call in this class passes false for both flags, so a null child is left out of the
        /// output entirely.
        /// </summary>
        private void Write18_GetPresetToursResponse(string n, string ns, Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // Without an xsi:type on the element, a derived runtime type could not be told apart
            // when read back, so anything but the exact declared type throws through
            // CreateUnknownTypeException.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Ptz.GetPresetToursResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver20/ptz/wsdl");
            }
            // Each PresetTour becomes a repeated sibling element with no wrapper, in the PTZ WSDL
            // namespace and not in the schema namespace used by the tour's own children. A null
            // array and an empty array both produce no PresetTour elements, and a null entry is
            // skipped because isNullable is false.
            Ion.Services.Web.OnVif.Common.PresetTour[] a1 = ((Ion.Services.Web.OnVif.Common.PresetTour[])(o.PresetTour));
            if ((a1 != null)) {
                int ca1 = a1.Length;
                for (int ia1 = 0; (ia1 < ca1); ia1++) {
                    this.Write17_PresetTour(@"PresetTour", @"http://www.onvif.org/ver20/ptz/wsdl", ((Ion.Services.Web.OnVif.Common.PresetTour)(a1[ia1])), false, false);
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one preset tour. Attributes come first: the unqualified token attribute, then any
        /// extra attributes from AnyAttr. This has to happen before the first child element,
        /// because attributes cannot be added to an element once its content has begun.
        /// </summary>
        private void Write17_PresetTour(string n, string ns, Ion.Services.Web.OnVif.Common.PresetTour o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PresetTour))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PresetTour", @"http://www.onvif.org/ver10/schema");
            }
            this.WriteAttribute(@"token", @"", ((string)(o.token)));
            // Each XmlAttribute is copied onto the open element as it is, keeping its own name and
            // namespace.
            System.Xml.XmlAttribute[] a2 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a2 != null)) {
                int ca2 = a2.Length;
                for (int ia2 = 0; (ia2 < ca2); ia2++) {
                    System.Xml.XmlAttribute attr9 = ((System.Xml.XmlAttribute)(a2[ia2]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr9)), o);
                }
            }
            // The order of the child writes from here on (Name, Status, AutoStart,
            // StartingCondition, the TourSpot list, Extension) is the element order in the output.
            // Moving a call changes that order, and consumers that validate against the schema
            // sequence can reject the result.
            this.WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            this.Write12_PTZPresetTourStatus(@"Status", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourStatus)(o.Status)), false, false);
            // AutoStart is a plain bool, so it is always written, even when false. XmlConvert
            // gives lowercase "true" or "false", text that needs no escaping, which is why the raw
            // writer is used here.
            this.WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            this.Write15_PTZPresetTourStartingCondition(@"StartingCondition", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourStartingCondition)(o.StartingCondition)), false, false);
            // The tour spots are written as repeated TourSpot siblings. A null or empty TourSpot
            // array writes none, and each entry goes through the same null-skip rule as the
            // PresetTour list.
            Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[] a3 = ((Ion.Services.Web.OnVif.Common.PTZPresetTourSpot[])(o.TourSpot));
            if ((a3 != null)) {
                int ca3 = a3.Length;
                for (int ia3 = 0; (ia3 < ca3); ia3++) {
                    this.Write10_PTZPresetTourSpot(@"TourSpot", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourSpot)(a3[ia3])), false, false);
                }
            }
            // Extension is written last. A null Extension leaves no element at all, not an empty
            // one.
            this.Write16_PTZPresetTourExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a tour extension that holds only open-content elements from Any.
        /// </summary>
        private void Write16_PTZPresetTourExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Each XmlElement in Any is written verbatim as a child. Because the any argument is
            // true, the node appears under its own name and namespace.
            System.Xml.XmlElement[] a4 = ((System.Xml.XmlElement[])(o.Any));
            if ((a4 != null)) {
                int ca4 = a4.Length;
                for (int ia4 = 0; (ia4 < ca4); ia4++) {
                    if (((a4[ia4] != null) 
                                || (a4[ia4] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a4[ia4])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a4[ia4]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one tour spot. This method is called both for each entry of PresetTour.TourSpot
        /// and for PTZPresetTourStatus.CurrentTourSpot, so a change here alters both places in the
        /// output.
        /// </summary>
        private void Write10_PTZPresetTourSpot(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourSpot o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSpot))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourSpot", @"http://www.onvif.org/ver10/schema");
            }
            // Extra attributes are written before any child element, for the same reason as in
            // Write17_PresetTour.
            System.Xml.XmlAttribute[] a5 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a5 != null)) {
                int ca5 = a5.Length;
                for (int ia5 = 0; (ia5 < ca5); ia5++) {
                    System.Xml.XmlAttribute attr10 = ((System.Xml.XmlAttribute)(a5[ia5]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr10)), o);
                }
            }
            // Children follow in this order: PresetDetail, Speed, StayTime, then Extension. Each
            // of them is left out when its value is null.
            this.Write7_PTZPresetTourPresetDetail(@"PresetDetail", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourPresetDetail)(o.PresetDetail)), false, false);
            this.Write8_PTZSpeed(@"Speed", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZSpeed)(o.Speed)), false, false);
            // StayTime is a string property, so its text is written as held, with XML escaping and
            // no duration parsing or reformatting.
            this.WriteElementString(@"StayTime", @"http://www.onvif.org/ver10/schema", ((string)(o.StayTime)));
            this.Write9_PTZPresetTourSpotExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourSpotExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        private void Write9_PTZPresetTourSpotExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourSpotExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourSpotExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourSpotExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Open-content elements are written verbatim under their own names, as in
            // Write16_PTZPresetTourExtension.
            System.Xml.XmlElement[] a6 = ((System.Xml.XmlElement[])(o.Any));
            if ((a6 != null)) {
                int ca6 = a6.Length;
                for (int ia6 = 0; (ia6 < ca6); ia6++) {
                    if (((a6[ia6] != null) 
                                || (a6[ia6] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a6[ia6])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a6[ia6]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a speed as optional PanTilt and Zoom children. These reuse the vector writers
        /// that Write5_PTZVector also calls, so a speed and a position have the same XML shape.
        /// </summary>
        private void Write8_PTZSpeed(string n, string ns, Ion.Services.Web.OnVif.Common.PTZSpeed o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZSpeed))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZSpeed", @"http://www.onvif.org/ver10/schema");
            }
            this.Write3_Vector2D(@"PanTilt", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector2D)(o.PanTilt)), false, false);
            this.Write4_Vector1D(@"Zoom", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector1D)(o.Zoom)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a one-axis value entirely as attributes on an empty element, with no child
        /// content.
        /// </summary>
        private void Write4_Vector1D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector1D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector1D))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"Vector1D", @"http://www.onvif.org/ver10/schema");
            }
            // XmlConvert formats the float culture-invariantly, so 0.25f becomes "0.25" in every
            // locale. Infinities become "INF" or "-INF", and NaN becomes "NaN".
            this.WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((float)(o.x))));
            // The space attribute is written after x, in the empty namespace, like the other
            // attributes here.
            this.WriteAttribute(@"space", @"", ((string)(o.space)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a two-axis value as x, y and space attributes on an empty element, in that order.
        /// </summary>
        private void Write3_Vector2D(string n, string ns, Ion.Services.Web.OnVif.Common.Vector2D o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Vector2D))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"Vector2D", @"http://www.onvif.org/ver10/schema");
            }
            // The x and y values use the same invariant float formatting as Write4_Vector1D. For
            // example, x = -1 and y = 0.5 give x="-1" y="0.5".
            this.WriteAttribute(@"x", @"", System.Xml.XmlConvert.ToString(((float)(o.x))));
            this.WriteAttribute(@"y", @"", System.Xml.XmlConvert.ToString(((float)(o.y))));
            this.WriteAttribute(@"space", @"", ((string)(o.space)));
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the preset detail. Item carries one of several possible values, and its runtime
        /// type decides which single element is written for it.
        /// </summary>
        private void Write7_PTZPresetTourPresetDetail(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourPresetDetail o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourPresetDetail))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourPresetDetail", @"http://www.onvif.org/ver10/schema");
            }
            // Extra attributes are written first, before the choice element and the open-content
            // elements.
            System.Xml.XmlAttribute[] a7 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a7 != null)) {
                int ca7 = a7.Length;
                for (int ia7 = 0; (ia7 < ca7); ia7++) {
                    System.Xml.XmlAttribute attr11 = ((System.Xml.XmlAttribute)(a7[ia7]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr11)), o);
                }
            }
            // The type tests run in this order: string gives PresetToken, bool gives Home,
            // PTZVector gives PTZPosition, and PTZPresetTourTypeExtension gives TypeExtension. For
            // example, Item = true writes <Home>true</Home>, and Item = "P1" writes
            // <PresetToken>P1</PresetToken>. Any other type throws, and a null Item writes no
            // choice element at all.
            if ((o.Item != null)) {
                if ((o.Item is string)) {
                    this.WriteElementString(@"PresetToken", @"http://www.onvif.org/ver10/schema", ((string)(o.Item)));
                }
                else if ((o.Item is bool)) {
                    // The boxed bool is unboxed and written as lowercase "true" or "false" through
                    // the raw writer, like AutoStart.
                    this.WriteElementStringRaw(@"Home", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.Item))));
                }
                else if ((o.Item is Ion.Services.Web.OnVif.Common.PTZVector)) {
                    this.Write5_PTZVector(@"PTZPosition", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZVector)(o.Item)), false, false);
                }
                else if ((o.Item is Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension)) {
                    this.Write6_PTZPresetTourTypeExtension(@"TypeExtension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension)(o.Item)), false, false);
                }
                else if ((o.Item != null)) {
                    throw this.CreateUnknownTypeException(o.Item);
                }
            }
            // Open-content elements follow the choice element and are written verbatim under their
            // own names.
            System.Xml.XmlElement[] a8 = ((System.Xml.XmlElement[])(o.Any));
            if ((a8 != null)) {
                int ca8 = a8.Length;
                for (int ia8 = 0; (ia8 < ca8); ia8++) {
                    if (((a8[ia8] != null) 
                                || (a8[ia8] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a8[ia8])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a8[ia8]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a type extension that holds only open-content elements. It is reached only when
        /// Item holds a PTZPresetTourTypeExtension.
        /// </summary>
        private void Write6_PTZPresetTourTypeExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourTypeExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourTypeExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Each element is written verbatim, as in the other extension writers.
            System.Xml.XmlElement[] a9 = ((System.Xml.XmlElement[])(o.Any));
            if ((a9 != null)) {
                int ca9 = a9.Length;
                for (int ia9 = 0; (ia9 < ca9); ia9++) {
                    if (((a9[ia9] != null) 
                                || (a9[ia9] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a9[ia9])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a9[ia9]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a position as optional PanTilt and Zoom children, through the same vector writers
        /// that Write8_PTZSpeed uses.
        /// </summary>
        private void Write5_PTZVector(string n, string ns, Ion.Services.Web.OnVif.Common.PTZVector o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZVector))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZVector", @"http://www.onvif.org/ver10/schema");
            }
            this.Write3_Vector2D(@"PanTilt", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector2D)(o.PanTilt)), false, false);
            this.Write4_Vector1D(@"Zoom", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Vector1D)(o.Zoom)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a tour's starting condition. Extra attributes go first, then RecurringTime,
        /// RecurringDuration, Direction and Extension, in that order.
        /// </summary>
        private void Write15_PTZPresetTourStartingCondition(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourStartingCondition o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourStartingCondition))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourStartingCondition", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a10 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a10 != null)) {
                int ca10 = a10.Length;
                for (int ia10 = 0; (ia10 < ca10); ia10++) {
                    System.Xml.XmlAttribute attr12 = ((System.Xml.XmlAttribute)(a10[ia10]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr12)), o);
                }
            }
            // RecurringTime is a value type and can never be null, so the Specified flag is the
            // only thing that decides whether it appears. With RecurringTime = 3 and the flag
            // true, the output is <RecurringTime>3</RecurringTime>. With the flag false, the
            // element is left out even when the value is nonzero.
            if ((o.RecurringTimeSpecified == true)) {
                this.WriteElementStringRaw(@"RecurringTime", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.RecurringTime))));
            }
            // RecurringDuration is written from its string as held, and is not controlled by a
            // Specified flag.
            this.WriteElementString(@"RecurringDuration", @"http://www.onvif.org/ver10/schema", ((string)(o.RecurringDuration)));
            // Direction is also guarded by its own flag. The helper converts the enum before the
            // element is written, so an undefined value throws without producing a partial
            // Direction element.
            if ((o.DirectionSpecified == true)) {
                this.WriteElementString(@"Direction", @"http://www.onvif.org/ver10/schema", this.Write13_PTZPresetTourDirection(o.Direction));
            }
            // The extension goes through Write14_Item, which is the writer for
            // PTZPresetTourStartingConditionExtension.
            this.Write14_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourStartingConditionExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the starting-condition extension, which holds only open-content elements.
        /// </summary>
        private void Write14_Item(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourStartingConditionExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourStartingConditionExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourStartingConditionExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Each element is written verbatim under its own name.
            System.Xml.XmlElement[] a11 = ((System.Xml.XmlElement[])(o.Any));
            if ((a11 != null)) {
                int ca11 = a11.Length;
                for (int ia11 = 0; (ia11 < ca11); ia11++) {
                    if (((a11[ia11] != null) 
                                || (a11[ia11] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a11[ia11])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a11[ia11]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Returns the element text for a direction rather than writing it. For example, Forward
        /// gives "Forward". A value outside the three named members, such as one cast from the
        /// number 7, reaches the default case and throws. The exception carries the number as
        /// invariant-culture text, "7", together with the type name given in the literal.
        /// </summary>
        private string Write13_PTZPresetTourDirection(Ion.Services.Web.OnVif.Common.PTZPresetTourDirection v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.PTZPresetTourDirection.Forward:
                    s = @"Forward";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourDirection.Backward:
                    s = @"Backward";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourDirection.Extended:
                    s = @"Extended";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.PTZPresetTourDirection");
            }
            return s;
        }
        
        /// <summary>
        /// Writes a tour's status. Extra attributes go first, then State, CurrentTourSpot and
        /// Extension, in that order.
        /// </summary>
        private void Write12_PTZPresetTourStatus(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourStatus o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourStatus))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourStatus", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a12 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a12 != null)) {
                int ca12 = a12.Length;
                for (int ia12 = 0; (ia12 < ca12); ia12++) {
                    System.Xml.XmlAttribute attr13 = ((System.Xml.XmlAttribute)(a12[ia12]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr13)), o);
                }
            }
            // State is a non-nullable enum, so it is always written. Write1 runs before
            // WriteElementString does, so an undefined state throws after Status has been opened
            // but before any State element starts.
            this.WriteElementString(@"State", @"http://www.onvif.org/ver10/schema", this.Write1_PTZPresetTourState(o.State));
            // The current spot uses the same writer as the TourSpot list. A null CurrentTourSpot
            // writes nothing.
            this.Write10_PTZPresetTourSpot(@"CurrentTourSpot", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourSpot)(o.CurrentTourSpot)), false, false);
            this.Write11_PTZPresetTourStatusExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PTZPresetTourStatusExtension)(o.Extension)), false, false);
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the status extension, which holds only open-content elements.
        /// </summary>
        private void Write11_PTZPresetTourStatusExtension(string n, string ns, Ion.Services.Web.OnVif.Common.PTZPresetTourStatusExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourStatusExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(@"PTZPresetTourStatusExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Each element is written verbatim under its own name.
            System.Xml.XmlElement[] a13 = ((System.Xml.XmlElement[])(o.Any));
            if ((a13 != null)) {
                int ca13 = a13.Length;
                for (int ia13 = 0; (ia13 < ca13); ia13++) {
                    if (((a13[ia13] != null) 
                                || (a13[ia13] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a13[ia13])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a13[ia13]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Returns the text for a tour state: Idle, Touring, Paused or Extended, each written
        /// exactly as spelled here. Any other numeric value throws with its invariant-culture
        /// number, in the same way as Write13_PTZPresetTourDirection.
        /// </summary>
        private string Write1_PTZPresetTourState(Ion.Services.Web.OnVif.Common.PTZPresetTourState v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.PTZPresetTourState.Idle:
                    s = @"Idle";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourState.Touring:
                    s = @"Touring";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourState.Paused:
                    s = @"Paused";
                    break;
                case Ion.Services.Web.OnVif.Common.PTZPresetTourState.Extended:
                    s = @"Extended";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.PTZPresetTourState");
            }
            return s;
        }
        
        /// <summary>
        /// The base class requires this override. It is left empty, so no type callbacks are
        /// registered, and every type is handled by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

/*
 * Turns a GetRecordingSearchResultsResponse object graph into XML through the
 * XmlSerializationWriter base class, which holds the output writer that every method here shares.
 * Control enters at Write10_Item and descends by direct calls: the response element, then its
 * result list, then each recording, which writes its source and its tracks. The enum helpers
 * return strings, and a value that is not a listed member throws. The top two elements use the
 * search WSDL namespace and everything nested uses the schema namespace. The order of the write
 * calls inside each method fixes the child element order in the output.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetRecordingSearchResultsResponse {
    using System.Xml;
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Ion.Services.Web;

    /// <summary>
    /// Writer class whose methods each handle one type of the response graph, calling one another
    /// in a fixed tree order.
    /// </summary>
    public class XmlSerializationWriterGetRecordingSearchResultsResponse : XmlSerializationWriter {
        /// <summary>
        /// Public entry point that writes one whole document, starting it before any element is
        /// emitted.
        /// </summary>
        public void Write10_Item(object o) {
            WriteStartDocument();
            // A null response still produces a document, holding one empty
            // GetRecordingSearchResultsResponse element in the search namespace.
            if (o == null) {
                WriteEmptyTag(@"GetRecordingSearchResultsResponse", @"http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            // Marks the next element as the document's top-level element, so it is started with
            // the top-level handling of the base writer.
            TopLevelElement();
            // Both flags are false here, so a null response cannot reach Write9_Item, and an
            // exact-type check applies; a non-response object makes the cast throw
            // InvalidCastException.
            Write9_Item(@"GetRecordingSearchResultsResponse", @"http://www.onvif.org/ver10/search/wsdl", ((global::Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse)o), false, false);
        }
        
        /// <summary>
        /// Writes the response element with ResultList as its one child; like every object writer
        /// here, null input emits a nil tag only when isNullable is set and otherwise emits
        /// nothing.
        /// </summary>
        private void Write9_Item(string n_, string ns_, global::Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse o_, bool isNullable_, bool needType_) {
            if ((object)o_ == null) {
                if (isNullable_) WriteNullTagLiteral(n_, ns_);
                return;
            }
            // Every call in this writer passes needType false, so an instance of a derived class
            // is rejected here with CreateUnknownTypeException rather than being written with an
            // xsi:type.
            if (!needType_ && (o_.GetType() != typeof(global::Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse))) throw CreateUnknownTypeException(o_);
            WriteStartElement(n_, ns_, ((global::Ion.Services.Web.OnVif.Search.GetRecordingSearchResultsResponse)o_), false, null);
            if (needType_) WriteXsiType(null, @"http://www.onvif.org/ver10/search/wsdl");
            // ResultList is passed with isNullable false, so a null ResultList leaves the response
            // element with no children at all.
            Write8_FindRecordingResultList(@"ResultList", @"http://www.onvif.org/ver10/search/wsdl", ((global::Ion.Services.Web.OnVif.Common.FindRecordingResultList)o_.@ResultList), false, false);
            WriteEndElement(o_);
        }
        
        /// <summary>
        /// Writes SearchState first, then every RecordingInformation as a flat run of sibling
        /// elements, with no wrapper element around the array.
        /// </summary>
        private void Write8_FindRecordingResultList(string n_, string ns_, global::Ion.Services.Web.OnVif.Common.FindRecordingResultList o_, bool isNullable_, bool needType_) {
            if ((object)o_ == null) {
                if (isNullable_) WriteNullTagLiteral(n_, ns_);
                return;
            }
            if (!needType_ && (o_.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.FindRecordingResultList))) throw CreateUnknownTypeException(o_);
            WriteStartElement(n_, ns_, ((global::Ion.Services.Web.OnVif.Common.FindRecordingResultList)o_), false, null);
            if (needType_) WriteXsiType(@"FindRecordingResultList", @"http://www.onvif.org/ver10/schema");
            // SearchState is written every time; the conversion through Write1_SearchState throws
            // before anything is written if the value is undefined.
            WriteElementString(@"SearchState", @"http://www.onvif.org/ver10/schema", Write1_SearchState(((global::Ion.Services.Web.OnVif.Common.SearchState)o_.@SearchState)));
            {
                global::Ion.Services.Web.OnVif.Common.RecordingInformation[] a_ = (global::Ion.Services.Web.OnVif.Common.RecordingInformation[])((global::Ion.Services.Web.OnVif.Common.RecordingInformation[])o_.@RecordingInformation);
                // A null or empty array adds no elements; a null entry inside the array is skipped
                // silently, because Write7_RecordingInformation gets isNullable false.
                if (a_ != null) {
                    for (int ia_ = 0; ia_ < ((global::Ion.Services.Web.OnVif.Common.RecordingInformation[])a_).Length; ia_++) {
                        Write7_RecordingInformation(@"RecordingInformation", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingInformation)a_[ia_]), false, false);
                    }
                }
            }
            WriteEndElement(o_);
        }
        
        /// <summary>
        /// Emits extension attributes, then children in this order: RecordingToken, Source,
        /// optional EarliestRecording and LatestRecording, Content, each Track, RecordingStatus,
        /// and extension elements.
        /// </summary>
        private void Write7_RecordingInformation(string n_, string ns_, global::Ion.Services.Web.OnVif.Common.RecordingInformation o_, bool isNullable_, bool needType_) {
            if ((object)o_ == null) {
                if (isNullable_) WriteNullTagLiteral(n_, ns_);
                return;
            }
            if (!needType_ && (o_.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingInformation))) throw CreateUnknownTypeException(o_);
            WriteStartElement(n_, ns_, ((global::Ion.Services.Web.OnVif.Common.RecordingInformation)o_), false, null);
            if (needType_) WriteXsiType(@"RecordingInformation", @"http://www.onvif.org/ver10/schema");
            {
                // The AnyAttr attributes must be written right after the start element and before
                // any child, since the attributes belong on that start tag.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::System.Xml.XmlAttribute[])o_.@AnyAttr);
                if (a != null) {
                    for (int i = 0; i < ((global::System.Xml.XmlAttribute[])a).Length; i++) {
                        global::System.Xml.XmlAttribute ai;
                        ai = ((global::System.Xml.XmlAttribute)a[i]);
                        WriteXmlAttribute(ai, o_);
                    }
                }
            }
            WriteElementString(@"RecordingToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@RecordingToken));
            // Source is written through its own method with isNullable false, so a null Source
            // yields no Source element.
            Write3_RecordingSourceInformation(@"Source", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.RecordingSourceInformation)o_.@Source), false, false);
            // The Specified flag decides whether the element appears: when it is false the
            // EarliestRecording value is ignored entirely, even if it is set.
            if (((global::System.Boolean)o_.@EarliestRecordingSpecified)) {
                // FromDateTime turns the DateTime into XML dateTime text, which is written raw
                // because that formatted text needs no escaping.
                WriteElementStringRaw(@"EarliestRecording", @"http://www.onvif.org/ver10/schema", FromDateTime(((global::System.DateTime)o_.@EarliestRecording)));
            }
            if (((global::System.Boolean)o_.@LatestRecordingSpecified)) {
                WriteElementStringRaw(@"LatestRecording", @"http://www.onvif.org/ver10/schema", FromDateTime(((global::System.DateTime)o_.@LatestRecording)));
            }
            WriteElementString(@"Content", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@Content));
            {
                // Each track becomes its own Track element in array order; a null array or a null
                // entry adds nothing.
                global::Ion.Services.Web.OnVif.Common.TrackInformation[] a0 = (global::Ion.Services.Web.OnVif.Common.TrackInformation[])((global::Ion.Services.Web.OnVif.Common.TrackInformation[])o_.@Track);
                if (a0 != null) {
                    for (int ia0 = 0; ia0 < ((global::Ion.Services.Web.OnVif.Common.TrackInformation[])a0).Length; ia0++) {
                        Write5_TrackInformation(@"Track", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.TrackInformation)a0[ia0]), false, false);
                    }
                }
            }
            // RecordingStatus has no Specified flag, so it is always written, and
            // Write6_RecordingStatus throws for an undefined value.
            WriteElementString(@"RecordingStatus", @"http://www.onvif.org/ver10/schema", Write6_RecordingStatus(((global::Ion.Services.Web.OnVif.Common.RecordingStatus)o_.@RecordingStatus)));
            {
                // Extension elements come last, after every named child, and each node is copied
                // into the output as it stands.
                global::System.Xml.XmlElement[] a1 = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o_.@Any);
                if (a1 != null) {
                    for (int ia1 = 0; ia1 < ((global::System.Xml.XmlElement[])a1).Length; ia1++) {
                        // The test lets null entries through to WriteElementLiteral, which gets
                        // isNullable false for them.
                        if (((global::System.Xml.XmlNode)a1[ia1]) is global::System.Xml.XmlElement || a1[ia1] == null) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)a1[ia1]), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a1[ia1]);
                        }
                    }
                }
            }
            WriteEndElement(o_);
        }
        
        /// <summary>
        /// Maps each RecordingStatus member to a string equal to its member name; for example,
        /// RecordingStatus.Stopped gives "Stopped".
        /// </summary>
        private string Write6_RecordingStatus(global::Ion.Services.Web.OnVif.Common.RecordingStatus v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.RecordingStatus.Initiated: s = @"Initiated"; break;
                case global::Ion.Services.Web.OnVif.Common.RecordingStatus.Recording: s = @"Recording"; break;
                case global::Ion.Services.Web.OnVif.Common.RecordingStatus.Stopped: s = @"Stopped"; break;
                case global::Ion.Services.Web.OnVif.Common.RecordingStatus.Removing: s = @"Removing"; break;
                case global::Ion.Services.Web.OnVif.Common.RecordingStatus.Removed: s = @"Removed"; break;
                case global::Ion.Services.Web.OnVif.Common.RecordingStatus.Unknown: s = @"Unknown"; break;
                // A cast value outside the members, such as (RecordingStatus)99, reaches here and
                // throws with "99" in the message; the invariant culture keeps that number's text
                // the same under any locale.
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.RecordingStatus");
            }
            return s;
        }
        
        /// <summary>
        /// Writes one Track element: extension attributes first, then TrackToken, TrackType,
        /// Description, DataFrom, DataTo, and extension elements.
        /// </summary>
        private void Write5_TrackInformation(string n_, string ns_, global::Ion.Services.Web.OnVif.Common.TrackInformation o_, bool isNullable_, bool needType_) {
            if ((object)o_ == null) {
                if (isNullable_) WriteNullTagLiteral(n_, ns_);
                return;
            }
            if (!needType_ && (o_.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.TrackInformation))) throw CreateUnknownTypeException(o_);
            WriteStartElement(n_, ns_, ((global::Ion.Services.Web.OnVif.Common.TrackInformation)o_), false, null);
            if (needType_) WriteXsiType(@"TrackInformation", @"http://www.onvif.org/ver10/schema");
            {
                // Attributes go onto the Track start tag, so this loop has to run before the first
                // child element is written.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::System.Xml.XmlAttribute[])o_.@AnyAttr);
                if (a != null) {
                    for (int i = 0; i < ((global::System.Xml.XmlAttribute[])a).Length; i++) {
                        global::System.Xml.XmlAttribute ai;
                        ai = ((global::System.Xml.XmlAttribute)a[i]);
                        WriteXmlAttribute(ai, o_);
                    }
                }
            }
            WriteElementString(@"TrackToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@TrackToken));
            // TrackType goes through Write4_TrackType, so an undefined enum value aborts the write
            // with an exception.
            WriteElementString(@"TrackType", @"http://www.onvif.org/ver10/schema", Write4_TrackType(((global::Ion.Services.Web.OnVif.Common.TrackType)o_.@TrackType)));
            WriteElementString(@"Description", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@Description));
            // DataFrom and DataTo have no Specified flag and are always written; an unset DateTime
            // is written as its default value, formatted the same way.
            WriteElementStringRaw(@"DataFrom", @"http://www.onvif.org/ver10/schema", FromDateTime(((global::System.DateTime)o_.@DataFrom)));
            WriteElementStringRaw(@"DataTo", @"http://www.onvif.org/ver10/schema", FromDateTime(((global::System.DateTime)o_.@DataTo)));
            {
                // The same extension-element loop as in RecordingInformation, placed after the
                // named children of the track.
                global::System.Xml.XmlElement[] a0 = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o_.@Any);
                if (a0 != null) {
                    for (int ia0 = 0; ia0 < ((global::System.Xml.XmlElement[])a0).Length; ia0++) {
                        if (((global::System.Xml.XmlNode)a0[ia0]) is global::System.Xml.XmlElement || a0[ia0] == null) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)a0[ia0]), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a0[ia0]);
                        }
                    }
                }
            }
            WriteEndElement(o_);
        }
        
        /// <summary>
        /// Maps each TrackType member to its member name, for example TrackType.Metadata to
        /// "Metadata"; any other value throws.
        /// </summary>
        private string Write4_TrackType(global::Ion.Services.Web.OnVif.Common.TrackType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.TrackType.Video: s = @"Video"; break;
                case global::Ion.Services.Web.OnVif.Common.TrackType.Audio: s = @"Audio"; break;
                case global::Ion.Services.Web.OnVif.Common.TrackType.Metadata: s = @"Metadata"; break;
                case global::Ion.Services.Web.OnVif.Common.TrackType.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.TrackType");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the Source element: extension attributes, then SourceId, Name, Location,
        /// Description and Address as plain strings, then extension elements.
        /// </summary>
        private void Write3_RecordingSourceInformation(string n_, string ns_, global::Ion.Services.Web.OnVif.Common.RecordingSourceInformation o_, bool isNullable_, bool needType_) {
            if ((object)o_ == null) {
                if (isNullable_) WriteNullTagLiteral(n_, ns_);
                return;
            }
            if (!needType_ && (o_.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.RecordingSourceInformation))) throw CreateUnknownTypeException(o_);
            WriteStartElement(n_, ns_, ((global::Ion.Services.Web.OnVif.Common.RecordingSourceInformation)o_), false, null);
            if (needType_) WriteXsiType(@"RecordingSourceInformation", @"http://www.onvif.org/ver10/schema");
            {
                // Any extension attributes are put on the Source start tag before its string
                // children.
                global::System.Xml.XmlAttribute[] a = (global::System.Xml.XmlAttribute[])((global::System.Xml.XmlAttribute[])o_.@AnyAttr);
                if (a != null) {
                    for (int i = 0; i < ((global::System.Xml.XmlAttribute[])a).Length; i++) {
                        global::System.Xml.XmlAttribute ai;
                        ai = ((global::System.Xml.XmlAttribute)a[i]);
                        WriteXmlAttribute(ai, o_);
                    }
                }
            }
            WriteElementString(@"SourceId", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@SourceId));
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@Name));
            WriteElementString(@"Location", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@Location));
            WriteElementString(@"Description", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@Description));
            WriteElementString(@"Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o_.@Address));
            {
                // Extension elements close out the source, after Address.
                global::System.Xml.XmlElement[] a0 = (global::System.Xml.XmlElement[])((global::System.Xml.XmlElement[])o_.@Any);
                if (a0 != null) {
                    for (int ia0 = 0; ia0 < ((global::System.Xml.XmlElement[])a0).Length; ia0++) {
                        if (((global::System.Xml.XmlNode)a0[ia0]) is global::System.Xml.XmlElement || a0[ia0] == null) {
                            WriteElementLiteral(((global::System.Xml.XmlNode)a0[ia0]), @"", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(a0[ia0]);
                        }
                    }
                }
            }
            WriteEndElement(o_);
        }
        
        /// <summary>
        /// Maps each SearchState member to its member name, for example SearchState.Completed to
        /// "Completed"; an undefined value throws with its number as invariant-culture text.
        /// </summary>
        private string Write1_SearchState(global::Ion.Services.Web.OnVif.Common.SearchState v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.SearchState.Queued: s = @"Queued"; break;
                case global::Ion.Services.Web.OnVif.Common.SearchState.Searching: s = @"Searching"; break;
                case global::Ion.Services.Web.OnVif.Common.SearchState.Completed: s = @"Completed"; break;
                case global::Ion.Services.Web.OnVif.Common.SearchState.Unknown: s = @"Unknown"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.SearchState");
            }
            return s;
        }
        
        /// <summary>
        /// Left empty because every type in the graph is written by a direct method call, so no
        /// callbacks need to be registered.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}

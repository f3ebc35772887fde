namespace Ion.Services.Web.OnVif.Search.Serializers.GetMetadataSearchResultsResponse {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4213.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class XmlSerializationWriterGetMetadataSearchResultsResponse : System.Xml.Serialization.XmlSerializationWriter {
        public void Write6_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetMetadataSearchResultsResponse", @"http://www.onvif.org/ver10/search/wsdl");
                return;
            }
            TopLevelElement();
            Write5_Item(@"GetMetadataSearchResultsResponse", @"http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse)o), false, false);
        }

        void Write5_Item(string n, string ns, Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Search.GetMetadataSearchResultsResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/search/wsdl");
            Write4_FindMetadataResultList(@"ResultList", @"http://www.onvif.org/ver10/search/wsdl", ((Ion.Services.Web.OnVif.Common.FindMetadataResultList)o.ResultList), false, false);
            WriteEndElement(o);
        }

        void Write4_FindMetadataResultList(string n, string ns, Ion.Services.Web.OnVif.Common.FindMetadataResultList o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FindMetadataResultList)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FindMetadataResultList", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"SearchState", @"http://www.onvif.org/ver10/schema", Write1_SearchState(((Ion.Services.Web.OnVif.Common.SearchState)o.SearchState)));
            {
                Ion.Services.Web.OnVif.Common.FindMetadataResult[] a = (Ion.Services.Web.OnVif.Common.FindMetadataResult[])((Ion.Services.Web.OnVif.Common.FindMetadataResult[])o.Result);
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        Write3_FindMetadataResult(@"Result", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.FindMetadataResult)a[ia]), false, false);
                    }
                }
            }
            WriteEndElement(o);
        }

        void Write3_FindMetadataResult(string n, string ns, Ion.Services.Web.OnVif.Common.FindMetadataResult o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.FindMetadataResult)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"FindMetadataResult", @"http://www.onvif.org/ver10/schema");
            {
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        System.Xml.XmlAttribute xmlattr = (System.Xml.XmlAttribute)((System.Xml.XmlAttribute)a[ia]);
                        WriteXmlAttribute(xmlattr, o);
                    }
                }
            }
            WriteElementString(@"RecordingToken", @"http://www.onvif.org/ver10/schema", ((string)o.RecordingToken));
            WriteElementString(@"TrackToken", @"http://www.onvif.org/ver10/schema", ((string)o.TrackToken));
            WriteElementStringRaw(@"Time", @"http://www.onvif.org/ver10/schema", FromDateTime(((System.DateTime)o.Time)));
            {
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])((System.Xml.XmlElement[])o.Any);
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        if (a[ia] != null) {
                            WriteElementLiteral(a[ia], @"", null, false, true);
                        }
                        else if (a[ia] == null) { }
                        else
                            throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        string Write1_SearchState(Ion.Services.Web.OnVif.Common.SearchState v) {
            System.String s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.SearchState.Queued: s = @"Queued"; break;
                case Ion.Services.Web.OnVif.Common.SearchState.Searching: s = @"Searching"; break;
                case Ion.Services.Web.OnVif.Common.SearchState.Completed: s = @"Completed"; break;
                case Ion.Services.Web.OnVif.Common.SearchState.Unknown: s = @"Unknown"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.SearchState");
            }
            return s;
        }

        protected override void InitCallbacks() {
        }
    }
}

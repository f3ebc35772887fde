/*
 * Defines what a search covers: the included sources and recording tokens, a filter string, and an
 * extension holder.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SearchScope
    {
        [XmlElement("IncludedSources")]
        public SourceReference[] IncludedSources { get; set; }

        /// <summary>
        /// Each recording token is its own IncludedRecordings element, with no wrapper.
        /// </summary>
        [XmlElement("IncludedRecordings")]
        public string[] IncludedRecordings { get; set; }

        /// <summary>
        /// The filter is kept as raw text. Nothing here parses it.
        /// </summary>
        public string RecordingInformationFilter { get; set; }

        public SearchScopeExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class SearchScopeExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}

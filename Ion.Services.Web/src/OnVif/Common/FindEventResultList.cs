/*
 * Pairs a search's state with its matches. Each item becomes a sibling Result element, and a null
 * array writes none.
 */
using System;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindEventResultList
    {
        public SearchState SearchState { get; set; }

        [XmlElement("Result")]
        public FindEventResult[] Result { get; set; }
    }
}

/*
 * Lists the image paths a device offers for on-screen-display images, plus an extension that keeps
 * any unmapped child elements and attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDImgOptions
    {
        /// <summary>
        /// Each path is its own repeated ImagePath element with no wrapper element, and a null
        /// array writes none.
        /// </summary>
        [XmlElement("ImagePath")]
        public string[] ImagePath { get; set; }

        public OSDImgOptionsExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDImgOptionsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}

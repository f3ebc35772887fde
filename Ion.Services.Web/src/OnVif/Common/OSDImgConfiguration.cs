/*
 * Carries the image path of an on-screen-display image setting in the ONVIF schema namespace. It
 * also has an extension object and catch-all arrays, so unknown elements and attributes survive a
 * read and write round trip through XmlSerializer.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDImgConfiguration
    {
        public string ImgPath { get; set; }

        public OSDImgConfigurationExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class OSDImgConfigurationExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}

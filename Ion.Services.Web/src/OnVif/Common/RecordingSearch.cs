/*
 * Groups search and storage types for XmlSerializer. These are a recording summary, a PTZ position
 * filter and its result list, a storage path reference and a file-progress list. Each optional
 * extension lives in its own class whose Any catches arbitrary elements. The repeated members
 * (Result and FileProgress) are written flat, without wrapper elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingSummary
    {
        /// <summary>
        /// DateTime is non-nullable and has no Specified flag, so both bounds are always written,
        /// and a missing one reads as DateTime.MinValue.
        /// </summary>
        public System.DateTime DataFrom { get; set; }

        public System.DateTime DataUntil { get; set; }

        /// <summary>
        /// Non-nullable, so an absent element reads as 0.
        /// </summary>
        public int NumberRecordings { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPositionFilter
    {
        /// <summary>
        /// The filter is bounded by two PTZ vectors. Either can be null, and XmlSerializer then
        /// omits it.
        /// </summary>
        public PTZVector MinPosition { get; set; }

        public PTZVector MaxPosition { get; set; }

        /// <summary>
        /// Always written, because a bool with no Specified flag cannot be left out.
        /// </summary>
        public bool EnterOrExit { get; set; }

        public PTZPositionFilterExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPositionFilterExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResultList
    {
        /// <summary>
        /// The search state is written before the repeated Result elements.
        /// </summary>
        public SearchState SearchState { get; set; }

        /// <summary>
        /// Every result becomes a Result element of its own. A null array emits none.
        /// </summary>
        [XmlElement("Result")]
        public FindPTZPositionResult[] Result { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FindPTZPositionResult
    {
        public string RecordingToken { get; set; }

        public string TrackToken { get; set; }

        /// <summary>
        /// Always written, since it has no Specified flag, and it reads as DateTime.MinValue when
        /// absent.
        /// </summary>
        public System.DateTime Time { get; set; }

        public PTZVector Position { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class StorageReferencePath
    {
        /// <summary>
        /// The storage token and relative path are plain strings that nothing here checks.
        /// </summary>
        public string StorageToken { get; set; }

        public string RelativePath { get; set; }

        public StorageReferencePathExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class StorageReferencePathExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ArrayOfFileProgress
    {
        /// <summary>
        /// Each entry is a FileProgress element directly under the list.
        /// </summary>
        [XmlElement("FileProgress")]
        public FileProgress[] FileProgress { get; set; }

        public ArrayOfFileProgressExtension Extension { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class FileProgress
    {
        public string FileName { get; set; }

        /// <summary>
        /// This float is always written. Nothing here restricts its range.
        /// </summary>
        public float Progress { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ArrayOfFileProgressExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
